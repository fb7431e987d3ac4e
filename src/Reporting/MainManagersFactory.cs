/*
 * Turns a report kind name from a COM caller into the main manager object for that report.
 * CreateMainManager parses the string into ReportKind, builds a fresh managers-common object from
 * the stored IKZ, and constructs the manager class mapped to that kind. Several kinds share one
 * manager class. Kinds without a case raise ArgumentException.
 */
using System;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Reporting.Adv.Adv1;
using TelnoVik.KZ.Reporting.Adv.Adv2;
using TelnoVik.KZ.Reporting.Demo3;
using TelnoVik.KZ.Reporting.Efs1;
using TelnoVik.KZ.Reporting.FNS.Uvno;
using TelnoVik.KZ.Reporting.Fss4;
using TelnoVik.KZ.Reporting.Ndfl2.EnpNotice;
using TelnoVik.KZ.Reporting.Ndfl2.Ndfl6;
using TelnoVik.KZ.Reporting.PF.Zppv;
using TelnoVik.KZ.Reporting.Rsv2017;
using TelnoVik.KZ.Reporting.Rsv2017.PersSvedFL;
using TelnoVik.KZ.Reporting.Rsv2017.Rsv2023;
using TelnoVik.KZ.Reporting.Szv;
using TelnoVik.KZ.Reporting.SzvTD;

namespace TelnoVik.KZ.COM.Reporting
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public class MainManagersFactory
    {
        /// <summary>
        /// Used only to build managers-common for each created manager.
        /// </summary>
        private readonly IKZ _kz;

        public MainManagersFactory(IKZ kz)
        {
            _kz = kz;
        }


        /// <summary>
        /// Each call builds its own managersCommon before the kind is checked and returns a new
        /// manager; nothing is cached between calls. How an unparsable string is handled rests on
        /// EnumHelpers.ToEnum; a kind that parses but has no case reaches the default branch.
        /// </summary>
        public IMainManagerS CreateMainManager(string reportKindStr)
        {
            var managersCommon = ManagersCommonHelper.CreateManagersCommon(_kz);
            switch (EnumHelpers.ToEnum<ReportKind>(reportKindStr))
            {
                case ReportKind.RSV2017:
                    return LazyCall(() => new Rsv2017MainManager(managersCommon));
                case ReportKind.RSV2017_2023_Gib:
                    return LazyCall(() => new Rsv2023MainManager(managersCommon));
                case ReportKind.PersSvedFl:
                    return LazyCall(() => new PersSvedFLMainManager(managersCommon));
                case ReportKind.Ndfl6:
                    return LazyCall(() => new Ndfl6v2021MainManager(managersCommon));
                // Both notice kinds share EnpNoticeMainManager; any difference between them is
                // left to that class.
                case ReportKind.NdflEnpNotice:
                case ReportKind.NdflEnpNoticeAbroad:
                    return LazyCall(() => new EnpNoticeMainManager(managersCommon));
                // All nine Efs1 kinds are served by one Efs1MainManager.
                case ReportKind.Efs1:
                case ReportKind.Efs1_2021:
                case ReportKind.Efs1_9Mes2L:
                case ReportKind.Efs1_10:
                case ReportKind.Efs1_11:
                case ReportKind.Efs1_20:
                case ReportKind.Efs1_21:
                case ReportKind.Efs1_23:
                case ReportKind.Efs1_26:
                    return LazyCall(() => new Efs1MainManager(managersCommon));
                // Szv, SzvM and SzvKorr share SzvStagMainManager, while SzvOld gets
                // SzvCorrMainManager.
                case ReportKind.Szv:
                case ReportKind.SzvM:
                case ReportKind.SzvKorr:
                    return LazyCall(() => new SzvStagMainManager(managersCommon));
                case ReportKind.SzvOld:
                    return LazyCall(() => new SzvCorrMainManager(managersCommon));
                case ReportKind.SzvTdPersReg:
                case ReportKind.SzvTdEmplReg:
                case ReportKind.SzvTdIndividual2009:
                    return LazyCall(() => new SzvTDMainManager(managersCommon));
                case ReportKind.Fss4DelegateSignedByCulture:
                    return LazyCall(() => new Fss4MainManager(managersCommon));
                case ReportKind.Zppv:
                    return LazyCall(() => new ZppvMainManager(managersCommon));
                case ReportKind.Adv1_2019:
                    return LazyCall(() => new Adv1v2019MainManager(managersCommon));
                case ReportKind.Adv2_2019:
                    return LazyCall(() => new Adv2v2019MainManager(managersCommon));
                // Fl050_2019 is built by Adv1v2019MainManager, the same class as Adv1_2019.
                case ReportKind.Fl050_2019:
                    return LazyCall(() => new Adv1v2019MainManager(managersCommon));
                case ReportKind.Uvno2025:
                    return LazyCall(() => new UvnoMainManager(managersCommon));
                // Each Demo3 version maps to its own manager class.
                case ReportKind.Demo3v0:
                    return LazyCall(() => new Demo3OldMainManager(managersCommon));
                case ReportKind.Demo3v1:
                    return LazyCall(() => new Demo3MiddleMainManager(managersCommon));
                case ReportKind.Demo3v2:
                    return LazyCall(() => new Demo3NewMainManager(managersCommon));
                default:
                    throw new ArgumentException("Invalid Report Kind " + reportKindStr + "'");
            }
        }


        /// <summary>
        /// Calls the delegate at once and returns its result, so the manager is constructed before
        /// CreateMainManager returns.
        /// </summary>
        private IMainManagerS LazyCall(Func<IMainManagerS> func)
        {
            return func();
        }
    }
}
