// Stand-in for the KZ host's Rsv2023MainManager (TelnoVik.KZ.Reporting.Rsv2017.Rsv2023): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Rsv2017.Rsv2023
{
    public class Rsv2023MainManager : IMainManagerS
    {
        public Rsv2023MainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
