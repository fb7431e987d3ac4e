// Stand-in for the KZ host's BaseNdflHelperCompare (TelnoVik.KZ.Reporting.Ndfl2).
using System.Collections.Generic;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    /// <summary>
    /// A parsed 2-NDFL or 6-NDFL file that can add its documents' totals to an organisation's
    /// NdflCompareSumms.
    /// </summary>
    public abstract class BaseNdflHelperCompare
    {
        protected BaseNdflHelperCompare(string fileName)
        {
            FileName = fileName;
            KeyOrganization = "";
            InnOrganization = "";
            NameOrganization = "";
            Documents = new List<KeyCorrInformation>();
        }

        public string FileName { get; }

        /// <summary>ОтчетГод of the file's documents.</summary>
        public int Year { get; protected set; }

        /// <summary>"ИНН/КПП/ОКТМО" of the reporting organisation.</summary>
        public string KeyOrganization { get; protected set; }

        public string InnOrganization { get; protected set; }

        public string NameOrganization { get; protected set; }

        /// <summary>The file's documents that count, each with the totals it contributes.</summary>
        internal List<KeyCorrInformation> Documents { get; }

        /// <summary>
        /// Adds the file's documents to the totals. A document whose key is already there replaces
        /// the earlier one only when it is of a later period or a higher correction number (its
        /// sums are taken away first); otherwise it is skipped.
        /// </summary>
        public void FillSumCompare(NdflCompareSumms summs)
        {
            if (summs.ОбобщПоказ == null)
                summs.ОбобщПоказ = NdflSums.Empty();
            if (summs.LKeyCorr == null)
                summs.LKeyCorr = new List<KeyCorrInformation>();
            foreach (var document in Documents)
            {
                var previous = summs.LKeyCorr.Find(k => k.Key == document.Key);
                if (previous != null)
                {
                    if (!document.Supersedes(previous))
                        continue;
                    NdflSums.Add(summs.ОбобщПоказ, previous.ОбобщПоказ, -1);
                    summs.LKeyCorr.Remove(previous);
                }
                NdflSums.Add(summs.ОбобщПоказ, document.ОбобщПоказ, 1);
                summs.LKeyCorr.Add(document);
            }
        }
    }
}
