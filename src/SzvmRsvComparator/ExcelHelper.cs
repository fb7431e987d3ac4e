/*
 * Writes the two lists of differences into a new Excel workbook, with one sheet for each list that
 * is not empty. Each sheet gets a header row, one row per item sorted by full name, and an
 * autofilter. PrintDifferences opens the workbook, hides its starting sheets and calls PrintData
 * for each list under a two-step progress. Whatever happened, it then shows and detaches the
 * workbook. PrintData writes the header with PrintHead and the rows with PrintOneRow, then formats
 * the sheet with MakeBeautiful. The printAdditionalData flag passed to the constructor decides
 * whether the three extra columns appear, and also sets LastColumn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.Utilities;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Core.PFR.Seniority;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Forms;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
    internal class ExcelHelper
    {
        private readonly ManagersCommon _managersCommon;
        private readonly List<ReportItem> _isAbsentInRsv;
        private readonly List<ReportItem> _isAbsentInSzvm;
        private readonly bool _printAdditionalData;
        /// <summary>
        /// Last column that MakeBeautiful autofits: 4 without the extra data and 6 with it.
        /// </summary>
        private int LastColumn
        {
            get { return !_printAdditionalData ? 4 : 6; }
        }

        /// <summary>
        /// Copied to the workbook caption at the start of PrintDifferences, so it must be set
        /// before that call.
        /// </summary>
        public string Caption { get; set; }

        public ExcelHelper(ManagersCommon managersCommon, List<ReportItem> isAbsentInRsv, List<ReportItem> isAbsentInSzvm, bool printAdditionalData)
        {
            _managersCommon = managersCommon;
            _isAbsentInRsv = isAbsentInRsv;
            _isAbsentInSzvm = isAbsentInSzvm;
            _printAdditionalData = printAdditionalData;
        }
 

        public void PrintDifferences()
        {
            // A new office service is created from the common options on every call.
            var officeService = OfficeHelper.CreateOfficeService(_managersCommon.Options, null);
            using (IWorkbook workbook = officeService.CreateWorkbook(null))
            {
                workbook.Caption = Caption;
                try
                {
                    // Hides sheets 1 through count−1 of the new workbook before any result sheet
                    // is appended.
                    for (int i = 1; i <= workbook.WorksheetsCount - 1; i++)
                        workbook.GetWorksheet(i).Visible = false;
                    // Two steps, one per list; Increment runs after each list even when that list
                    // is empty, so the bar always reaches its end.
                    using (Progress progress = new Progress(2, "Печать...", ProgressFlags.None, null))
                    {
                        progress.Update("Сотрудники, которых нет в РСВ");
                        // An empty list produces no sheet at all.
                        if (_isAbsentInRsv.Count > 0)
                        {
                            IWorksheet sheet = workbook.AppendWorksheet("Нет в РСВ");
                            PrintData(sheet, _isAbsentInRsv);
                        }
                        progress.Increment();

                        progress.Update("Сотрудники, которых нет в СЗВ-М");
                        if (_isAbsentInSzvm.Count > 0)
                        {
                            IWorksheet sheet = workbook.AppendWorksheet("Нет в СЗВ-М");
                            PrintData(sheet, _isAbsentInSzvm);
                        }
                        progress.Increment();
                    }
                    // Hides sheet 1 only when more than one sheet exists; if nothing was appended
                    // to a single-sheet workbook, that sheet stays visible.
                    if (workbook.WorksheetsCount > 1)
                        workbook.GetWorksheet(1).Visible = false;
                }
                catch (Exception ex)
                {
                    // AllMessages may give null, so an empty string is passed instead; the
                    // exception is not rethrown.
                    MsgBox.ShowError(ExceptionHelpers.AllMessages(ex) ?? "", "Не удалось сформировать Excel с отличиями", MessageBoxButton.OK, MessageBoxResult.None);
                }
                finally
                {
                    // Runs in finally, so the workbook is shown and detached even when printing
                    // stopped part way; the using block then disposes the wrapper.
                    workbook.Visible = true;
                    workbook.Detach();
                }
            }
        }

        private void PrintData(IWorksheet sheet, ICollection<ReportItem> data)
        {
            // Row 1 holds the header; data rows start at 2 because row is pre-incremented before
            // each write.
            int row = 1;
            PrintHead(sheet, row);

            using (Progress progress = new Progress((uint)data.Count, "", ProgressFlags.None, null))
            {
                int printCount = 0;
                // OrderBy is stable, so people with the same name keep their input order.
                foreach (ReportItem reportItem in data.OrderBy(p => p.PersonItem.Fio))
                {
                    PrintOneRow(++row, sheet, reportItem);
                    progress.Update(string.Format("Напечатали {0} из {1}", ++printCount, data.Count));
                    // When Increment returns true, printing stops and the remaining items are
                    // skipped, but MakeBeautiful still formats the sheet.
                    if (progress.Increment())
                        break;
                }
            }

            MakeBeautiful(sheet);
        }

        private void PrintHead(IWorksheet sheet, int row)
        {
            sheet.Cell(row, 1).Value = "ФИО";
            sheet.Cell(row, 2).Value = "СНИЛС";
            sheet.Cell(row, 3).Value = "Месяц";
            // Column 3 is set to text format so the "MM.yyyy" month strings are kept as written.
            sheet.Column(3).NumberFormat = "@";
            // Always bolds row 1, whatever row is passed.
            sheet.Row(1).Font.Bold = true;
            if (_printAdditionalData)
            {
                sheet.Cell(row, 4).Value = "Периоды работы";
                sheet.Cell(row, 5).Value = "Тип сообщения";
                sheet.Cell(row, 6).Value = "Сообщение";
            }
        }

        private void PrintOneRow(int row, IWorksheet sheet, ReportItem reportItem)
        {
            sheet.Cell(row, 1).Value = reportItem.PersonItem.Fio;
            sheet.Cell(row, 2).Value = reportItem.PersonItem.Snils;
            // The absolute month number is turned back into a date and formatted as month.year,
            // e.g. March 2021 becomes "03.2021".
            sheet.Cell(row, 3).Value = string.Format("{0:MM.yyyy}", DateTimeHelpers.AbsMonthToDate(reportItem.AbsMonth));
            if (!_printAdditionalData)
                return;
            // Empty when no personal-account data was loaded for the person; otherwise it holds
            // the work periods, each followed by ';'.
            sheet.Cell(row, 4).Value = reportItem.LsDataLoaded ? reportItem.StagRows.AsString() : "";
            
            // Error rows get "Ошибка!" and a bold red font. Every other row gets "Предупреждение",
            // even when its message is empty.
            if (reportItem.HasError)
            {
                 
                sheet.Cell(row, 5).Value = "Ошибка!";
                sheet.Row(row).Font.Bold = true;
                sheet.Row(row).Font.Color = System.Drawing.Color.Red.ToArgb();
            }
            else
            {
                sheet.Cell(row, 5).Value = "Предупреждение";
                
            }
            sheet.Cell(row, 6).Value = reportItem.Message;
        }
        
        /// <summary>
        /// Joins each row's OccupiedPeriod followed by ';'; a null list gives an empty string.
        /// </summary>
        private static string StagAsString(IList<TrStagValue> stagRows)
        {
            if (stagRows == null)
                return "";
            string res = "";
            foreach (TrStagValue stagValue in stagRows)
                res += stagValue.OccupiedPeriod + ";";

            return res;
        }
 

        /// <summary>
        /// Adds an autofilter on the header row, autofits every used column, caps column 4 at a
        /// width of 45 so long work-period text stays readable, and selects A1.
        /// </summary>
        private void MakeBeautiful(IWorksheet sheet)
        {
            sheet.Row(1).AutoFilter();
            sheet.Columns(1, LastColumn).AutoFitWidth();
            if (sheet.Column(4).ColumnWidth > 45)
                sheet.Column(4).ColumnWidth = 45;
            sheet.Cell(1, 1).Activate();
        }
  
    }
}
