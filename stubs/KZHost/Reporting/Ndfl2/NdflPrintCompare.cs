// Stand-in for the KZ host's NdflPrintCompare (TelnoVik.KZ.Reporting.Ndfl2); it fills a workbook of a plain layout of its own (the host's is not known).
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using KZ.Reporting.Ndfl2;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    /// <summary>
    /// Prints the 2-NDFL and 6-NDFL totals of each organisation side by side, line by line of 6-NDFL
    /// section 1, and tells whether they agree: one sheet "Сверка" of a new workbook through the office service,
    /// one block per organisation, left to the user (Visible, Detach).
    /// </summary>
    public static class NdflPrintCompare
    {
        /// <summary>
        /// Compares the organisations found in both lists (matched by KeyOrganization), then the
        /// 2-NDFL ones without 6-NDFL (skipped when flagOrgAlreadySelectedNdfl6 is set), then the
        /// 6-NDFL ones without 2-NDFL. Entries compared are marked AlreadyCompared. Returns false,
        /// making no workbook, when there is no organisation to print.
        /// </summary>
        public static bool PrintCompare(ManagersCommon managers, int year, List<NdflCompareSumms> ndfl2CompareSumms,
            List<NdflCompareSumms> ndfl6CompareSumms, bool flagOrgAlreadySelectedNdfl6)
        {
            var pairs = new List<KeyValuePair<NdflCompareSumms, NdflCompareSumms>>();
            foreach (var ndfl2 in ndfl2CompareSumms)
            {
                var ndfl6 = ndfl6CompareSumms.Find(s => s.KeyOrganization == ndfl2.KeyOrganization);
                if (ndfl6 == null && flagOrgAlreadySelectedNdfl6)
                    continue;
                pairs.Add(new KeyValuePair<NdflCompareSumms, NdflCompareSumms>(ndfl2, ndfl6));
                ndfl2.AlreadyCompared = true;
                if (ndfl6 != null)
                    ndfl6.AlreadyCompared = true;
            }
            foreach (var ndfl6 in ndfl6CompareSumms.Where(s => !s.AlreadyCompared))
            {
                pairs.Add(new KeyValuePair<NdflCompareSumms, NdflCompareSumms>(null, ndfl6));
                ndfl6.AlreadyCompared = true;
            }
            if (pairs.Count == 0)
                return false;

            using (var book = managers.OfficeService.CreateWorkbook())
            {
                book.Caption = "Сверка 2-НДФЛ и 6-НДФЛ за " + year;
                var sheet = book.GetWorksheet(1);
                sheet.Name = "Сверка";
                sheet.Cell(1, 1).Value = string.Format("Сверка сумм 2-НДФЛ и 6-НДФЛ за {0} год", year);
                sheet.Cell(1, 1).Font.Bold = true;
                var row = 3;
                for (var i = 0; i < pairs.Count; i++)
                    row = PrintOrganization(sheet, row, i + 1, pairs[i].Key, pairs[i].Value) + 1;
                sheet.Column(1).ColumnWidth = 45;
                sheet.Columns(2, 3).ColumnWidth = 16;
                book.Visible = true;
                book.Detach();
            }
            return true;
        }

        /// <summary>Writes one organisation's block from row on; returns the row after it.</summary>
        private static int PrintOrganization(IWorksheet sheet, int row, int number, NdflCompareSumms ndfl2, NdflCompareSumms ndfl6)
        {
            var any = ndfl2 ?? ndfl6;
            sheet.Cell(row, 1).Value = string.Format("{0}. {1} (ИНН/КПП/ОКТМО {2})", number, any.NameOrganization, any.KeyOrganization);
            sheet.Cell(row++, 1).Font.Bold = true;
            var totals2 = ndfl2?.ОбобщПоказ;
            var totals6 = ndfl6?.ОбобщПоказ;
            var agree = true;
            sheet.Range(row, 1, row, 3).Value = new object[,] { { "Показатель", "2-НДФЛ", "6-НДФЛ" } };
            sheet.Row(row++).Font.Bold = true;
            var rates = Rates(totals2).Concat(Rates(totals6)).Select(r => r.Ставка).Distinct().OrderBy(r => r);
            foreach (var rate in rates)
            {
                var rate2 = Rates(totals2).FirstOrDefault(r => r.Ставка == rate);
                var rate6 = Rates(totals6).FirstOrDefault(r => r.Ставка == rate);
                sheet.Cell(row++, 1).Value = string.Format("Ставка {0}%", rate);
                agree &= Line(sheet, row++, "020 Сумма начисленного дохода", totals2 == null ? (decimal?)null : rate2?.НачислДох ?? 0m, totals6 == null ? (decimal?)null : rate6?.НачислДох ?? 0m);
                agree &= Line(sheet, row++, "025 в т.ч. в виде дивидендов", totals2 == null ? (decimal?)null : rate2?.НачислДохДив ?? 0m, totals6 == null ? (decimal?)null : rate6?.НачислДохДив ?? 0m);
                agree &= Line(sheet, row++, "030 Сумма налоговых вычетов", totals2 == null ? (decimal?)null : rate2?.ВычетНал ?? 0m, totals6 == null ? (decimal?)null : rate6?.ВычетНал ?? 0m);
                agree &= Line(sheet, row++, "040 Сумма исчисленного налога", totals2 == null ? (decimal?)null : rate2?.ИсчислНал ?? 0m, totals6 == null ? (decimal?)null : rate6?.ИсчислНал ?? 0m);
                agree &= Line(sheet, row++, "050 Фиксированный авансовый платеж", totals2 == null ? (decimal?)null : rate2?.АвансПлат ?? 0m, totals6 == null ? (decimal?)null : rate6?.АвансПлат ?? 0m);
            }
            agree &= Line(sheet, row++, "060 Количество физических лиц", totals2?.КолФЛДоход, totals6?.КолФЛДоход);
            agree &= Line(sheet, row++, "070 Сумма удержанного налога", totals2?.УдержНалИт, totals6?.УдержНалИт);
            agree &= Line(sheet, row++, "080 Сумма не удержанного налога", totals2?.НеУдержНалИт, totals6?.НеУдержНалИт);
            var result = sheet.Cell(row++, 1);
            if (totals2 == null)
                result.Value = "Не найдены файлы типа 2-НДФЛ за указанный период";
            else if (totals6 == null)
                result.Value = "Не найдены файлы типа 6-НДФЛ за указанный период";
            else
            {
                result.Value = "Контрольные соотношения " + (agree ? "выполнены!" : "не выполнены!");
                result.Font.Color = (agree ? Color.Green : Color.Red).ToArgb();
            }
            return row;
        }

        private static IEnumerable<ТипСумСтавка> Rates(ТипОбобщПоказ totals)
        {
            return totals?.СумСтавка ?? new ТипСумСтавка[0];
        }

        /// <summary>Writes one line (a side without files is "-"); false, with the line marked, when both sides are there and differ.</summary>
        private static bool Line(IWorksheet sheet, int row, string caption, decimal? ndfl2, decimal? ndfl6)
        {
            var differ = ndfl2.HasValue && ndfl6.HasValue && ndfl2.Value != ndfl6.Value;
            sheet.Cell(row, 1).Value = caption;
            sheet.Cell(row, 2).Value = ndfl2.HasValue ? (object)(double)ndfl2.Value : "-";
            sheet.Cell(row, 3).Value = ndfl6.HasValue ? (object)(double)ndfl6.Value : "-";
            if (differ)
            {
                sheet.Cell(row, 4).Value = "расхождение";
                sheet.Row(row).Font.Color = Color.Red.ToArgb();
            }
            return !differ;
        }
    }
}
