// Stand-in for the KZ host's IKZ (TelnoVik.KZ.Core): the host application as the add-in sees it.
namespace TelnoVik.KZ.Core
{
    public interface IKZ : IServiceProviderT
    {
    }
}
