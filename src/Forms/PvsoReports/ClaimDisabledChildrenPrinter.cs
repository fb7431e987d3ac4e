/*
 * Fills a reimbursement claim workbook from a print table, giving each record its own 36-row
 * block. Print fills the header through the base-class helpers, then walks the records. For each
 * record, PrintPersonInformation first has AddBlock copy the still-blank current block below it,
 * then fills the current block and advances the collector. After the loop, PrintItog deletes the
 * spare trailing block and prints the totals. A single ResultAndChangesCollector carries the
 * current row, running number, sums and distinct recipient ids between these calls.
 */
using System.Collections.Generic;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Fss.Pvso;
using TelnoVik.KZ.OfficeInterop;
using usefulLib;
using CountGettersCollection = System.Collections.Generic.List<int>;

namespace TelnoVik.KZ.COM.Forms.PvsoReports
{
    public class ClaimDisabledChildrenPrinter : ClaimBasePrinter
    {

        /// <summary>
        /// Height of one record block; every per-record row offset used below (0 to 34) falls
        /// inside it.
        /// </summary>
        private const int CntBlockLines = 36;

        /// <summary>
        /// Running state shared by PrintPersonInformation, which updates it, and PrintItog, which
        /// reads it.
        /// </summary>
        private class ResultAndChangesCollector
        {
            public int CurrentLine { get; set; }
            public int Npp { get; set; }
            public int Days { get; set; }
            public double SumSredn { get; set; }
            public double Sum { get; set; }
            public double SumTax { get; set; }
            /// <summary>
            /// Distinct C_FIO values seen so far; their count is printed as CountGetters.
            /// </summary>
            public readonly CountGettersCollection CountGetters = new CountGettersCollection();
        }

        public void Print(object table, int idOrg)
        {
            var ent = _references.Enterprises[idOrg];
            var prnTable = (IPrnTable)table;
            IWorkbook book = CreateBook("PvsoClaimDisabledChildren2021.xlt");
            book.Caption = "Заявление о возмещении расходов";

            var sheet = book.GetWorksheet(1);//Заявление
            sheet.Name = "Заявление";
            PrintOrgNameClaim(ent, sheet, "CLAIM_ORG_NAME", 3); //наименование ОРГАНИЗАЦИИ
            PrintOrgNameClaim(ent, sheet, "ORG_NAME", 5); //наименование ОРГАНИЗАЦИИ
            PrintCommonEnterpriseInfo(ent, sheet);
            PrintBank(ent, sheet);
            PrintPodpisant(ent, sheet, false);
            PrintTerrOrgCode(ent, sheet);

            using (var table1 = new KTable(prnTable, need_transaction: false))
            {
                var thereAreRecordsWithChangeCode = prnTable.HasMarkedRecords();
                // When any records are marked, only marked records are printed, and the progress
                // maximum comes from GetCountInsertRcr instead of the full record count.
                var maxRecords = thereAreRecordsWithChangeCode ? prnTable.GetCountInsertRcr() : prnTable.Count_Rcr();                
                using (var progress = new Progress((uint) maxRecords, "Печать заявления"))
                {
                    // The first block starts at template row 28, and numbering starts at 1.
                    var collector = new ResultAndChangesCollector { CurrentLine = 28, Npp = 1 };
                    table1.ForEach((record, rcr) =>
                                {
                                    if (thereAreRecordsWithChangeCode && !prnTable.IsRecordMarked(rcr)) return;
                                    // A true result from progress.Update returns from the
                                    // callback, so this record is not printed and the collector is
                                    // not advanced.
                                    if (progress.Update((uint) rcr, ("Печать заявления (" + record["FCf"].Trim()+")").Trim())) return;
                                    PrintPersonInformation(record, sheet, collector);
                                });
                    //Печать итога.
                    PrintItog(sheet, collector);
                }
            }
            book.Visible = true;
            book.Detach();
        }

