// Stand-in for the KZ host's SzvCorrMainManager (TelnoVik.KZ.Reporting.Szv): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Szv
{
    public class SzvCorrMainManager : IMainManagerS
    {
        public SzvCorrMainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
