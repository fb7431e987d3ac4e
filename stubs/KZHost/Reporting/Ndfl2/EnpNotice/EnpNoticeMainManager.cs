// Stand-in for the KZ host's EnpNoticeMainManager (TelnoVik.KZ.Reporting.Ndfl2.EnpNotice): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Ndfl2.EnpNotice
{
    public class EnpNoticeMainManager : IMainManagerS
    {
        public EnpNoticeMainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
