/*
 * Builds the open-card register as an Excel workbook and works out its file name. GenerateFile
 * copies the persons, appends a totals row, writes every row to the active sheet of a new workbook
 * through ExportToExcelBank, saves it to the given path, then hides, closes and detaches the
 * workbook. GenerateFileName joins the transfer directory, an optional branch prefix, the selected
 * date, pay system, card-type suffix, the one-character register symbol and the organization
 * number.
 */
using System;
using System.Collections.Generic;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Gpb.Helpers;
using TelnoVik.KZ.Forms;
using TelnoVik.KZ.OfficeInterop.Common;

namespace TelnoVik.KZ.COM.Bank.Gpb.OpenCard
{
    public class BusinessManager : BankBusinessManagerBase<PersonData, DialogOptions, GlobalOptions, GpbReferences>
    {
        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon) : base(bankCommon, managersCommon)
        {
        }

        /// <summary>
        /// Работа непосредственно с созданием файла начислений
        /// </summary>
        /// <param name="path">Путь к создаваемому файлу</param>
        /// <param name="persons">Коллекция начислений, а которых будут созданы записи</param>
        public override void GenerateFile(string path, IEnumerable<PersonData> persons)
        {
            List<PersonData> personDatas = persons.ToList();
            // The holder count is taken before the totals row is added, so it counts only real
            // persons; three persons give a fourth row reading "ИТОГО ДЕРЖАТЕЛЕЙ:3" in the
            // order-number column.
            int count = personDatas.Count;
            personDatas.Add(new PersonData { OrderNumber = string.Format("ИТОГО ДЕРЖАТЕЛЕЙ:{0}", count) });
            var exportToExcel = new ExportToExcelBank<PersonData>(personDatas, ManagersCommon.OfficeService) { DataFirstColumn = 1, DataFirstRow = 1, DrawBorders = true };

            using (IWorkbook wb = ManagersCommon.OfficeService.CreateWorkbook())
            {
                IWorksheet ws = wb.ActiveWorksheet;
                exportToExcel.WriteData(ws, false);

                try
                {
                    wb.SaveAs(path, OverwriteMode.Always);
                }
                catch (Exception ex)
                {
                    // A failed save is only reported in a message box; the workbook is still
                    // closed below and nothing is rethrown to the caller.
                    MsgBox.ShowError(ex.AllMessages() ?? "", @"Не удалось сохранить файл");
                }

                wb.Visible = false;
                wb.Close();
                wb.Detach();
            }
        }

        public override string GenerateFileName()
        {
            // FilialNumber?.Length is null when the branch is null, and null > 0 is false, so a
            // null or empty branch adds no prefix; branch "12" adds "12_".
            string filNumber = GlobalOptions.FilialNumber?.Length > 0 ? GlobalOptions.FilialNumber + "_" : "";
            // GetSim turns the register number into one character, e.g. 7 gives "7" and 11 gives
            // "B"; it throws for values below 1 or above 35, so an out-of-range register number
            // stops the file name from being built.
            string fileName = TransferDirectory + "\\" + filNumber + string.Format("O{0:yyMMdd}", DialogOptions.SelectedDate.ToKDate())
                              + DialogOptions.SelectedPaySystem + GpbReferences.GetCardTypesSuffix(DialogOptions.SelectedCardType) +
                              string.Format("{0}.{1}.xls", NumberGenerator.GetSim(DialogOptions.ReestrNumber), GlobalOptions.OrganizationNumber);
            return fileName;
        }
    }
}