        private void PrintPersonInformation(IKTableRecord record, IWorksheet sheet, ResultAndChangesCollector collector)
        {
            var currentLine = collector.CurrentLine;
            // The copy is made before filling, so the next record receives a blank block. After
            // the last record, one blank block remains at CurrentLine for PrintItog to remove.
            AddBlock(sheet, currentLine);
            string fam = record["FCf"].Trim();
            string im = record["FCi"].Trim();
            string ot = record["FCo"].Trim();
            string snils = record["FCstrah_n"].Trim();
            string relation = record["KindRel"].Trim();
            string per = record["Period"].Trim();

            double worker_vn_sum = StringHelpers.Atof(record["SvDetInv"].Trim());
            collector.SumTax += worker_vn_sum;

            double wreited_sum = StringHelpers.Atof(record["SumInvDet"].Trim());
            collector.Sum += wreited_sum;

            int days = StringHelpers.ToInt(record["DniInvDet"].Trim());
            collector.Days += days;

            double sredn = StringHelpers.Atof(record["SrdInvDet"].Trim());
            collector.SumSredn += sredn;

            // Each field sits at a fixed row offset from the block start, for example the surname
            // at +2, the SNILS at +8 and the days at +30.
            MakeRange(sheet, currentLine, "Npp").Value = collector.Npp.ToString();

            MakeRange(sheet, currentLine + 10, "Relation").Value = relation;

            PvsoPrinter2017.PrintStringToRange(fam, MakeRange(sheet, currentLine + 2, "Surname"), MiddleSparse);
            PvsoPrinter2017.PrintStringToRange(im, MakeRange(sheet, currentLine + 4, "Name"), MiddleSparse);
            PvsoPrinter2017.PrintStringToRange(ot, MakeRange(sheet, currentLine + 6, "Patronymic"), MiddleSparse);
            PvsoPrinter2017.PrintStringToRange(SnilsHelpers.ConvertSnilsToFormat(snils), MakeRange(sheet, currentLine + 8, "SNILS"), MiddleSparse);
            // Single-digit day counts get a leading space so they fill two cells, e.g. 7 prints as
            // " 7".
            PvsoPrinter2017.PrintStringToRange(days < 10 ? " " + days : days.ToString(), MakeRange(sheet, currentLine + 30, "Days"), 5);
            PrintDoubleToCurrentLine(sredn, sheet, "SumSredn", currentLine + 34, 4);

            int ch;
            // Child details are printed only when the table has a ChildFam field; otherwise those
            // rows of the block stay blank.
            if (record.TryGetFieldIndex("ChildFam", out ch))
            {
                string chFam = record["ChildFam"].Trim();
                string chIm = record["ChildNam"].Trim();
                string chOt = record["ChildOtc"].Trim();
                string chSnils = record["ChildSnl"].Trim();
                string chBd = record["ChildBd"].Trim();
                string chMonth = record["Month"].Trim();
                string chYear = record["Year"].Trim();
                int getter = StringHelpers.Atoi(record["C_FIO"]);

                if (!collector.CountGetters.Contains(getter))
                    collector.CountGetters.Add(getter);

                // A 10-character date is rebuilt from positions 0–1, 3–4 and 6–9, so "05.03.2015"
                // becomes "05-03-2015"; other lengths print unchanged.
                if (!string.IsNullOrWhiteSpace(chBd) && chBd.Length == 10)
                    chBd = chBd.Substring(0, 2) + "-" + chBd.Substring(3, 2) + "-" + chBd.Substring(6, 4);
                PvsoPrinter2017.PrintStringToRange(chFam, MakeRange(sheet, currentLine + 14, "Surname"), MiddleSparse);
                PvsoPrinter2017.PrintStringToRange(chIm, MakeRange(sheet, currentLine + 16, "Name"), MiddleSparse);
                PvsoPrinter2017.PrintStringToRange(chOt, MakeRange(sheet, currentLine + 18, "Patronymic"), MiddleSparse);
                PvsoPrinter2017.PrintStringToRange(SnilsHelpers.ConvertSnilsToFormat(chSnils), MakeRange(sheet, currentLine + 24, "SNILS"), MiddleSparse);
                PvsoPrinter2017.PrintStringToRange(chBd, MakeRange(sheet, currentLine + 22, "ChildBirthday"), MiddleSparse);
                PvsoPrinter2017.PrintStringToRange(chMonth, MakeRange(sheet, currentLine + 28, "PeriodMonth"), MiddleSparse);
                PvsoPrinter2017.PrintStringToRange(chYear, MakeRange(sheet, currentLine + 28, "PeriodYear"), MiddleSparse);
            }

            collector.CurrentLine += CntBlockLines;
            collector.Npp++;
        }

        private void AddBlock(IWorksheet sheet, int currentLine)
        {
            // Inserts 36 rows after the block, then copies columns A:DS of the block into them.
            // For example, with currentLine 28 it inserts at row 64 and copies A28:DS63 to
            // A64:DS99.
            sheet.InsertRows(currentLine + CntBlockLines, CntBlockLines);
            sheet.Range(string.Format("A{0}:DS{1}", currentLine, currentLine + CntBlockLines - 1))//строки 0 - 35
                .CopyTo(sheet.Range(string.Format("A{0}:DS{1}", currentLine + CntBlockLines, currentLine + 72 - 1))); //строки 36 - 71
        }

        private void PrintItog(IWorksheet sh, ResultAndChangesCollector collector)
        {
            // Npp stays at 1 when no record was printed, and then neither the spare block is
            // removed nor any totals are written.
            if (collector.Npp <= 1)
                return;
            //удаляем лишний блок и печатаем итоги
            var currentLine = collector.CurrentLine;
            sh.DeleteRows(currentLine, CntBlockLines);
            const int sparse = 4;

            // TotalSum is the sum plus the tax part, while the two parts go to their own ranges.
            PrintDouble(collector.Sum + collector.SumTax, sh, "TotalSum", sparse);
            PrintDouble(collector.SumTax, sh, "TotalSumTax", sparse);
            PrintDouble(collector.Sum, sh, "TotalSumDisCh", sparse);
            var countStr = collector.CountGetters.Count.ToString();
            // The recipient count is left-padded to three characters, e.g. 5 becomes "  5".
            if (countStr.Length < 3)
            {
                var subLen = 3 - countStr.Length;
                countStr = new string(' ', subLen) + countStr;
            }
            PvsoPrinter2017.PrintStringToRange(countStr, sh.Range("CountGetters"), sparse);
        }
    }
}
