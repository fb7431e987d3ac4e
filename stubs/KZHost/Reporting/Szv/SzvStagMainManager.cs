// Stand-in for the KZ host's SzvStagMainManager (TelnoVik.KZ.Reporting.Szv): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Szv
{
    public class SzvStagMainManager : IMainManagerS
    {
        public SzvStagMainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
