/*
 * Reads card numbers from an Excel workbook for import. ImportData sets up an
 * ImportCardNumberHelper with the dialog's file path, delivery date and passport-match switch. It
 * then hands the helper GetFileData as the callback that turns a workbook into PersonData rows.
 * GetFileData opens the book, reads its active sheet with GpbImportExcelHelper, and closes it even
 * when reading fails.
 */
using System.Collections.Generic;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Bank.Gpb.ImportCard
{
    public class BusinessManager : BankBusinessManagerBase<PersonData, DialogOptions, GlobalOptions, GpbReferences>
    {
        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommons) : base(bankCommon,
            managersCommons)
        {
        }

        /// <summary>
        /// The delivery date is the first day of the chosen month as a date string. With the
        /// passport check on, matching also uses passport series and number, not the name alone.
        /// </summary>
        public override List<PersonData> ImportData()
        {
            // GetFileData is passed as a delegate, so the helper, not this class, decides when the
            // workbook is read and with which path.
            var dataImporter = new ImportCardNumberHelper<PersonData>(ManagersCommon, DialogOptions.FilePath, GetFileData)
            {
                DateForDelivery = DialogOptions.AbsMonth.AbsMonthToDate().ToKDateString(),
                UsePasportSeriesAndNumber = DialogOptions.ChbCheckPasportIsChecked
            };
            return dataImporter.ReceiveData();
        }

        private List<PersonData> GetFileData(string path)
        {
            using (var book = ManagersCommon.OfficeService.OpenWorkbook(path))
            {
                try
                {
                    var importExcelHelper = new GpbImportExcelHelper(book.ActiveWorksheet)
                    {
                        HeadRowNumber = 1,
                        FirstDataRow = 2,
                        LastDataColumn = 20
                    };

                    // A non-blank ExcelFldN option replaces the default card-number column
                    // caption. Trailing spaces are cut first, and a blank value keeps the default.
                    var columnCaptionCardNumber = ManagersCommon.Options.Get("ExcelFldN", BankCommon.NastrTableName).TrimEnd();
                    if (!string.IsNullOrWhiteSpace(columnCaptionCardNumber))
                    {
                        importExcelHelper.ExcelColumnCaptionCardNumber = columnCaptionCardNumber;
                    }

                    return importExcelHelper.GetData();
                }
                finally
                {
                    // Runs even when reading throws, so the workbook is hidden, closed and
                    // detached before the using block disposes it.
                    book.Visible = false;
                    book.Close();
                    book.Detach();
                }
            }
        }
    }
}
