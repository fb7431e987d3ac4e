// Stand-in for the KZ host's UvnoMainManager (TelnoVik.KZ.Reporting.FNS.Uvno): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.FNS.Uvno
{
    public class UvnoMainManager : IMainManagerS
    {
        public UvnoMainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
