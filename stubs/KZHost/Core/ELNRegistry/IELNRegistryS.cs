// Stand-in for the KZ host's IELNRegistryS and ELNRegistryS (TelnoVik.KZ.Core.ELNRegistry): the registry of
// electronic sick-leave certificates wrapped for scripts.
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Core.ELNRegistry
{
    [ComVisible(true)]
    public interface IELNRegistryS
    {
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class ELNRegistryS : IELNRegistryS
    {
        public ELNRegistryS(IElnRegistry registry)
        {
            Registry = registry;
        }

        public IElnRegistry Registry { get; }
    }
}
