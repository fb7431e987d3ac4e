// Stand-in for the KZ host's ZppvMainManager (TelnoVik.KZ.Reporting.PF.Zppv): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.PF.Zppv
{
    public class ZppvMainManager : IMainManagerS
    {
        public ZppvMainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
