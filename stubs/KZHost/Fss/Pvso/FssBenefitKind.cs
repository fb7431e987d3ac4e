// Stand-in for the KZ host's FssBenefitKind and FssBenefitPrintType (TelnoVik.KZ.Fss.Pvso): which PVSO document the
// benefits engine prints for chosen persons, and how.
namespace TelnoVik.KZ.Fss.Pvso
{
    public enum FssBenefitKind
    {
        /// <summary>Сведения о застрахованных лицах.</summary>
        InformationPersons,
    }

    public enum FssBenefitPrintType
    {
        /// <summary>A workbook of its own for each person.</summary>
        Single,

        /// <summary>One workbook for all persons, a sheet each.</summary>
        Multiple,
    }
}
