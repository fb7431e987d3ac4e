// Stand-in for the KZ host's IFssBenefitRegistryS and FssBenefitRegistryS (TelnoVik.KZ.Core.Pvso): the benefits
// registry wrapped for scripts.
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Core.Pvso
{
    [ComVisible(true)]
    public interface IFssBenefitRegistryS
    {
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class FssBenefitRegistryS : IFssBenefitRegistryS
    {
        public FssBenefitRegistryS(IFssBenefitRegistry registry)
        {
            Registry = registry;
        }

        public IFssBenefitRegistry Registry { get; }
    }
}
