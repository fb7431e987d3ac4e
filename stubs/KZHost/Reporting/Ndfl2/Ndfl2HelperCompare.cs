// Stand-in for the KZ host's Ndfl2HelperCompare (TelnoVik.KZ.Reporting.Ndfl2).
using System.Linq;
using KZ.Reporting.Ndfl2;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    /// <summary>
    /// A 2-NDFL file (КНД 1151078): one Документ per certificate, СвНА (ОКТМО; СвНАЮЛ or СвНАФЛ) the
    /// tax agent, СведДох per tax rate with ДохВыч/СвСумДох (КодДоход, СумДоход, СвСумВыч/СумВычет),
    /// НалВычССИ and СумИтНалПер (СумДохОбщ, НалИсчисл, АвансПлатФикс, НалУдерж, НалНеУдерж).
    /// Each certificate with Признак 1 or 3 counts as one person; Признак 2 and 4 certificates
    /// repeat income already in those and are left out.
    /// </summary>
    public class Ndfl2HelperCompare : BaseNdflHelperCompare
    {
        private const string DividendIncomeCode = "1010";
        private const int CancelCorrection = 99;

        public Ndfl2HelperCompare(string fileName) : base(fileName)
        {
            var file = FnsReportFile.Load(fileName);
            IsNdfl2 = file != null && file.IsForm(FnsReportFile.KndNdfl2, "СвНА");
            if (!IsNdfl2)
                return;
            isVerAfter_5_06 = file.IsVersionAtLeast(5, 6);

            var first = file.Documents[0];
            Year = FnsReportFile.Int(first, "ОтчетГод");
            var org = FnsReportFile.Organization(first, "СвНА");
            KeyOrganization = org.Key;
            InnOrganization = org.Inn;
            NameOrganization = org.Name;

            foreach (var document in file.Documents)
            {
                var sign = FnsReportFile.Attr(document, "Признак");
                if (sign != "1" && sign != "3")
                    continue;
                var numCorr = FnsReportFile.Int(document, "НомКорр");
                Documents.Add(new KeyCorrInformation
                {
                    Key = FnsReportFile.Organization(document, "СвНА").Key + "/" + FnsReportFile.Attr(document, "НомСпр"),
                    NumCorr = numCorr,
                    FileName = fileName,
                    ОбобщПоказ = numCorr == CancelCorrection ? NdflSums.Empty() : CertificateTotals(document),
                });
            }
        }

        /// <summary>True for a well-formed 2-NDFL file.</summary>
        public bool IsNdfl2 { get; }

        /// <summary>True when the file's format version (ВерсФорм) is 5.06 or later.</summary>
        public bool isVerAfter_5_06 { get; }

        private static ТипОбобщПоказ CertificateTotals(System.Xml.Linq.XElement document)
        {
            var totals = NdflSums.Empty();
            totals.КолФЛДоход = 1;
            foreach (var income in FnsReportFile.Children(document, "СведДох"))
            {
                var rate = NdflSums.Rate(totals, FnsReportFile.Int(income, "Ставка"));
                var sums = FnsReportFile.Child(income, "СумИтНалПер");
                rate.НачислДох += FnsReportFile.Dec(sums, "СумДохОбщ");
                rate.ИсчислНал += FnsReportFile.Dec(sums, "НалИсчисл");
                rate.АвансПлат += FnsReportFile.Dec(sums, "АвансПлатФикс");
                rate.НачислДохДив += FnsReportFile.Descendants(income, "СвСумДох")
                    .Where(d => FnsReportFile.Attr(d, "КодДоход") == DividendIncomeCode)
                    .Sum(d => FnsReportFile.Dec(d, "СумДоход"));
                rate.ВычетНал += FnsReportFile.Descendants(income, "СвСумВыч").Concat(FnsReportFile.Descendants(income, "ПредВычССИ"))
                    .Sum(d => FnsReportFile.Dec(d, "СумВычет"));
                totals.УдержНалИт += FnsReportFile.Dec(sums, "НалУдерж");
                totals.НеУдержНалИт += FnsReportFile.Dec(sums, "НалНеУдерж");
            }
            return totals;
        }
    }
}
