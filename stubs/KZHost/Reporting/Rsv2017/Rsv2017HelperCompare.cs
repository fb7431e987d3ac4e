// Stand-in for the KZ host's Rsv2017HelperCompare (TelnoVik.KZ.Reporting.Rsv2017).
using System.Linq;
using System.Xml.Linq;
using TelnoVik.KZ.Reporting.Ndfl2;

namespace TelnoVik.KZ.Reporting.Rsv2017
{
    /// <summary>
    /// An RSV file (КНД 1151111, ВерсФорм 5.01 on): Документ (ОтчетГод, Период, НомКорр) with СвНП
    /// (НПЮЛ or НПФЛ) and РасчетСВ/ОбязПлатСВ/РасчСВ_ОПС_ОМС (appendix 1, one per tariff). Line 030 is
    /// ВыплНачислФЛ and line 050 БазНачислСВ, each with СумВсегоПер (from the start of the year);
    /// they are read from the pension part РасчСВ_ОПС, or from РасчСВ_ОПС_ОМС itself in formats
    /// without that part.
    /// </summary>
    public class Rsv2017HelperCompare
    {
        public Rsv2017HelperCompare(string fileName)
        {
            FileName = fileName;
            InnOrganization = "";
            NameOrganization = "";
            var file = FnsReportFile.Load(fileName);
            IsRsv2017 = file != null && file.IsForm(FnsReportFile.KndRsv, "РасчетСВ");
            if (!IsRsv2017)
                return;
            isVerAfter_5_01 = file.IsVersionAtLeast(5, 1);

            var document = file.Documents[0];
            Year = FnsReportFile.Int(document, "ОтчетГод");
            Month = FnsReportFile.PeriodToMonth(FnsReportFile.Attr(document, "Период"));
            NumCorr = FnsReportFile.Int(document, "НомКорр");
            var org = FnsReportFile.Organization(document, "СвНП");
            InnOrganization = org.Inn;
            NameOrganization = org.Name;

            var calculation = FnsReportFile.Child(document, "РасчетСВ");
            var blocks = FnsReportFile.Descendants(calculation, "РасчСВ_ОПС").ToList();
            if (blocks.Count == 0)
                blocks = FnsReportFile.Descendants(calculation, "РасчСВ_ОПС_ОМС").ToList();
            SumIncome_030 = (double)blocks.Sum(b => LineSum(b, "ВыплНачислФЛ"));
            SumIncome_050 = (double)blocks.Sum(b => LineSum(b, "БазНачислСВ"));
        }

        private static decimal LineSum(XElement block, string line)
        {
            return FnsReportFile.Children(block, line).Sum(e => FnsReportFile.Dec(e, "СумВсегоПер"));
        }

        public string FileName { get; }

        /// <summary>True for a well-formed RSV file.</summary>
        public bool IsRsv2017 { get; }

        /// <summary>True when the file's format version (ВерсФорм) is 5.01 or later.</summary>
        public bool isVerAfter_5_01 { get; }

        public int Year { get; }

        /// <summary>Last month of the reporting period (3, 6, 9, 12).</summary>
        public int Month { get; }

        public int NumCorr { get; }

        public string InnOrganization { get; }

        public string NameOrganization { get; }

        /// <summary>Appendix 1, line 030: payments to individuals, from the start of the year.</summary>
        public double SumIncome_030 { get; }

        /// <summary>Appendix 1, line 050: base for contributions, from the start of the year.</summary>
        public double SumIncome_050 { get; }
    }
}
