// Stand-in for the KZ host's Adv2v2019MainManager (TelnoVik.KZ.Reporting.Adv.Adv2): a plain stand-in for the host's whole report engine that only holds what it is given.
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.Reporting.Adv.Adv2
{
    public class Adv2v2019MainManager : IMainManagerS
    {
        public Adv2v2019MainManager(ManagersCommon managersCommon)
        {
            ManagersCommon = managersCommon;
        }

        public ManagersCommon ManagersCommon { get; }
    }
}
