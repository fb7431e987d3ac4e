// Stand-in for the KZ host's INdfl6Compare (TelnoVik.KZ.Reporting.Ndfl2).

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    /// <summary>The sums of a 6-NDFL report (either format) that the 6-NDFL / RSV comparison reads.</summary>
    public interface INdfl6Compare
    {
        string InnOrganization { get; }

        string NameOrganization { get; }

        /// <summary>Income accrued: line 020 (format 5.01-5.02) or line 110 (format 5.03 on).</summary>
        double CompareSum { get; }

        /// <summary>Income without dividends: line 020 - 025 (format 5.01-5.02) or lines 112 + 113 (format 5.03 on).</summary>
        double CompareSum2 { get; }
    }
}
