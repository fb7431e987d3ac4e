/*
 * Builds a funeral-cost reimbursement claim workbook from a print table, or reopens the copy saved
 * on an earlier run. Print fills the organisation header once. It then walks the table and gives
 * each claimant a 37-row block cloned from the template block at row 19. A
 * ResultAndChangesCollector carries the next block row, the running number and the total between
 * calls. PrintItog then writes the total and removes the spare block. The finished book is saved
 * under REPORTS, and its relative name is kept in the table's "__AdditionalFiles/xls" value, so
 * later calls open that file instead of rebuilding it.
 */
using System;
using System.IO;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Fss.Pvso;
using TelnoVik.KZ.OfficeInterop;
using usefulLib;

namespace TelnoVik.KZ.COM.Forms.PvsoReports
{
    public class ClaimFuneralCostsPrinter : ClaimBasePrinter
    {
        public void Print(object table, int idOrg)
        {
            var prnTable = (IPrnTable)table;
            var prnTableCollections = prnTable.GetKeyValueCollections(true);

            // The stored relative file name is combined with the resource work directory; the same
            // value is written by SaveBookAndRememberFileName and read by the inventory printer.
            var pathFile = Path.Combine(GetResourceWorkDir(Resouce), prnTableCollections.GetValue("__AdditionalFiles/xls"));
            var additionalFile = new FileInfo(pathFile);

            // Once a saved claim exists it is shown as it is; table changes made since then are
            // not reprinted here.
            if (additionalFile.Exists)
            {
                _book = OpenBook(pathFile);
                _book.Visible = true;
                _book.Detach();
                return;
            }

            var enterprise = _references.Enterprises[idOrg];

            _book = CreateBook("PvsoClaimFuneralCosts2023.xltx");
            _book.Caption = @"Заявление о возмещении расходов";

            var sh = _book.GetWorksheet(1);
            sh.Name = @"Заявление";

            PrintOrgNameClaim(enterprise, sh, "CLAIM_ORG_NAME", 3);
            PrintOrgNameClaim(enterprise, sh, "ORG_NAME", 5);
            PrintFssRegNumber(enterprise, sh, 5);
            PrintEnterpriseInn(enterprise, sh, 5);
            PrintString(enterprise.Var("КОДПОСУЧ").Trim(), sh, "EMPL_KPP");
            PrintBank(enterprise, sh);
            PrintString(enterprise.Var("ОКТМО"), sh, "OKTMO");
            PrintPodpisant(enterprise, sh, false);
            PrintTerrOrgCode(enterprise, sh);
            
            var cancelled = false;
            using (var kTable = new KTable(prnTable))
            {
                // When any record is marked, only marked records are printed, and the progress
                // total is taken from the marked count instead of the full record count.
                var hasMarked = prnTable.HasMarkedRecords();
                var count
                    = (uint)(hasMarked ? prnTable.GetCountInsertRcr() : prnTable.Count_Rcr());
                using (var progress = new Progress(count, "Печать заявления"))
                {
                    // Row 19 is the first row of the template claimant block; Npp starts at 1 and
                    // is also what PrintItog checks to see whether anything was printed.
                    var result = new ResultAndChangesCollector
                    {
                        CurrentLine = 19,
                        Npp = 1,
                        CountBlocks = 0,
                        CurrentBlockUnit = 0
                    };

                    kTable.ForEach((record, rcr) =>
                    {
                        if (hasMarked && !prnTable.IsRecordMarked(rcr))
                            return;

                        var text = record["DeadF"].Trim() + " " + record["F"].Trim();
                        // A true result from Update flags the run as cancelled, which later stops
                        // the book from being saved; the current record is not printed.
                        if (progress.Update((uint)rcr, "Печать заявления " + text.Trim()))
                        {
                            cancelled = true;
                            return;
                        }
                        PrintPersonInformation(record, sh, result);
                    });

                    PrintItog(sh, result);
                }
            }

            // A cancelled run is still shown to the user, but it is not saved and not remembered.
            if (!cancelled)
                SaveBookAndRememberFileName(_book, prnTable, prnTableCollections);
            _book.Visible = true;
            _book.Detach();
        }

