// Stand-in for the KZ host's NdflPrintCompare (TelnoVik.KZ.Reporting.Ndfl2); it writes the comparison as a text file under KZ_HOME/Reports instead of a workbook.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using KZ.Reporting.Ndfl2;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    /// <summary>
    /// Prints the 2-NDFL and 6-NDFL totals of each organisation side by side, line by line of 6-NDFL
    /// section 1, and tells whether they agree. The host fills a workbook; this stand-in writes
    /// KZ_HOME/Reports/ndfl2_ndfl6_{year}.txt (one block per organisation) and names it on stdout.
    /// </summary>
    public static class NdflPrintCompare
    {
        /// <summary>
        /// Compares the organisations found in both lists (matched by KeyOrganization), then the
        /// 2-NDFL ones without 6-NDFL (skipped when flagOrgAlreadySelectedNdfl6 is set), then the
        /// 6-NDFL ones without 2-NDFL. Entries compared are marked AlreadyCompared. Returns false,
        /// writing nothing, when there is no organisation to print.
        /// </summary>
        public static bool PrintCompare(ManagersCommon managers, int year, List<NdflCompareSumms> ndfl2CompareSumms,
            List<NdflCompareSumms> ndfl6CompareSumms, bool flagOrgAlreadySelectedNdfl6)
        {
            var text = new StringBuilder();
            var count = 0;
            foreach (var ndfl2 in ndfl2CompareSumms)
            {
                var ndfl6 = ndfl6CompareSumms.Find(s => s.KeyOrganization == ndfl2.KeyOrganization);
                if (ndfl6 == null && flagOrgAlreadySelectedNdfl6)
                    continue;
                PrintOrganization(text, ++count, ndfl2, ndfl6);
                ndfl2.AlreadyCompared = true;
                if (ndfl6 != null)
                    ndfl6.AlreadyCompared = true;
            }
            foreach (var ndfl6 in ndfl6CompareSumms.Where(s => !s.AlreadyCompared))
            {
                PrintOrganization(text, ++count, null, ndfl6);
                ndfl6.AlreadyCompared = true;
            }
            if (count == 0)
                return false;

            var path = KzHome.PathOf("Reports", string.Format(CultureInfo.InvariantCulture, "ndfl2_ndfl6_{0}.txt", year));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Format("Сверка сумм 2-НДФЛ и 6-НДФЛ за {0} год{1}{1}", year, Environment.NewLine) + text, KzHome.Encoding);
            Console.WriteLine("Сверка сумм 2-НДФЛ и 6-НДФЛ: " + path);
            return true;
        }

        private static void PrintOrganization(StringBuilder text, int number, NdflCompareSumms ndfl2, NdflCompareSumms ndfl6)
        {
            var any = ndfl2 ?? ndfl6;
            text.AppendFormat("{0}. {1} (ИНН/КПП/ОКТМО {2})", number, any.NameOrganization, any.KeyOrganization).AppendLine();
            var totals2 = ndfl2?.ОбобщПоказ;
            var totals6 = ndfl6?.ОбобщПоказ;
            var agree = true;
            text.AppendFormat("   {0,-45}{1,18}{2,18}", "Показатель", "2-НДФЛ", "6-НДФЛ").AppendLine();
            var rates = Rates(totals2).Concat(Rates(totals6)).Select(r => r.Ставка).Distinct().OrderBy(r => r);
            foreach (var rate in rates)
            {
                var rate2 = Rates(totals2).FirstOrDefault(r => r.Ставка == rate);
                var rate6 = Rates(totals6).FirstOrDefault(r => r.Ставка == rate);
                text.AppendFormat("   Ставка {0}%", rate).AppendLine();
                agree &= Line(text, "020 Сумма начисленного дохода", totals2 == null ? (decimal?)null : rate2?.НачислДох ?? 0m, totals6 == null ? (decimal?)null : rate6?.НачислДох ?? 0m);
                agree &= Line(text, "025 в т.ч. в виде дивидендов", totals2 == null ? (decimal?)null : rate2?.НачислДохДив ?? 0m, totals6 == null ? (decimal?)null : rate6?.НачислДохДив ?? 0m);
                agree &= Line(text, "030 Сумма налоговых вычетов", totals2 == null ? (decimal?)null : rate2?.ВычетНал ?? 0m, totals6 == null ? (decimal?)null : rate6?.ВычетНал ?? 0m);
                agree &= Line(text, "040 Сумма исчисленного налога", totals2 == null ? (decimal?)null : rate2?.ИсчислНал ?? 0m, totals6 == null ? (decimal?)null : rate6?.ИсчислНал ?? 0m);
                agree &= Line(text, "050 Фиксированный авансовый платеж", totals2 == null ? (decimal?)null : rate2?.АвансПлат ?? 0m, totals6 == null ? (decimal?)null : rate6?.АвансПлат ?? 0m);
            }
            agree &= Line(text, "060 Количество физических лиц", totals2?.КолФЛДоход, totals6?.КолФЛДоход, "0");
            agree &= Line(text, "070 Сумма удержанного налога", totals2?.УдержНалИт, totals6?.УдержНалИт);
            agree &= Line(text, "080 Сумма не удержанного налога", totals2?.НеУдержНалИт, totals6?.НеУдержНалИт);
            if (totals2 == null)
                text.AppendLine("   Не найдены файлы типа 2-НДФЛ за указанный период");
            else if (totals6 == null)
                text.AppendLine("   Не найдены файлы типа 6-НДФЛ за указанный период");
            else
                text.AppendLine("   Контрольные соотношения " + (agree ? "выполнены!" : "не выполнены!"));
            text.AppendLine();
        }

        private static IEnumerable<ТипСумСтавка> Rates(ТипОбобщПоказ totals)
        {
            return totals?.СумСтавка ?? new ТипСумСтавка[0];
        }

        /// <summary>Writes one line; false when both sides are there and differ.</summary>
        private static bool Line(StringBuilder text, string caption, decimal? ndfl2, decimal? ndfl6, string format = "0.00")
        {
            var differ = ndfl2.HasValue && ndfl6.HasValue && ndfl2.Value != ndfl6.Value;
            text.AppendFormat(CultureInfo.InvariantCulture, "   {0,-45}{1,18}{2,18}{3}", caption, Format(ndfl2, format), Format(ndfl6, format), differ ? "  <-- расхождение" : "").AppendLine();
            return !differ;
        }

        private static string Format(decimal? value, string format)
        {
            return value.HasValue ? value.Value.ToString(format, CultureInfo.InvariantCulture) : "-";
        }
    }
}
