// Stand-in for the KZ host's IRegistries (TelnoVik.KZ.Core) and the service giving it: the host's registries of
// electronic sick-leave certificates and FSS benefits, one of each per application object.
using TelnoVik.KZ.Core.ELNRegistry;
using TelnoVik.KZ.Core.Pvso;

namespace TelnoVik.KZ.Core
{
    public interface IRegistries
    {
        IElnRegistry GetElnRegistry();
        IFssBenefitRegistry GetFssBenefitRegistry();
    }

    public class Registries : IRegistries
    {
        private readonly IElnRegistry _elnRegistry = new ElnRegistry();
        private readonly IFssBenefitRegistry _fssBenefitRegistry;

        public Registries(IKZ kz)
        {
            _fssBenefitRegistry = new FssBenefitRegistry(kz);
        }

        public IElnRegistry GetElnRegistry()
        {
            return _elnRegistry;
        }

        public IFssBenefitRegistry GetFssBenefitRegistry()
        {
            return _fssBenefitRegistry;
        }
    }
}