        private void SaveBookAndRememberFileName(IWorkbook workbook, IPrnTable prnTable, IKeyValueCollections collections)
        {
            var dateTime = DateTime.Now;
            // Builds year-month-day-hour-minute-second, with every part but the year padded to two
            // digits, so the name changes each second and sorts by time.
            var date = $"{dateTime.Year}-{dateTime.Month:D2}-{dateTime.Day:D2}-{dateTime.Hour:D2}-{dateTime.Minute:D2}-{dateTime.Second:D2}";

            var filenameInterim = "REPORTS\\PvsoClaimFuneralCosts_" + date + ".xlsx";
            var fileDir = GetResourceWorkDir(Resouce);

            var dirInfo = new DirectoryInfo(fileDir + @"\REPORTS");
            if (!dirInfo.Exists)
                dirInfo.Create();

            // The file goes into the REPORTS subfolder, created just above if absent, while only
            // the relative "REPORTS\\..." part is stored, as Print expects.
            var fileName = Path.Combine(fileDir, filenameInterim);
            workbook.SaveAs(fileName, OverwriteMode.ForceOverwrite);
            collections.SetValue("__AdditionalFiles/xls", filenameInterim);
            prnTable.Rewrite();
        }

        /// <summary>
        /// Fills the block starting at result.CurrentLine, then moves the collector on by one
        /// block. For example, the first record uses rows 19–55 and leaves CurrentLine at 56 for
        /// the next one.
        /// </summary>
        private void PrintPersonInformation(IKTableRecord record, IWorksheet sh, ResultAndChangesCollector result)
        {
            var currentLine = result.CurrentLine;
            // The block is cloned before any value is written, so the copy below stays a blank
            // template for the next claimant.
            AddBlock(sh, currentLine);

            var fio = record["F"].Trim();
            var name = record["I"].Trim();
            var patronymic = record["O"].Trim();

            var deadFio = record["DeadF"].Trim();
            var deadName = record["DeadI"].Trim();
            var deadPatronymic = record["DeadO"].Trim();

            var snils = record["SNILS"].Trim();
            var status = record["StatStrah"].Trim();
            var relation = record["StatRel"].Trim();

            var sum = StringHelpers.Atof(record["SumFuneral"]);

            var npp   = MakeRange(sh, currentLine + NppShift, "Npp");
            npp.Value = result.Npp + ".";

            PrintStringToRange(deadFio,   MakeRange(sh, currentLine + DeadSurnameShift, "DeadSurname"), 4);
            PrintStringToRange(deadName,  MakeRange(sh, currentLine + DeadNameShift, "DeadName"),    4);
            PrintStringToRange(deadPatronymic, MakeRange(sh, currentLine + DeadPatronymicShift, "DeadPatronymic"), 4);

            PrintStringToRange(fio,        MakeRange(sh, currentLine + SurnameShift, "Surname"),    4);
            PrintStringToRange(name,       MakeRange(sh, currentLine + NameShift, "Name"),       4);
            PrintStringToRange(patronymic, MakeRange(sh, currentLine + PatronymicShift, "Patronymic"), 4);
            PrintStringToRange(snils.ConvertSnilsToFormat(), MakeRange(sh, currentLine + SnilsShift, "SNILS"), 4);
            
            MakeRange(sh, currentLine + StatusShift, "Status").Value = status;
            MakeRange(sh, currentLine + StatusRelationShift, "StatusRelation").Value = relation;

            // The deceased's SNILS is printed only when the table has a DeadSnils field.
            if (record.TryGetFieldIndex("DeadSnils", out var idx))
            {
                var deadSnils = record["DeadSnils"].Trim();
                PrintStringToRange(deadSnils.ConvertSnilsToFormat(), MakeRange(sh, currentLine + DeadSnilsShift, "DeadSNILS"), 4);
            }
            // A zero sum leaves the cell empty, but the value is still added to TotalSum below.
            if (Math.Abs(sum) > 0.001)
            {
                PrintDoubleToCurrentLine(sum, sh, "BenefitSum", currentLine + SumShift, 4);
            }

            result.TotalSum += sum;
            result.CurrentLine += BlockShift;
            result.Npp++;
            result.CurrentBlockUnit++;

            // Row offsets within the block and their heights are parallel arrays of 25 entries
            // each; the two must stay the same length and in matching order.
            var idxRows = new[]
            {
                0, 2, 4, 6, 8, 10, 11, StatusShift, 13, 14, 15, 17, 19, 
                21, 23, 25, 26, 27, 28, 29, StatusRelationShift, 31, 32, 33, 35
            };

            var heights = new[]
            { 
                6, 6, 6, 6, 6, 6, 6, 9, 9, 4, 6, 6, 6, 9, 9, 
                9, 15, 15, 15, 4.5, 9, 9, 6, 6, 6
            };

            for (var j = 0; j < idxRows.Length; j++)
            {
                sh.Row(currentLine + idxRows[j]).RowHeight = heights[j];
            }

            // A page break after each block puts every claimant on a page of their own.
            sh.AddHorizontalPageBreak(currentLine + BlockShift);
        }

