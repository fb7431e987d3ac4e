/*
 * Prints an inventory of claims and documents, one 8-row entry per person, starting at template
 * row 22. For funeral costs, people are read first from the claim workbook saved by
 * ClaimFuneralCostsPrinter. The table is the fallback whenever that yields nobody. Each entry
 * lists the person's name parts and SNILS, a benefit code from the "pvso" options, and a fixed
 * list of documents chosen by claim type.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Fss.Pvso;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Forms.PvsoReports
{
    public class InventoryPrinter : ClaimBasePrinter
    {
        public void Print(object table, int idOrg, TypeClaims typeClaims)
        {
            var enterprise = _references.Enterprises[idOrg];
            var prnTable = (usefulLib.IPrnTable) table;

            var listInv = new List<InventoryRecord>();
            if (typeClaims == TypeClaims.FuneralCosts)
                FillInventoryRecordsFromFile(prnTable, listInv);

            // The table is also used when the saved file is missing or contains no numbered
            // blocks.
            if (!listInv.Any())
                FillInventoryRecordsFromTable(prnTable, listInv, typeClaims);

            var workbook = CreateBook("PvsoInventory2017.xlt");
            workbook.Caption = @"Опись заявлений и документов";

            var worksheet = workbook.GetWorksheet(1);
            worksheet.Name = "Опись";
            using (var progress = new Progress((uint)listInv.Count, "Печать описи заявлений и документов"))
            {
                PrintInventoryEnterpriseInfo(enterprise, worksheet);
                var code = GetCodeBenefit(typeClaims);
                var row = FirstRow;
                var orderNum = 1;

                // A cancelled progress update skips the entry without moving row or orderNum, so
                // no gap is left in the sheet.
                listInv.ForEach((record, rcr) =>
                {
                    if (progress.Update((uint)rcr, "Печать описи заявлений и документов " + record.LastName))
                        return;
                    PrintPersonInformation(record, worksheet, row, typeClaims, code, orderNum);
                    row += IncRow;
                    orderNum++;
                });

                // Deletes the spare template copy left below the last entry; if nothing was
                // printed, the template itself stays.
                if (row > FirstRow)
                    worksheet.DeleteRows(row, IncRow);
            }

            workbook.Visible = true;
            workbook.Detach();
        }

        /// <summary>
        /// Reads the people back from a saved funeral claim workbook, one 37-row block at a time,
        /// matching the claim printer's block height. Row i is the Npp row, one below the block
        /// top. So the surname sits 17 rows below it, matching that printer's offset of 18 from the
        /// top.
        /// </summary>
        private void FillInventoryRecordsFromFile(usefulLib.IPrnTable prnTable, ICollection<InventoryRecord> listInv)
        {
            var prnTableCollections = prnTable.GetKeyValueCollections(true);
            var pathFile            = Path.Combine(GetResourceWorkDir(Resouce), prnTableCollections.GetValue("__AdditionalFiles/xls"));
            var additionalFile      = new FileInfo(pathFile);

            if (!additionalFile.Exists)
                return;

            using (var workbook = _office.OpenWorkbook(pathFile))
            {
                var worksheet = workbook.GetWorksheet(1);
                var firstRow  = worksheet.Range("Npp").FirstRow;
                // The last block is taken to end four rows above the TotalSumRub row.
                var lastRow   = worksheet.Range("TotalSumRub").FirstRow - 4;
                using (var progress = new Progress((uint)(lastRow - firstRow) / 37u, "Чтение данных из файла"))
                {
                    var steps = 0;
                    for (var i = firstRow; i < lastRow; i += 37)
                    {
                        // Cancelling leaves the method at once, keeping the records read so far; a
                        // non-empty partial list means Print will not fall back to the table.
                        if (progress.Update((uint)steps++, "Чтение данных из файла"))
                            return;
                        var range = MakeRange(worksheet, i, "Npp");
                        // Blocks whose Npp is missing or below 1 are not real entries and are
                        // skipped.
                        if (range == null || StringHelpers.Atoi(range.StringValue) < 1)
                            continue;

                        listInv.Add(new InventoryRecord 
                        { 
                            LastName   = PvsoPrinter2017.ReadSingleStringFromRange(MakeRange(worksheet, i + 17, "Surname"), 4),
                            Name       = PvsoPrinter2017.ReadSingleStringFromRange(MakeRange(worksheet, i + 19, "Name"), 4), 
                            MiddleName = PvsoPrinter2017.ReadSingleStringFromRange(MakeRange(worksheet, i + 21, "Patronymic"), 4),
                            Snils      = PvsoPrinter2017.ReadSingleStringFromRange(MakeRange(worksheet, i + 23, "SNILS"), 4)
                        });
                    }
                }
            }
        }

        private void FillInventoryRecordsFromTable(usefulLib.IPrnTable prnTable, ICollection<InventoryRecord> listInv, TypeClaims typeClaims)
        {
            using (var table = new KTable(prnTable))
            {
                var hasMarked = prnTable.HasMarkedRecords();
                var count
                    = (uint)(hasMarked ? prnTable.GetCountInsertRcr() : prnTable.Count_Rcr());
                using (var progress = new Progress(count, "Чтение данных из таблицы"))
                {
                    table.ForEach((record, rcr) =>
                    {
                        // As in the claim printer, only marked records are read when any record is
                        // marked.
                        if (hasMarked && !prnTable.IsRecordMarked(rcr))
                            return;
                        if (progress.Update((uint)rcr, "Чтение данных из таблицы"))
                            return;
                        listInv.Add(FillRecord(record, typeClaims));
                    });
                }
            }
        }

        /// <summary>
        /// Disabled-children claims list the child's fields (FCf, FCi, FCo, FCstrah_n); every other
        /// type uses the person's F, I, O and SNILS fields.
        /// </summary>
        private InventoryRecord FillRecord(IKTableRecord record, TypeClaims typeClaims)
        {
            if (typeClaims != TypeClaims.DisabledChildren)
            {
                return new InventoryRecord
                {
                    LastName   = record["F"].Trim(),
                    Name       = record["I"].Trim(),
                    MiddleName = record["O"].Trim(),
                    Snils      = record["SNILS"].Trim()
                };
            }

            return new InventoryRecord
            {
                LastName   = record["FCf"].Trim(),
                Name       = record["FCi"].Trim(),
                MiddleName = record["FCo"].Trim(),
                Snils      = record["FCstrah_n"].Trim()
            };
        }

        private void PrintPersonInformation(InventoryRecord rec, IWorksheet sh, int row, TypeClaims typeClaims, string code, int orderNum)
        {
            // Clones the current 8 rows below before filling them, so the next entry starts from
            // an unfilled template.
            sh.InsertRows(row + IncRow, IncRow);
            sh.RowsN(row, IncRow).CopyTo(sh.Row(row + IncRow));

            sh.Range($"A{row}").Value   = $"{orderNum}";
            sh.Range($"I{row}").Value   = ("Фамилия: "                      + rec.LastName);
            sh.Range($"I{row + 2}").Value = ("Имя: "                        + rec.Name);
            sh.Range($"I{row + 4}").Value = ("Отчество(при наличии): " + rec.MiddleName);
            sh.Range($"I{row + 6}").Value = ("СНИЛС: "                      + rec.Snils);
            sh.Range($"AT{row}").Value  = code;

            var docs      = FillAllDocuments(typeClaims);
            // The base height is read once from the entry's first row and scaled for each document
            // row that needs several text lines.
            var rowHeight = sh.Row(row).RowHeight;

            // At most IncRow documents fit in one entry, one per row in column BW.
            for (var i = 0; i < docs.Count && i < IncRow; i++)
            {
                sh.Range($"BW{row + i}").Value = docs[i];
                var cnt       = PvsoPrinter2017.CalcNeedCountRow(docs[i], 27);
                if (cnt > 1)
                    sh.Row(row + i).RowHeight = rowHeight * cnt;
            }
        }

        /// <summary>
        /// Claim types other than the two handled here get no documents listed.
        /// </summary>
        private List<string> FillAllDocuments(TypeClaims type)
        {
            var docs = new List<string>();
            switch (type)
            {
                case TypeClaims.DisabledChildren:
                    docs.Add("Заявление о возмещении");
                    docs.Add("Копия приказа о предоставлении дополнительных дней");
                    break;
                case TypeClaims.FuneralCosts:
                    docs.Add("Заявление о возмещении");
                    docs.Add("Справка о смерти");
                    break;
            }

            return docs;
        }
        
        /// <summary>
        /// Codes come from the "pvso" options section; other claim types get an empty code.
        /// </summary>
        private string GetCodeBenefit(TypeClaims type)
        {
            switch (type)
            {
                case TypeClaims.DisabledChildren:
                    return _options.Get("CodDisChld", "pvso");
                case TypeClaims.FuneralCosts:
                    return _options.Get("CodFunCost", "pvso");
                default:
                    return "";
            }
        }

        private class InventoryRecord
        {
            public string LastName { get; set; }
            public string Name { get; set; }
            public string MiddleName { get; set; }
            public string Snils { get; set; }
        }

        /// <summary>
        /// First template row of an entry, and the number of rows each entry occupies and shifts
        /// the next one by.
        /// </summary>
        private const int FirstRow = 22;
        private const int IncRow = 8;
    }
}
