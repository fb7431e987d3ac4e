// Stand-in for the KZ host's SzvTDMainManager (TelnoVik.KZ.Reporting.SzvTD): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.SzvTD
{
    public class SzvTDMainManager : IMainManagerS
    {
        public SzvTDMainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
