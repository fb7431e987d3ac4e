// Stand-in for the KZ host's IFssBenefitRegistry and FssBenefitRegistry (TelnoVik.KZ.Core.Pvso): the registry of
// the FSS benefits, giving the benefits engine's logic.
using TelnoVik.KZ.Fss.Pvso;

namespace TelnoVik.KZ.Core.Pvso
{
    public interface IFssBenefitRegistry
    {
        IFssBenefitLogic GetBenefitLogic();
    }

    public class FssBenefitRegistry : IFssBenefitRegistry
    {
        private readonly IFssBenefitLogic _logic;

        public FssBenefitRegistry(IKZ kz)
        {
            _logic = new FssBenefitLogic(kz);
        }

        public IFssBenefitLogic GetBenefitLogic()
        {
            return _logic;
        }
    }
}
