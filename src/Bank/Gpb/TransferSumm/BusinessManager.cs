/*
 * Writes a list of payee records to an Excel workbook and builds the output file name from the
 * dialog and global options. GenerateFile copies the records to a list, fills the active sheet
 * through ExportToExcelImpl, tries to save to the given path, then makes the workbook visible and
 * detaches it. ExportToExcelImpl appends one totals row that puts the record count and the summed
 * amount into two text columns, then blanks two cells on that last row.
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

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSumm
{
    public class BusinessManager : BankBusinessManagerBase<PersonData, DialogOptions, GlobalOptions, GpbReferences>
    {
        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon) : this(bankCommon, managersCommon, null, null, null){}

        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, GlobalOptions globalOptions, DialogOptions dialogOptions, GpbReferences vtbReferences)
            : base(bankCommon, managersCommon, globalOptions, dialogOptions, vtbReferences)
        {
        }
        
        public override void GenerateFile(string path, IEnumerable<PersonData> persons)
        {

            // The totals row is appended to this copy, so the caller's sequence is left unchanged.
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


                workbook.Visible = true;
                workbook.Detach();
            }
        }

        private void ExportToExcelImpl(IWorksheet sheet, List<PersonData> personList)
        {
            // Count and sum are taken before the totals row is added. For example, three rows of
            // 100.5 give a count of 3 and sum text 301.50.
            var count = personList.Count;
            var sum = personList.Sum(p => p.Summ);


            // Only the first row's type is checked. Cast then needs every row to be
            // PersonDataWithPenaltyInfo. An empty list takes the plain branch.
            if (personList.FirstOrDefault() is IHavePenaltyInfo)
            {
                var personList2 = personList.Cast<PersonDataWithPenaltyInfo>().ToList();
                // The totals row reuses OrganizationNumber and PasportType as label cells; its
                // other fields keep their defaults.
                personList2.Add(new PersonDataWithPenaltyInfo{OrganizationNumber = string.Format("ИТОГО ЗАЧИСЛЕНИЙ:{0}",count), PasportType  = "ИТОГО СУММА:" + PersonData.DoubleToString(sum)});
                var expBntLight = new ExportToExcelBank<PersonDataWithPenaltyInfo>(personList2, ManagersCommon.OfficeService)
                {
                    DataFirstColumn = 1,
                    DataFirstRow = 1,
                    DrawBorders = true
                };

                expBntLight.WriteData(sheet, false);
                sheet.Cell(expBntLight.DataLastRow, "J").Value = "";
                sheet.Cell(expBntLight.DataLastRow, "L").Value = "";
            }
            else
            {
                personList.Add(new PersonData{ OrganizationNumber = string.Format("ИТОГО ЗАЧИСЛЕНИЙ:{0}", count), PasportType = "ИТОГО СУММА:" + PersonData.DoubleToString(sum)});
                var expBntLight = new ExportToExcelBank<PersonData>(personList, ManagersCommon.OfficeService)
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
        /// The name is the transfer directory, then "V", then the date in yyMMdd form, then the
        /// GetSim result for the file counter, then ".", the organization number and ".xls".
        /// </summary>
        public override string GenerateFileName()
        {
            var date = DialogOptions.SelectedDate.ToKDate();
            return string.Format(@"{0}\V{1:yyMMdd}{2}.{3}.xls",
                                 TransferDirectory,
                                 date,
                                 NumberGenerator.GetSim(DialogOptions.FileNumberVm.Value),
                                 GlobalOptions.OrganizationNumber);
        }
    }
}
