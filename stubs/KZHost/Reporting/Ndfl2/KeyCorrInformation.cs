// Stand-in for the KZ host's KeyCorrInformation (TelnoVik.KZ.Reporting.Ndfl2).
using KZ.Reporting.Ndfl2;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    /// <summary>
    /// One report document folded into an NdflCompareSumms: a 2-NDFL certificate (key
    /// "ИНН/КПП/ОКТМО/НомСпр") or a 6-NDFL report (key "ИНН/КПП/ОКТМО"), with its period, correction
    /// number and the sums it contributed. A later period or a higher correction number of the same
    /// key replaces it.
    /// </summary>
    public class KeyCorrInformation
    {
        public string Key { get; set; }

        /// <summary>Last month of the document's period (6-NDFL); 0 for a 2-NDFL certificate.</summary>
        public int Month { get; set; }

        /// <summary>НомКорр: 0 for a primary document; 99 cancels a 2-NDFL certificate.</summary>
        public int NumCorr { get; set; }

        public string FileName { get; set; }

        public ТипОбобщПоказ ОбобщПоказ { get; set; }

        /// <summary>True when this document replaces the other one of the same key.</summary>
        public bool Supersedes(KeyCorrInformation other)
        {
            return Month > other.Month || (Month == other.Month && NumCorr > other.NumCorr);
        }
    }
}
