// Stand-in for the KZ host's Demo3OldMainManager (TelnoVik.KZ.Reporting.Demo3): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Demo3
{
    public class Demo3OldMainManager : IMainManagerS
    {
        public Demo3OldMainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
