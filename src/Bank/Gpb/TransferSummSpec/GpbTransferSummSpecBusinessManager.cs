/*
 * Writes the special transfer records to an Excel workbook and builds their file name.
 * GenerateFile copies the records, fills the active sheet, tries to save to the given path, then
 * hides, closes and detaches the workbook. ExportToExcelImpl appends a totals row that holds the
 * record count and the summed amount in two text columns, then blanks two cells on that row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.COM.Bank.Gpb.Helpers;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Core.Helpers;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSummSpec
{
    public class GpbTransferSummSpecBusinessManager : BankBusinessManagerBase<GpbTransferSummSpecPersonData, GpbTransferSummSpecDialogOptions, GlobalOptions, GpbReferences>
    {
        public GpbTransferSummSpecBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon) : this(bankCommon, managersCommon, null, null, null){}

        public GpbTransferSummSpecBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, GlobalOptions globalOptions, GpbTransferSummSpecDialogOptions dialogOptions, GpbReferences vtbReferences)
            : base(bankCommon, managersCommon, globalOptions, dialogOptions, vtbReferences)
        {
        }



        public override void GenerateFile(string path, IEnumerable<GpbTransferSummSpecPersonData> persons)
        {
            // The totals row is appended to this copy, not to the caller's sequence.
            var personList = persons.ToList();

            using (var workbook = ManagersCommon.OfficeService.CreateWorkbook())
            {
                var sheet = workbook.ActiveWorksheet;

                ExportToExcelImpl(sheet, personList);
                try
                {
                    workbook.SaveAs(path, OverwriteMode.OverwriteWithoutUserConfirmation);
                }
                catch (Exception e)
                {
                    MsgBox.ShowError(e.AllMessages(), @"Не удалось сохранить файл");
                }


                workbook.Visible = false;
                workbook.Close();
                workbook.Detach();
            }
        }

        private void ExportToExcelImpl(IWorksheet sheet, List<GpbTransferSummSpecPersonData> personList)
        {
            // Count and sum are taken before the totals row exists, so rows of 10 and 15.25 give a
            // count of 2 and sum text 25.25.
            var count = personList.Count;
            var sum = personList.Sum(p => p.Summ);

            // First requires at least one record. A null first record takes the second branch,
            // which builds the same totals row.
            if (personList.First() != null)
            {
                // OrganizationNumber and PasportType act as label cells on the totals row; other
                // fields keep their defaults.
                personList.Add(new GpbTransferSummSpecPersonData { OrganizationNumber = string.Format("ИТОГО ЗАЧИСЛЕНИЙ:{0}", count), PasportType = "ИТОГО СУММА:" + GpbTransferSummSpecPersonData.DoubleToString(sum) });
                var expBntLight = new ExportToExcelBank<GpbTransferSummSpecPersonData>(personList, ManagersCommon.OfficeService)
                {
                    DataFirstColumn = 1,
                    DataFirstRow = 1,
                    DrawBorders = true
                };

                expBntLight.WriteData(sheet, false);
                // After writing, columns J and L of the last written row, the totals row, are set
                // to empty text.
                sheet.Cell(expBntLight.DataLastRow, "J").Value = "";
                sheet.Cell(expBntLight.DataLastRow, "L").Value = "";
            }
            else
            {
                personList.Add(new GpbTransferSummSpecPersonData { OrganizationNumber = string.Format("ИТОГО ЗАЧИСЛЕНИЙ:{0}", count), PasportType = "ИТОГО СУММА:" + GpbTransferSummSpecPersonData.DoubleToString(sum) });
                var expBntLight = new ExportToExcelBank<GpbTransferSummSpecPersonData>(personList, ManagersCommon.OfficeService)
                {
                    DataFirstColumn = 1,
                    DataFirstRow = 1,
                    DrawBorders = true
                };

                expBntLight.WriteData(sheet, false);
                sheet.Cell(expBntLight.DataLastRow, "J").Value = "";
                sheet.Cell(expBntLight.DataLastRow, "L").Value = "";

            }

        }

        /// <summary>
        /// Same pattern as the transfer file but with "M" before the yyMMdd date: directory,
        /// prefix, date, GetSim of the counter, then the organization number.
        /// </summary>
        public override string GenerateFileName()
        {
            var date = DialogOptions.SelectedDate.ToKDate();
            return string.Format(@"{0}\M{1:yyMMdd}{2}.{3}.xls",
                                 TransferDirectory,
                                 date,
                                 NumberGenerator.GetSim(DialogOptions.FileNumberVm.Value),
                                 GlobalOptions.OrganizationNumber);
        }
    }
}
