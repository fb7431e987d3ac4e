/*
 * Renders one check per Print call into a workbook built from the template "kv_201.xltx". Each
 * check is written into a fresh copy of template sheet 1. Print runs four steps in order: opening
 * the workbook on first use, collecting width maxima, printing the sections, and placing the
 * result. The sections run in a fixed order because each inserts or deletes rows that later named
 * ranges depend on. Accrual and deduction values are staged in a buffer and written as one block,
 * and merge and font formatting is applied after that write. EndPrint sizes the columns, saves or
 * shows the workbook and releases it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.OfficeInterop;
using NLog;
using TelnoVik.KZ.COM.Checks.CheckData;
using TelnoVik.KZ.COM.Checks.Enums;
using TelnoVik.KZ.COM.Checks.Interfaces;

namespace TelnoVik.KZ.COM.Checks.Helpers
{
    /// <summary>
    /// Holds the workbook across calls: Wb stays open from the first Print until EndPrint, so
    /// several checks can share one workbook or one result sheet.
    /// </summary>
    internal class ExcelPrintHelper_201 : IPrintHelper
    {
        #region Свойства и поля

        private CheckVm Vm { get; }
        private IWorkbook Wb { get; set; }

        #region Свойства не публичные

        /// <summary>
        /// Staging buffer for the accrual/deduction block; row index is IdxRow and column index is
        /// the absolute sheet column minus one, so column A is index 0.
        /// </summary>
        private object[,] _rangeNUValue;
        /// <summary>
        /// Row the next section value is written to; assign it through CurrentExcelRow so
        /// LastExcelRow keeps track of the furthest row reached.
        /// </summary>
        private int _currentExcelRow = 1;

        private IWorksheet WshResult { get; set; }
        private IWorksheet Wsh { get; set; }
        private WshFormattingOptions WshFormattingOptions { get; set; }
        /// <summary>
        /// Looked up by name on every access, so it reflects rows inserted or deleted by earlier
        /// steps.
        /// </summary>
        private IRange RangeNU => Wsh.Range("НачисленияУдержания");

        /// <summary>
        /// Offset of the current row from the first row of "Начисления_Вид"; used as the row index
        /// into _rangeNUValue. Example: range starts at row 10 and CurrentExcelRow is 13, so IdxRow
        /// is 3.
        /// </summary>
        private int IdxRow => CurrentExcelRow - Wsh.Range("Начисления_Вид").FirstRow;
        /// <summary>
        /// True once the current row reaches the last row of "Начисления_Вид". Example: FirstRow
        /// 10, RowsCount 5; row 13 gives IdxRow 3 and 3 &gt;= 4 is false; row 14 gives 4 &gt;= 4,
        /// so a row is inserted before writing. RowsCount is re-read on each access, so any growth
        /// of the range is seen.
        /// </summary>
        private bool NeedAddRow => IdxRow >= Wsh.Range("Начисления_Вид").RowsCount - 1;

        private TemplateSetup Template { get; set; }

        /// <summary>
        /// The setter only ever raises LastExcelRow, so after the accrual and deduction passes it
        /// holds the larger end row of the two.
        /// </summary>
        private int CurrentExcelRow
        {
            get { return _currentExcelRow; }
            set
            {
                _currentExcelRow = value;
                if (value > LastExcelRow)
                    LastExcelRow = value;
            }
        }

        /// <summary>
        /// Set together with CurrentExcelRow in InitSomeParams; PrintNachAnUd uses it as the
        /// exclusive end of the block to write.
        /// </summary>
        private int LastExcelRow { get; set; } = 1;

        // ширина таблицы начислений определяется по максимальной длинне названия НУ
        private int MaxNameLengthN { get; set; }

        /// <summary>
        /// Longest deduction name seen so far; like the accrual maximum it only grows and is not
        /// reset by EndPrint, so widths cover every check printed through this instance.
        /// </summary>
        private int MaxNameLengthU { get; set; }
        /// <summary>
        /// Longest of the two caption cells at the bottom of "НачисленияУдержания", read from the
        /// template in InitSomeParams.
        /// </summary>
        private int MaxCaptionLengthDolgOst { get; set; }

        // вычисляет высоту строки для readable
        private int GetHeightOfRow(string value, int heightOneRow, int maxCountSimInRow)
        {
            // Multiplies the one-row height by the unsigned count the script returns. The script
            // receives the text, the per-row character limit and a single space as delimiter.
            return (int)(heightOneRow * Vm.ScriptHelper.Evaluate<uint>("var RW=CreateObject(\"ParamFuncRW\");RW.IInitialW(str,maxCountSimInRow,999,strDelim);return RW.Count();",
                "str", value, "maxCountSimInRow", maxCountSimInRow, "strDelim", " "));
        }

        /// <summary>
        /// Last row of WshResult after which a page break was inserted; InsertPageBreaks updates it
        /// by reference.
        /// </summary>
        private int PreviousBreakRow;
        /// <summary>
        /// Last row of WshResult filled by earlier checks; set to 0 when a workbook is opened, so
        /// the first check is copied to row 1.
        /// </summary>
        private int PreviousCheckLastRow { get; set; }
        private int FirstRowCurrentCheck => PreviousCheckLastRow + 1;

        #endregion

        #endregion

        #region Конструктор и инициализация

        public ExcelPrintHelper_201(CheckVm checkVm)
        {
            Vm = checkVm;
        }

        #endregion

        #region Основная логика скрипта

        /// <summary>
        /// Построечная таблица печати чека
        /// </summary>
        public void Print()
        {
            // Order matters: InitSomeParams needs Wsh and Template from InitOffice, and
            // AfterCheckPrint moves or renames the sheet PrintImpl filled.
            InitOffice();
            InitSomeParams();
            PrintImpl();
            AfterCheckPrint();
        }

        private void InitOffice()
        {
            // Only the first Print after construction or after EndPrint opens a workbook; later
            // calls reuse it and only make a new temporary sheet.
            if (Wb == null)
            {
                IOfficeService officeService = Core.Helpers.OfficeHelper.CreateOfficeService(Vm.ManagersCommon.Options, null);
                if (Vm.CheckOptions.UseEpp)
                {
                    officeService.PreferredOffice = OfficeKind.Epp;
                }

                Wb = officeService.OpenWorkbook(TemplateSetup.GetTemplatePath("kv_201.xltx", Vm.ManagersCommon.Options));
                Wb.Caption = "Расчетный листок";
                // Template settings (column numbers, first row, font factor) come from the
                // untouched sheet 1 of the opened workbook.
                Template = new TemplateSetup(Wb.GetWorksheet(1), Vm.CheckOptions.CheckType);
                if (Vm.CheckOptions.ExcelPrintMode == ExcelPrintMode.AllChecksOneWsh)
                {
                    // In the one-sheet mode a copy of the template becomes the result sheet
                    // "Квитки" at the end of the workbook.
                    WshResult = Wb.GetWorksheet(1).CopyTo("Квитки", Wb.WorksheetsCount + 1);
                    // The "Квиток" rows are removed so the result sheet starts without template
                    // check content; each printed check is appended later.
                    WshResult.DeleteRows(WshResult.Range("Квиток").FirstRow, WshResult.Range("Квиток").RowsCount);
                }

                PreviousCheckLastRow = 0;
            }

            // Every check is filled on its own copy named "WshTemp", so sheet 1 stays a clean
            // template until EndPrint deletes it.
            Wsh = Wb.GetWorksheet(1).CopyTo("WshTemp", Wb.WorksheetsCount + 1);
            WshFormattingOptions = new WshFormattingOptions();
        }

        private void AfterCheckPrint()
        {
            // Sheet name is the personnel number, the first space-separated word of Fio, and the
            // check month as a month string, joined with underscores.
            var wshName = string.Format("{0}_{1}_{2}", Vm.CheckContext.Head.Tn, Vm.CheckContext.Head.Fio.Split(' ')[0], DateTimeHelpers.AbsMonthToDate(Vm.CheckContext.CheckMonth).ToKMonthString());

            switch (Vm.CheckOptions.ExcelPrintMode)
            {
            case ExcelPrintMode.AllChecksOneWsh:
            {
                IRange range = Wsh.Range("Квиток");
                // The copy target is column A of the first row after the previous check, so checks
                // are stacked one below another.
                IRange destRange = WshResult.Range(string.Format("A{0}", FirstRowCurrentCheck));
                range.CopyTo(destRange);

                // Example: previous checks end at row 40 and this check's "Квиток" range has 35
                // rows, so the new last row is 75.
                int newLastRow = PreviousCheckLastRow + Wsh.Range("Квиток").RowsCount;
                InsertPageBreaks(WshResult, newLastRow, PreviousCheckLastRow, ref PreviousBreakRow);
                PreviousCheckLastRow = newLastRow;
                // The temporary sheet is found by its name "WshTemp" and removed once its content
                // has been copied to WshResult.
                Wb.DeleteWorksheet(Wb.GetWorksheet("WshTemp").Number);
            }

                break;
            case ExcelPrintMode.OneCheckOneWsh:
            {
                Wsh.Name = wshName;
            }

                break;
            case ExcelPrintMode.OneCheckOneWb:
            {
                Wsh.Name = wshName;
                // Finishing the workbook here clears Wb, so the next Print opens a new workbook
                // for the next check.
                EndPrint();
            }

                break;
            }
        }

        public void EndPrint()
        {
            // Nothing to finish when no workbook is open, for example after OneCheckOneWb mode
            // already ended it.
            if (Wb == null)
                return;

            // Columns are sized before sheet 1 is deleted; SetColumnWidthImpl skips a sheet by the
            // name "Лист1".
            SetColumnWidthImpl();
            // Sheet 1 is the template; once it is removed, the first remaining sheet is activated
            // and its A1 cell selected.
            Wb?.DeleteWorksheet(1);
            Wb.GetWorksheet(1).Activate();
            Wb.GetWorksheet(1).Cell(1, 1).Activate();

            bool isSaved = false;
            // Saving happens only when CheckSaveOptions is positive; SaveCheck reports through
            // isSaved whether the file was stored.
            if (Vm.CheckOptions.CheckSaveOptions > 0)
                Vm.SaveCheck(Wb, out isSaved);

            // An unsaved workbook is made visible so its content is not lost.
            if (!isSaved)
                Wb.Visible = true;

            Wb.Detach();
            Wb.Dispose();

            // Clearing the references makes the next Print take the workbook-opening path in
            // InitOffice.
            Wsh = null;
            WshResult = null;
            Wb = null;

            // Collecting and waiting twice lets objects released by finalizers in the first pass
            // be collected in the second, so COM wrappers held by the workbook are freed.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void SetColumnWidthImpl()
        {
            // The maxima are collected only when this option is on, so nothing is resized
            // otherwise.
            if (Vm.CheckOptions.AutoFitColumnWidth)
            {
                for (int i = 1; i <= Wb.WorksheetsCount; i++)
                {
                    IWorksheet wsh = Wb.GetWorksheet(i);
                    // Sheets named "Лист1" are skipped.
                    if (wsh.Name == "Лист1")
                        continue;
                    // устнавливаем размер колонки таким образом, чтобы вместились все НУ
                    // так как колонка не должна быть менее ширины колонки заголовка Должн_Остаток/Долг
                    // и колонки заголовка Табель
                    // смотрим какой длины самое длинное НУ и в зависимости от этого устанавливаем ширину колонки

                    //Название НУ
                    if (MaxNameLengthN > 0)
                    {
                        // Width is derived from the longest accrual name collected across the
                        // checks; see SetColumnWidth for the formula.
                        SetColumnWidth(wsh, Template.NuNameColumnN, MaxNameLengthN);
                    }

                    if (MaxNameLengthU > 0)
                    {
                        SetColumnWidth(wsh, Template.NuNameColumnU, MaxNameLengthU);
                    }

                    //Название мета строк
                    double maxNameLenght = MaxCaptionLengthDolgOst / Template.FontSizeKoef;
                    // Columns from NuNameColumnU up to, but not including, SummColumnU must hold
                    // the longest bottom caption. Example: 30 characters with FontSizeKoef 2 need
                    // 15; if those columns total 12, NuNameColumnU grows by 3.
                    double widthColumnDolgOst = 0;
                    for (int column = Template.NuNameColumnU; column < Template.SummColumnU; column++)
                    {
                        widthColumnDolgOst += wsh.Column(column).ColumnWidth;
                    }

                    double difference = maxNameLenght - widthColumnDolgOst;
                    // The 0.001 threshold ignores differences caused only by floating-point
                    // rounding.
                    if (difference > 0.001)
                    {
                        wsh.Column(Template.NuNameColumnU).ColumnWidth += difference;
                    }

                    // An empty TabelInfos counts as zero width, so the column keeps its width.
                    double maxTabelWidth = Vm.CheckContext.TabelInfos.Select(info => info.TabelAsString.Length).DefaultIfEmpty(0).Max() / Template.FontSizeKoef;
                    // Here the span runs from TabelColumn through NuNameColumnU inclusive and must
                    // hold the longest timesheet string; it is measured after the caption widening
                    // above.
                    widthColumnDolgOst = 0;
                    for (int column = Template.TabelColumn; column <= Template.NuNameColumnU; column++)
                    {
                        widthColumnDolgOst += wsh.Column(column).ColumnWidth;
                    }

                    difference = maxTabelWidth - widthColumnDolgOst;
                    if (difference > 0.001)
                    {
                        wsh.Column(Template.NuNameColumnU).ColumnWidth += difference;
                    }
                }
            }
        }

        private void InsertPageBreaks(IWorksheet wsh, int currentRow, int previousCheckLastRow, ref int previousBreakRow)
        {
            if (!Vm.CheckOptions.NeedPageBreak) //Если галочка не стоит - выходим, разрывы страниц нам не нужны
                return;
            // Breaks are considered only after the second and later checks, since there must be an
            // earlier check to break after.
            if (previousCheckLastRow > 1)
            {
                //считаем высоту чека и если она больше, чем высота рабочей области листа - вставляем разрыв страницы после предыдущего чека
                double summAllCheckHeight = 0;
                // Sums heights from the row after the last break to the end of the current check.
                // Example: no break yet, two 40-row checks of 15 points give 1200, which exceeds a
                // page height of about 745.
                for (int curRow = previousBreakRow + 1; curRow <= currentRow; curRow++)
                {
                    summAllCheckHeight += wsh.Row(curRow).RowHeight;
                }

                double wshHeight = CalcWshHeight(wsh);

                if (summAllCheckHeight > wshHeight)
                {
                    // The break goes before the current check's first row, and that check's start
                    // becomes the new reference for later sums.
                    wsh.AddHorizontalPageBreak(previousCheckLastRow + 1);
                    previousBreakRow = previousCheckLastRow;
                }
            }
        }

        private double CalcWshHeight(IWorksheet wsh)
        {
            // Takes 29.7 for portrait or 21.0 for landscape (the A4 page sides), subtracts top and
            // bottom margins and multiplies by 28.985. Example: portrait with margins 2 and 2
            // gives (29.7 − 4) × 28.985 ≈ 744.9.
            double textAreaHeigth = ((wsh.PageSetup.Orientation == PageOrientation.Portrait ? 29.7 : 21.0) - (wsh.PageSetup.BottomMargin + wsh.PageSetup.TopMargin)) * 28.985;
            return textAreaHeigth;
        }

        #endregion

        #region Методы инициализации

        private void InitSomeParams()
        {
            // Maxima only ever increase, so with several checks in one workbook they hold the
            // largest values of all of them.
            if (Vm.CheckOptions.AutoFitColumnWidth) //нет смысла писать логику ширины колонки, если ее нельзя менять
            {
                // ширина таблицы начислений определяется по максимальной длинне названия НУ
                if (Vm.CheckContext.RowsForPrint.Count(p => p.IsNach) > 0)
                {
                    // Uses the same GetNuName call as PrintRowN, so the measured length matches
                    // the printed text.
                    int maxLengthN = Vm.CheckContext.RowsForPrint.Where(p => p.IsNach).Max(p => p.GetNuName(Vm.CheckOptions.PrintNuExtCode).Length);
                    if (maxLengthN > MaxNameLengthN)
                        MaxNameLengthN = maxLengthN;
                }

                if (Vm.CheckContext.RowsForPrint.Count(p => !p.IsNach) > 0)
                {
                    int maxLengthU = Vm.CheckContext.RowsForPrint.Where(p => !p.IsNach).Max(p => p.GetNuName(Vm.CheckOptions.PrintNuExtCode).Length);
                    if (maxLengthU > MaxNameLengthU)
                        MaxNameLengthU = maxLengthU;
                }

                //ширина столбца "НУ" определяется по максимальной длинне названия мета строк
                int lastRow = RangeNU.FirstRow + RangeNU.RowsCount - 2;
                // The second-to-last and last rows of "НачисленияУдержания" hold the two bottom
                // captions; PrintOstAndDolg writes its values into these same rows.
                int lengthDolgOst = Wsh.Cell(lastRow, Template.NuNameColumnU).StringValue.Length;
                int lengthItogoOst = Wsh.Cell(lastRow + 1, Template.NuNameColumnU).StringValue.Length;

                int maxCaptionLengthDolgOst = Math.Max(lengthDolgOst, lengthItogoOst);
                if (maxCaptionLengthDolgOst > MaxCaptionLengthDolgOst)
                    MaxCaptionLengthDolgOst = maxCaptionLengthDolgOst;
            }

            // LastExcelRow is assigned first, so the reset works even when an earlier check left
            // it higher than Template.FirstRow.
            CurrentExcelRow = LastExcelRow = Template.FirstRow;
        }

        private void PrintImpl()
        {
            // Each section may insert or delete rows, so later sections read their named ranges
            // only after earlier ones finish.
            PrintCheckHead();
            PrintNachAnUd();
            PrintOstAndDolg();
            PrintTabel();
            PrintSummInfo(Vm.CheckContext.NaturIncome, "Натурдоход");

            PrintSummInfo(Vm.CheckContext.FssPays, "ВыплатыФСС");
            PrintNalogInfo(Vm.CheckContext.NdlfInfos, "НДФЛ");
            PrintNalogInfo(Vm.CheckContext.NalogInfos, "СтраховыеВзносы");
        }

        private void PrintSummInfo(List<SummInfo> rows, string rangeName)
        {
            // A template without this named range simply has no such section.
            if (!Wsh.IsNameExist(rangeName))
                return;

            var rangeFss = Wsh.Range(rangeName);
            // With no data, or with the FSS section while FSS printing is off, the whole section
            // is removed so no empty block is left.
            if (rows == null || rows.Count < 1 || !Vm.CheckOptions.PrintFssPays && rangeName == "ВыплатыФСС")
            {
                Wsh.DeleteRows(rangeFss.FirstRow, rangeFss.RowsCount);
                return;
            }

            var rangeOwner = Wsh.Range(rangeName + "_Название");
            var rangePeriod = Wsh.Range(rangeName + "_Период");
            var rangeSumm = Wsh.Range(rangeName + "_Сумма");

            CurrentExcelRow = rangeOwner.FirstRow;
            // Columns are sized up to the sum column and indexed by absolute column minus one, so
            // the sum column is the last entry.
            object[,] array = new object[rows.Count, rangeSumm.FirstColumn];
            foreach (var fssPay in rows)
            {
                // While the template section has fewer rows than items, one row is inserted below
                // the current row each pass. Example: 1 template row and 3 items insert on passes
                // 1 and 2, then stop once the range is re-read with 3 rows.
                if (rangeOwner.RowsCount < rows.Count)
                {
                    // After inserting at CurrentExcelRow + 1, row CurrentExcelRow + 2 is the row
                    // that was pushed down, so its format is copied onto the new row.
                    AddRow(CurrentExcelRow + 1, CurrentExcelRow + 2);
                    rangeOwner = Wsh.Range(rangeName + "_Название");
                    rangePeriod = Wsh.Range(rangeName + "_Период");
                    rangeSumm = Wsh.Range(rangeName + "_Сумма");
                }

                int idx = CurrentExcelRow - rangeOwner.FirstRow;
                array[idx, rangeOwner.FirstColumn - 1] = fssPay.Name;
                array[idx, rangePeriod.FirstColumn - 1] = fssPay.Period;
                array[idx, rangeSumm.FirstColumn - 1] = fssPay.Summ;

                CurrentExcelRow++;
            }

            // All item rows are written in one block.
            Wsh.Range(rangeOwner.FirstRow, rangeOwner.FirstColumn, rangeOwner.FirstRow + rows.Count - 1, rangeSumm.FirstColumn).Value = array;
            // Template rows left unused are deleted, starting at the row after the last item.
            var mark = rangeOwner.RowsCount - rows.Count;
            if (mark > 0)
            {
                Wsh.DeleteRows(CurrentExcelRow, mark);
            }

            // The section total goes into the sum column of the row following the items.
            Wsh.Cell(CurrentExcelRow, rangeSumm.FirstColumn).Value = rows.Sum(row => row.Summ);
        }

        private void PrintNachAnUd()
        {
            // Six buffer rows per entry of RowsForPrint leave room for the heading, total, blank
            // and pay-date rows written besides the entries.
            _rangeNUValue = new object[Vm.CheckContext.RowsForPrint.Count * 6, RangeNU.FirstColumn + RangeNU.ColumnsCount];
            PrintNach();
            PrintUd();
            // Both passes end wherever their lists end; rewinding to the first row of
            // "Начисления_Вид" makes the block cover both columns up to LastExcelRow.
            CurrentExcelRow = Wsh.Range("Начисления_Вид").FirstRow;
            if (LastExcelRow > CurrentExcelRow)
            {
                // Example: block starts at row 12 and LastExcelRow is 20, so 8 buffer rows go to
                // sheet rows 12 through 19.
                var realArrayValue = GetRealRangeValue(LastExcelRow - CurrentExcelRow);
                Wsh.Range(CurrentExcelRow, RangeNU.FirstColumn, LastExcelRow - 1, RangeNU.FirstColumn + RangeNU.ColumnsCount).Value = realArrayValue;
            }

            // Formatting recorded during the passes is applied only after the values are in place.
            MakeBeautiful();

            // Template rows of "Начисления_Вид" past the last written row are removed. Example:
            // range rows 10..15 (RowsCount 6) and LastExcelRow 14 leave 2 rows to delete.
            int rowsNeedFillStyle = (Wsh.Range("Начисления_Вид").FirstRow + Wsh.Range("Начисления_Вид").RowsCount) - LastExcelRow;
            if (rowsNeedFillStyle > 0)
            {
                Wsh.DeleteRows(LastExcelRow, rowsNeedFillStyle); //удаляем пустые строки
            }
        }

        private object[,] GetRealRangeValue(int rowCount)
        {
            // Copies only the first rowCount rows and ColumnsCount columns of the oversized
            // buffer, so the written array fits the target rows exactly.
            object[,] realRangeNu = new object[rowCount, RangeNU.FirstColumn + RangeNU.ColumnsCount];

            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < RangeNU.ColumnsCount; j++)
                {
                    realRangeNu[i, j] = _rangeNUValue[i, j];
                }
            }

            return realRangeNu;
        }

        private void MakeBeautiful()
        {
            // These collections are filled by PrintPartHead, PrintGroupItog, PrintPartItog and
            // PrintVipl.
            foreach (IRange cellRange in WshFormattingOptions.CellsMergedRanges)
            {
                cellRange.CellsMerged = true;
            }

            foreach (IRange cellRange in WshFormattingOptions.FontBoldRanges)
            {
                cellRange.Font.Bold = true;
            }

            foreach (IRange cellRange in WshFormattingOptions.FontItalicRanges)
            {
                cellRange.Font.Italic = true;
            }

            foreach (IRange cellRange in WshFormattingOptions.FontUnderlineRanges)
            {
                cellRange.Font.Underline = UnderlineStyle.xlUnderlineStyleSingle;
            }
        }

        private void TrySetPageOrientation()
        {
            var cts = new CancellationTokenSource();

            // Sets the orientation under a five-second limit; an exception is logged and cancels
            // the token, so the call also reports failure and logs the second message.
            if (!RunWithTimeOut(() =>
            {
                try
                {
                    Wsh.PageSetup.Orientation = Vm.Orientation;
                }
                catch (Exception ex)
                {
                    LogManager.GetCurrentClassLogger().Error(ex);
                    cts.Cancel();
                }
            }, (int)TimeSpan.FromSeconds(5).TotalMilliseconds, cts))
            {
                LogManager.GetCurrentClassLogger().Error("Не удалось установить ориентацию листа");
            }
        }

        private static bool RunWithTimeOut(Action action, int millisecondsTimeout, CancellationTokenSource cts)
        {
            // One task sleeps for the timeout and then cancels; the other runs the action with the
            // same token.
            var tasks = new List<Task>
            {
                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(millisecondsTimeout);
                    cts.Cancel();
                }),
                Task.Factory.StartNew(action, cts.Token),
            };
            // Returns as soon as either task completes: the action finishing, or the timeout
            // elapsing.
            Task.WaitAny(tasks.ToArray());
            // True only when neither the timeout nor the action itself requested cancellation.
            // Example: the action finishes in 1 s, so the sleeper has not cancelled yet and the
            // result is true.
            return !cts.IsCancellationRequested;
        }

        private void PrintCheckHead()
        {
            if (Wsh.IsNameExist("Шапка_Организация"))
                Wsh.Range("Шапка_Организация").Value = Vm.CheckContext.Head.OrganizaionName;

            if (Wsh.IsNameExist("Шапка_Месяц"))
                Wsh.Range("Шапка_Месяц").Value = string.Format("Расчетный листок за {0}", Vm.CheckContext.Head.Month);

            if (Wsh.IsNameExist("Шапка_ФИО"))
                Wsh.Range("Шапка_ФИО").Value = string.Format("{0} (ТН:{1})", Vm.CheckContext.Head.Fio, Vm.CheckContext.Head.Tn);

            if (Wsh.IsNameExist("Шапка_Подразделение"))
                Wsh.Range("Шапка_Подразделение").Value = Vm.CheckContext.Head.DepartmentName;

            if (Wsh.IsNameExist("Шапка_Должность"))
                Wsh.Range("Шапка_Должность").Value = Vm.CheckContext.Head.MainDolgnName;

            // Extra header rows are printed only when this script call returns nonzero.
            if (Vm.ScriptHelper.Call<int>("ScriptCheckName", "CheckHeadAdditionalRows") != 0)
            {
                var headAdditionalRows = Vm.ScriptHelper.Call<usefulLib.IMapString>("CheckHeadAdditionalRows");
                headAdditionalRows.InitIterator();
                // Each extra row is inserted just above "НачисленияУдержания", pushing that range
                // and all later sections down.
                CurrentExcelRow = RangeNU.FirstRow - 1;
                while (!headAdditionalRows.IsEnd())
                {
                    AddRow(CurrentExcelRow + 1, CurrentExcelRow + 2);
                    Wsh.Cell(CurrentExcelRow + 1, Template.NuNameColumnN).Value = headAdditionalRows.GetCurValue();
                    CurrentExcelRow++;
                    headAdditionalRows.Next();
                }
            }
        }

        private void PrintNach()
        {
            // The accrual total goes two rows below the start of "НачисленияУдержания", and
            // entries start on the next row.
            CurrentExcelRow = RangeNU.FirstRow + 2;
            Wsh.Cell(CurrentExcelRow, Template.SummColumnN).Value = Vm.CheckContext.RowsN.Sum(row => row.Summ);
            CurrentExcelRow++;
            foreach (var row in Vm.CheckContext.CheckParts)
            {
                PrintCheckPart(row.Value);
            }
        }

        private void PrintUd()
        {
            // Deductions start on the same rows as accruals, in their own columns, so the two
            // lists are laid out side by side.
            CurrentExcelRow = RangeNU.FirstRow + 2;
            Wsh.Cell(CurrentExcelRow, Template.SummColumnU).Value = Vm.CheckContext.RowsU.Sum(row => row.Summ);
            CurrentExcelRow++;
            foreach (var row in Vm.CheckContext.RowsU)
            {
                PrintRowU(row);
            }

            // Payments follow the deductions in the same columns.
            PrintVipl();
        }

        private void PrintOstAndDolg()
        {
            // Second-to-last row of "НачисленияУдержания": the balance row comes first, then the
            // debt row.
            CurrentExcelRow = RangeNU.FirstRow + RangeNU.RowsCount - 2;

            // When the option is on and all four amounts are below double.Epsilon, both rows are
            // removed and the row above receives a thin bottom border across the template columns.
            if (Vm.CheckOptions.NoPrintNullDolg && Vm.CheckContext.OstIn < double.Epsilon && Vm.CheckContext.OstOut < double.Epsilon && Vm.CheckContext.DolgIn < double.Epsilon && Vm.CheckContext.DolgOut < double.Epsilon)
            {
                Wsh.DeleteRows(CurrentExcelRow, 2);
                Wsh.Range(CurrentExcelRow - 1, Template.FirstColumn, CurrentExcelRow - 1, Template.LastColumn).Borders.Bottom = BorderLine.Thin;
                return;
            }
            // Zero or negative amounts are left blank; only positive values are written.
            if (Vm.CheckContext.OstIn > double.Epsilon)
                Wsh.Cell(CurrentExcelRow, Template.SummColumnN).Value = Vm.CheckContext.OstIn;
            if (Vm.CheckContext.OstOut > double.Epsilon)
                Wsh.Cell(CurrentExcelRow, Template.SummColumnU).Value = Vm.CheckContext.OstOut;
            CurrentExcelRow++;
            if (Vm.CheckContext.DolgIn > double.Epsilon)
                Wsh.Cell(CurrentExcelRow, Template.SummColumnN).Value = Vm.CheckContext.DolgIn;
            if (Vm.CheckContext.DolgOut > double.Epsilon)
                Wsh.Cell(CurrentExcelRow, Template.SummColumnU).Value = Vm.CheckContext.DolgOut;
            CurrentExcelRow++;
        }

        private void PrintTabel()
        {
            string rangeName = "Табель";
            if (!Wsh.IsNameExist(rangeName))
                return;
            var rangeTabel = Wsh.Range(rangeName);
            // With timesheet printing off, the whole section is removed.
            if (!Vm.CheckOptions.PrintTabel)
            {
                Wsh.DeleteRows(rangeTabel.FirstRow, rangeTabel.RowsCount);
                return;
            }

            var rangeCaption = Wsh.Range("Табель_должн");
            var rangeValue = Wsh.Range("Табель_значение");
            var rangeDaysWorked = Wsh.Range("Табель_отработано");
            CurrentExcelRow = rangeTabel.FirstRow;
            // Sized for every timesheet entry, up to the "отработано" column, indexed by absolute
            // column minus one.
            object[,] array = new object[Vm.CheckContext.TabelInfos.Count, rangeDaysWorked.FirstColumn];
            foreach (var info in Vm.CheckContext.TabelInfos)
            {
                // Grows the section the same way as PrintSummInfo until the refreshed caption
                // range has one row per entry.
                if (rangeCaption.RowsCount < Vm.CheckContext.TabelInfos.Count)
                {
                    AddRow(CurrentExcelRow + 1, CurrentExcelRow + 2);
                    rangeCaption = Wsh.Range("Табель_должн");
                    rangeValue = Wsh.Range("Табель_значение");
                    rangeDaysWorked = Wsh.Range("Табель_отработано");
                }

                int idx = CurrentExcelRow - rangeCaption.FirstRow;
                array[idx, rangeCaption.FirstColumn - 1] = info.Caption;
                array[idx, rangeValue.FirstColumn - 1] = info.TabelAsString;
                array[idx, rangeDaysWorked.FirstColumn - 1] = info.DaysWorked;

                CurrentExcelRow++;
            }

            Wsh.Range(rangeCaption.FirstRow, rangeCaption.FirstColumn, rangeCaption.FirstRow + Vm.CheckContext.TabelInfos.Count - 1, rangeDaysWorked.FirstColumn).Value = array;
            var mark = rangeCaption.RowsCount - Vm.CheckContext.TabelInfos.Count;
            // If the template had exactly as many rows as entries, or fewer, nothing remains to
            // delete.
            if (mark <= 0)
                return;
            Wsh.DeleteRows(CurrentExcelRow, mark);
        }

        private void PrintNalogInfo(List<NalogInfo> nalogInfo, string rangeName)
        {
            if (!Wsh.IsNameExist(rangeName))
                return;
            var rangeNalog = Wsh.Range(rangeName);
            // A yearly total under 0.001 counts as empty. Example: amounts 0.0004 and 0.0005 sum
            // to 0.0009, so the section is deleted.
            if (nalogInfo == null || nalogInfo.Sum(p => p.SummYear) < 0.001)
            {
                Wsh.DeleteRows(rangeNalog.FirstRow, rangeNalog.RowsCount);
                return;
            }

            var rangeCaption = Wsh.Range(rangeName + "_Вид");
            var rangeSummMonth = Wsh.Range(rangeName + "_СуммаЗаМесяц");
            var rangeSummYear = Wsh.Range(rangeName + "_СуммаЗаГод");
            CurrentExcelRow = rangeCaption.FirstRow;
            // Only entries with a positive yearly amount above 0.001 get a row.
            var infos = nalogInfo.Where(p => p.SummYear > 0.001).ToList();
            object[,] array = new object[infos.Count, rangeSummYear.FirstColumn];
            foreach (var info in infos)
            {
                if (rangeCaption.RowsCount < infos.Count)
                {
                    AddRow(CurrentExcelRow + 1, CurrentExcelRow + 2);
                    rangeCaption = Wsh.Range(rangeName + "_Вид");
                    rangeSummMonth = Wsh.Range(rangeName + "_СуммаЗаМесяц");
                    rangeSummYear = Wsh.Range(rangeName + "_СуммаЗаГод");
                }

                int idx = CurrentExcelRow - rangeCaption.FirstRow;
                array[idx, rangeCaption.FirstColumn - 1] = info.Name;
                array[idx, rangeSummMonth.FirstColumn - 1] = info.SummMonth;
                array[idx, rangeSummYear.FirstColumn - 1] = info.SummYear;
                CurrentExcelRow++;
            }

            Wsh.Range(rangeCaption.FirstRow, rangeCaption.FirstColumn, rangeCaption.FirstRow + infos.Count - 1, rangeSummYear.FirstColumn).Value = array;
            var mark = rangeCaption.RowsCount - infos.Count;
            if (mark <= 0)
                return;
            Wsh.DeleteRows(CurrentExcelRow, mark);
            // The bottom border is redrawn only when surplus rows were deleted.
            rangeNalog.Borders.Bottom = BorderLine.Thin;
        }

        private void PrintCheckPart(CheckPart checkPart)
        {
            // Part headings and part totals appear only when the check has more than one part.
            if (Vm.CheckContext.CountParts > 1)
                PrintPartHead(checkPart.Name);
            PrintGroup(checkPart);
            if (Vm.CheckContext.CountParts > 1 && Vm.CheckOptions.PrintPartItog)
                PrintPartItog(checkPart.Itogo);
        }

        private void PrintGroup(CheckPart checkPart)
        {
            // Nested parts are printed depth first, each followed by its own total; only leaf
            // parts list rows.
            if (checkPart.InnerParts != null)
            {
                foreach (var innerPart in checkPart.InnerParts)
                {
                    PrintGroup(innerPart);
                    PrintGroupItog(innerPart.Itogo, innerPart.Name);
                }
            }
            else
            {
                foreach (var row in checkPart.Rows)
                {
                    PrintRowN(row);
                }
            }
        }

        private void PrintPartHead(string checkPartName)
        {
            // When the block's spare row is reached, a row is inserted at the current position
            // with the previous row's format.
            if (NeedAddRow)
                AddRow(CurrentExcelRow, CurrentExcelRow - 1);
            // The heading spans from the name column to one column past the accrual sum column,
            // and is merged and italicised later by MakeBeautiful.
            WshFormattingOptions.CellsMergedRanges.Add(Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN + 1));
            WshFormattingOptions.FontItalicRanges.Add(Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN + 1));
            _rangeNUValue[IdxRow, Template.NuNameColumnN - 1] = checkPartName;
            CurrentExcelRow++;
        }

        private void PrintGroupItog(double sum, string itogoLegend)
        {
            if (NeedAddRow)
                AddRow(CurrentExcelRow, CurrentExcelRow - 1);
            _rangeNUValue[IdxRow, Template.NuNameColumnN - 1] = itogoLegend;
            _rangeNUValue[IdxRow, Template.SummColumnN - 1] = sum;
            // The merge stops before the sum column so the total stays in its own cell; the label
            // and sum are bold and underlined.
            WshFormattingOptions.CellsMergedRanges.Add(Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN - 1));
            WshFormattingOptions.FontBoldRanges.Add(Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN));
            WshFormattingOptions.FontUnderlineRanges.Add(Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN));
            CurrentExcelRow++;
        }

        private void PrintPartItog(double sum)
        {
            if (NeedAddRow)
                AddRow(CurrentExcelRow, CurrentExcelRow - 1);
            _rangeNUValue[IdxRow, Template.NuNameColumnN - 1] = "Итого по должности:";
            _rangeNUValue[IdxRow, Template.SummColumnN - 1] = sum;
            WshFormattingOptions.CellsMergedRanges.Add(Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN - 1));
            WshFormattingOptions.FontItalicRanges.Add(Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN));
            WshFormattingOptions.FontBoldRanges.Add(Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN));
            CurrentExcelRow++;
        }

        private void AddRow(int insertTo, int copyFrom)
        {
            // When copyFrom is below insertTo, the row number refers to the sheet after the
            // insert, so insertTo + 1 copies the row that was pushed down.
            Wsh.InsertRows(insertTo, 1);
            Wsh.Row(copyFrom).CopyTo(Wsh.Row(insertTo));
        }

        private void PrintRowN(Row checkRow)
        {
            if (NeedAddRow)
                AddRow(CurrentExcelRow, CurrentExcelRow - 1);
            _rangeNUValue[IdxRow, Template.NuNameColumnN - 1] = checkRow.GetNuName(Vm.CheckOptions.PrintNuExtCode);
            _rangeNUValue[IdxRow, Template.PeriodColumnN - 1] = DateTimeHelpers.AbsMonthToDate(checkRow.Month).ToKMonthString();
            // An Rv of zero leaves the cell blank.
            if (Math.Abs(checkRow.Rv) > Double.Epsilon)
            {
                _rangeNUValue[IdxRow, Template.RvColumnN - 1] = checkRow.Rv;
            }

            _rangeNUValue[IdxRow, Template.SummColumnN - 1] = checkRow.Summ;
            CurrentExcelRow++;
        }

        private void SetRowHeigth(int currentExcelRow, string value, int maxLength)
        {
            // Only text at least maxLength characters long can raise the height, and an existing
            // taller row is never lowered.
            if (value.Length < maxLength)
                return;
            int calRowHeight = GetHeightOfRow(value, Template.HeightOneRow, MaxNameLengthN);
            if (Wsh.Row(currentExcelRow).RowHeight >= calRowHeight)
                return;
            Wsh.Row(currentExcelRow).RowHeight = calRowHeight;
        }

        private void PrintRowU(Row checkRow)
        {
            if (NeedAddRow)
                AddRow(CurrentExcelRow, CurrentExcelRow - 1);
            _rangeNUValue[IdxRow, Template.NuNameColumnU - 1] = checkRow.GetNuName(Vm.CheckOptions.PrintNuExtCode);
            _rangeNUValue[IdxRow, Template.PeriodColumnU - 1] = DateTimeHelpers.AbsMonthToDate(checkRow.Month).ToKMonthString();
            _rangeNUValue[IdxRow, Template.SummColumnU - 1] = checkRow.Summ;
            CurrentExcelRow++;
        }

        private void PrintVipl()
        {
            if (Vm.CheckContext.RowsV.Count > 0)
            {
                // The first inserted row stays blank as a separator before the payments label.
                if (NeedAddRow)
                    AddRow(CurrentExcelRow, CurrentExcelRow - 1);
                CurrentExcelRow++;
                if (NeedAddRow)
                    AddRow(CurrentExcelRow, CurrentExcelRow - 1);
                _rangeNUValue[IdxRow, Template.NuNameColumnU - 1] = "Выплачено:";
                _rangeNUValue[IdxRow, Template.SummColumnU - 1] = Vm.CheckContext.RowsV.Sum(p => p.Summ);
                WshFormattingOptions.FontBoldRanges.Add(Wsh.Range(CurrentExcelRow, Template.NuNameColumnU - 1, CurrentExcelRow, Template.SummColumnU));
                CurrentExcelRow++;
                foreach (var rowV in Vm.CheckContext.RowsV)
                {
                    if (NeedAddRow)
                        AddRow(CurrentExcelRow, CurrentExcelRow - 1);
                    PrintRowU(rowV);

                    // The pay date gets its own row only when it is valid and the option asks for
                    // it.
                    if (DateTimeHelpers.IsValid(rowV.PayDate) && Vm.CheckOptions.PrintPayDateInNextRow) //если задана и нужно печатать, печаемем в следующей строке
                    {
                        if (NeedAddRow)
                            AddRow(CurrentExcelRow, CurrentExcelRow - 1);
                        _rangeNUValue[IdxRow, Template.NuNameColumnU - 1] = "выплачено - " + rowV.PayDate.ToKDateString();
                        CurrentExcelRow++;
                    }
                }
            }
        }

        private void SetColumnWidth(IWorksheet wsh, int column, int length)
        {
            // The name column's width is the text width (length / FontSizeKoef) minus the columns
            // between it and the period column. Example: length 40, factor 2, other columns 8
            // gives 12.
            if (column == Template.NuNameColumnN)
            {
                double summWidthNotLabelCol = 0;
                for (int i = Template.NuNameColumnN + 1; i < Template.PeriodColumnN; i++)
                {
                    summWidthNotLabelCol += wsh.Column(i).ColumnWidth;
                }

                double requiredWidth = length / Template.FontSizeKoef - summWidthNotLabelCol;
                // The width never drops below 1, even when the neighbouring columns already cover
                // the text.
                wsh.Column(column).ColumnWidth = Math.Max(requiredWidth, 1);
            }
            else if (column == Template.NuNameColumnU)
            {
                double summWidthNotLabelCol = 0;
                for (int i = Template.NuNameColumnU + 1; i < Template.PeriodColumnU; i++)
                {
                    summWidthNotLabelCol += wsh.Column(i).ColumnWidth;
                }

                double requiredWidth = length / Template.FontSizeKoef - summWidthNotLabelCol;
                wsh.Column(column).ColumnWidth = Math.Max(requiredWidth, 1);
            }
        }
        #endregion
    }
}
