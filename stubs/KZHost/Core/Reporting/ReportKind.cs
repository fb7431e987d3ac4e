// Stand-in for the KZ host's ReportKind (TelnoVik.KZ.Core.Reporting).

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>Report kinds that MainManagersFactory knows by name.</summary>
    public enum ReportKind
    {
        RSV2017,
        RSV2017_2023_Gib,
        PersSvedFl,
        Ndfl6,
        NdflEnpNotice,
        NdflEnpNoticeAbroad,
        Efs1,
        Efs1_2021,
        Efs1_9Mes2L,
        Efs1_10,
        Efs1_11,
        Efs1_20,
        Efs1_21,
        Efs1_23,
        Efs1_26,
        Szv,
        SzvM,
        SzvKorr,
        SzvOld,
        SzvTdPersReg,
        SzvTdEmplReg,
        SzvTdIndividual2009,
        Fss4DelegateSignedByCulture,
        Zppv,
        Adv1_2019,
        Adv2_2019,
        Fl050_2019,
        Uvno2025,
        Demo3v0,
        Demo3v1,
        Demo3v2,
    }
}
