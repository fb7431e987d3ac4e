// Stand-in for the KZ host's TrStagValue (TelnoVik.KZ.Core.PFR.Seniority).

namespace TelnoVik.KZ.Core.PFR.Seniority
{
    /// <summary>One row of a person's work record (seniority) as the pension reports list it.</summary>
    public class TrStagValue
    {
        /// <summary>The period the row covers, as printed (e.g. "01.01.2020-31.03.2020").</summary>
        public string OccupiedPeriod { get; set; }
    }
}
