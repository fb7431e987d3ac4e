// Stand-in for the KZ host's Ndfl6v2021MainManager (TelnoVik.KZ.Reporting.Ndfl2.Ndfl6): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Ndfl2.Ndfl6
{
    public class Ndfl6v2021MainManager : IMainManagerS
    {
        public Ndfl6v2021MainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
