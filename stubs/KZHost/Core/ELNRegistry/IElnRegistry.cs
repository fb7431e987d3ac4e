// Stand-in for the KZ host's IElnRegistry and ElnRegistry (TelnoVik.KZ.Core.ELNRegistry): the registry of electronic
// sick-leave certificates; the add-in only hands it on to scripts, so it holds nothing.
namespace TelnoVik.KZ.Core.ELNRegistry
{
    public interface IElnRegistry
    {
    }

    public class ElnRegistry : IElnRegistry
    {
    }
}
