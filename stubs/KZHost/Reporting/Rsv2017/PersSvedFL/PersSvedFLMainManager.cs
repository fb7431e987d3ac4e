// Stand-in for the KZ host's PersSvedFLMainManager (TelnoVik.KZ.Reporting.Rsv2017.PersSvedFL): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Rsv2017.PersSvedFL
{
    public class PersSvedFLMainManager : IMainManagerS
    {
        public PersSvedFLMainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
