// Stand-in for the KZ host's Ndfl6v2021HelperCompare (TelnoVik.KZ.Reporting.Ndfl2).

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    /// <summary>
    /// A 6-NDFL file of the format used from 2021 (КНД 1151100, ВерсФорм 5.03 on, file prefix
    /// NO_NDFL6.2): Документ (ОтчетГод, Период, НомКорр) with СвНП (ОКТМО; НПЮЛ or НПФЛ) and
    /// НДФЛ6.2/РасчСумНал per rate (СумНачислНач line 110, СумНачислНачТрД line 112,
    /// СумНачислНачГПД line 113).
    /// </summary>
    public class Ndfl6v2021HelperCompare : INdfl6Compare
    {
        public Ndfl6v2021HelperCompare(string fileName)
        {
            FileName = fileName;
            InnOrganization = "";
            NameOrganization = "";
            KeyOrganization = "";
            var file = FnsReportFile.Load(fileName);
            IsNdfl6v2021 = file != null && file.IsForm(FnsReportFile.KndNdfl6v2021, "НДФЛ6.2");
            if (!IsNdfl6v2021)
                return;

            var document = file.Documents[0];
            Year = FnsReportFile.Int(document, "ОтчетГод");
            Month = FnsReportFile.PeriodToMonth(FnsReportFile.Attr(document, "Период"));
            NumCorr = FnsReportFile.Int(document, "НомКорр");
            var org = FnsReportFile.Organization(document, "СвНП");
            KeyOrganization = org.Key;
            InnOrganization = org.Inn;
            NameOrganization = org.Name;

            decimal income = 0m, incomeContracts = 0m;
            foreach (var rate in FnsReportFile.Children(FnsReportFile.Child(document, "НДФЛ6.2"), "РасчСумНал"))
            {
                income += FnsReportFile.Dec(rate, "СумНачислНач");
                incomeContracts += FnsReportFile.Dec(rate, "СумНачислНачТрД") + FnsReportFile.Dec(rate, "СумНачислНачГПД");
            }
            CompareSum = (double)income;
            CompareSum2 = (double)incomeContracts;
        }

        public string FileName { get; }

        /// <summary>True for a well-formed 6-NDFL file of the format used from 2021.</summary>
        public bool IsNdfl6v2021 { get; }

        public int Year { get; }

        /// <summary>Last month of the reporting period (3, 6, 9, 12).</summary>
        public int Month { get; }

        public int NumCorr { get; }

        /// <summary>"ИНН/КПП/ОКТМО" of the reporting organisation.</summary>
        public string KeyOrganization { get; }

        public string InnOrganization { get; }

        public string NameOrganization { get; }

        /// <summary>Line 110 over all rates: income accrued.</summary>
        public double CompareSum { get; }

        /// <summary>Lines 112 + 113 over all rates: income under employment and civil contracts.</summary>
        public double CompareSum2 { get; }
    }
}
