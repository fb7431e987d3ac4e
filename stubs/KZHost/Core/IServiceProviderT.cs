// Stand-in for the KZ host's IServiceProviderT (TelnoVik.KZ.Core): a provider of typed services.
namespace TelnoVik.KZ.Core
{
    public interface IServiceProviderT
    {
        T GetService<T>();
    }
}
