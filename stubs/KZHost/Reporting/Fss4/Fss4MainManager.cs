// Stand-in for the KZ host's Fss4MainManager (TelnoVik.KZ.Reporting.Fss4): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Fss4
{
    public class Fss4MainManager : IMainManagerS
    {
        public Fss4MainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
