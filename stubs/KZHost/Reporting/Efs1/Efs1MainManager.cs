// Stand-in for the KZ host's Efs1MainManager (TelnoVik.KZ.Reporting.Efs1): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Efs1
{
    public class Efs1MainManager : IMainManagerS
    {
        public Efs1MainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
