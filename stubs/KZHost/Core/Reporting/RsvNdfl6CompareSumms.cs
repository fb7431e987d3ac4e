// Stand-in for the KZ host's RsvNdfl6CompareSumms (TelnoVik.KZ.Core.Reporting).

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>The two sums of one organisation (by INN) that the 6-NDFL / RSV comparison sets side by side.</summary>
    public class RsvNdfl6CompareSumms
    {
        public string InnOrganization { get; set; }

        public string NameOrganization { get; set; }

        public double CompareSum { get; set; }

        public double CompareSum2 { get; set; }

        /// <summary>Set once the entry has been printed against its counterpart.</summary>
        public bool AlreadyCompared { get; set; }
    }
}
