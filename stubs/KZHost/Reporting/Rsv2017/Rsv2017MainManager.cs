// Stand-in for the KZ host's Rsv2017MainManager (TelnoVik.KZ.Reporting.Rsv2017): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Rsv2017
{
    public class Rsv2017MainManager : IMainManagerS
    {
        public Rsv2017MainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
