// Stand-in for the KZ host's Ndfl6HelperCompare (TelnoVik.KZ.Reporting.Ndfl2).
using System.Linq;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    /// <summary>
    /// A 6-NDFL file of the format used up to 2020 (КНД 1151099, ВерсФорм 5.01-5.02): Документ
    /// (ОтчетГод, Период, НомКорр) with СвНП (ОКТМО; НПЮЛ or НПФЛ) and НДФЛ6/ОбобщПоказ (КолФЛДоход,
    /// УдержНалИт, НеУдержНалИт, ВозврНалИт; СумСтавка per rate: Ставка, НачислДох, НачислДохДив,
    /// ВычетНал, ИсчислНал, ИсчислНалДив, АвансПлат). The section 1 totals run from the start of the
    /// year, so of several periods of one organisation the latest replaces the earlier.
    /// </summary>
    public class Ndfl6HelperCompare : BaseNdflHelperCompare, INdfl6Compare
    {
        public Ndfl6HelperCompare(string fileName) : base(fileName)
        {
            var file = FnsReportFile.Load(fileName);
            IsNdfl6 = file != null && file.IsForm(FnsReportFile.KndNdfl6, "НДФЛ6");
            if (!IsNdfl6)
                return;
            isVerAfter_5_02 = file.IsVersionAtLeast(5, 2);

            var document = file.Documents[0];
            Year = FnsReportFile.Int(document, "ОтчетГод");
            Month = FnsReportFile.PeriodToMonth(FnsReportFile.Attr(document, "Период"));
            NumCorr = FnsReportFile.Int(document, "НомКорр");
            var org = FnsReportFile.Organization(document, "СвНП");
            KeyOrganization = org.Key;
            InnOrganization = org.Inn;
            NameOrganization = org.Name;

            var section = FnsReportFile.Child(FnsReportFile.Child(document, "НДФЛ6"), "ОбобщПоказ");
            var totals = NdflSums.Empty();
            totals.КолФЛДоход = FnsReportFile.Int(section, "КолФЛДоход");
            totals.УдержНалИт = FnsReportFile.Dec(section, "УдержНалИт");
            totals.НеУдержНалИт = FnsReportFile.Dec(section, "НеУдержНалИт");
            totals.ВозврНалИт = FnsReportFile.Dec(section, "ВозврНалИт");
            foreach (var element in FnsReportFile.Children(section, "СумСтавка"))
            {
                var rate = NdflSums.Rate(totals, FnsReportFile.Int(element, "Ставка"));
                rate.НачислДох += FnsReportFile.Dec(element, "НачислДох");
                rate.НачислДохДив += FnsReportFile.Dec(element, "НачислДохДив");
                rate.ВычетНал += FnsReportFile.Dec(element, "ВычетНал");
                rate.ИсчислНал += FnsReportFile.Dec(element, "ИсчислНал");
                rate.ИсчислНалДив += FnsReportFile.Dec(element, "ИсчислНалДив");
                rate.АвансПлат += FnsReportFile.Dec(element, "АвансПлат");
            }
            Documents.Add(new KeyCorrInformation
            {
                Key = KeyOrganization,
                Month = Month,
                NumCorr = NumCorr,
                FileName = fileName,
                ОбобщПоказ = totals,
            });

            CompareSum = (double)totals.СумСтавка.Sum(s => s.НачислДох);
            CompareSum2 = (double)totals.СумСтавка.Sum(s => s.НачислДох - s.НачислДохДив);
        }

        /// <summary>True for a well-formed 6-NDFL file of the format used up to 2020.</summary>
        public bool IsNdfl6 { get; }

        /// <summary>True when the file's format version (ВерсФорм) is 5.02 or later.</summary>
        public bool isVerAfter_5_02 { get; }

        /// <summary>Last month of the reporting period (3, 6, 9, 12).</summary>
        public int Month { get; }

        public int NumCorr { get; }

        /// <summary>Line 020 over all rates: income accrued.</summary>
        public double CompareSum { get; }

        /// <summary>Lines 020 - 025 over all rates: income accrued other than dividends.</summary>
        public double CompareSum2 { get; }
    }
}