        /// <summary>
        /// Inserts 37 empty rows after the current block and copies columns A–DU of the block into
        /// them. With currentLine 19, this copies A19:DU55 to A56:DU92.
        /// </summary>
        private void AddBlock(IWorksheet sh, int currentLine)
        {
            sh.InsertRows(currentLine + BlockShift, BlockShift);
            sh.Range($"A{currentLine}:DU{currentLine + BlockShift - 1}")
                .CopyTo(sh.Range($"A{currentLine + BlockShift}:DU{currentLine + BlockShift * 2 - 1}"));
        }

        private void PrintItog(IWorksheet sh, ResultAndChangesCollector result)
        {
            // An Npp of 1 means no claimant was printed; the template block is then kept and no
            // total is written.
            if (result.Npp <= 1) return;

            var index      = result.CurrentLine;
            var totalSum   = result.TotalSum;
            PrintDouble(totalSum, sh, "TotalSum", 4);
            
            // Removes the unused blank block cloned by the last AddBlock. For example, after two
            // claimants CurrentLine is 93, so rows 93–129 are deleted.
            sh.DeleteRows(index, BlockShift);
        }

        /// <summary>
        /// Mutable state shared by the record loop, PrintPersonInformation and PrintItog.
        /// </summary>
        private class ResultAndChangesCollector
        {
            public int CurrentLine { get; set; }
            public int Npp { get; set; }
            public double TotalSum { get; set; }
            public int CurrentBlockUnit { get; set; }
            public int CountBlocks { get; set; }
        }

        /// <summary>
        /// The sum sits on the block's last row, 36 rows below its top.
        /// </summary>
        private const int SumShift     = 36; 
        private const int NppShift     = 1;
        /// <summary>
        /// Height in rows of one claimant block; it is also the step between blocks and the row
        /// count that AddBlock and PrintItog insert and delete.
        /// </summary>
        private const int BlockShift   = 37;
        private const int CntLines     = 37;
        
        /// <summary>
        /// Offsets from the block's first row to the rows holding each field.
        /// </summary>
        private const int DeadSurnameShift = 3;
        private const int DeadNameShift    = 5;
        private const int DeadPatronymicShift = 7;
        private const int DeadSnilsShift      = 9;
        private const int StatusShift = 12;
        
        private const int SurnameShift = 18;
        private const int NameShift = 20;
        private const int PatronymicShift = 22;
        private const int SnilsShift = 24;
        private const int StatusRelationShift = 30;

        private IWorkbook _book;
    }

}
