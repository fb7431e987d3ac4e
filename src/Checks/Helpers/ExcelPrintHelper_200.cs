/*
 * Fills one check from a CheckVm into an Excel worksheet opened from the kv_200.xltx template. The
 * workbook is kept between checks until EndPrint. Print runs InitOffice, InitSomeParams, PrintImpl
 * and AfterPrint in that order. Every section writer shares the cursor CurrentExcelRow and its
 * high-water mark LastExcelRow. Each section fills its template rows, inserts rows with AddRow as
 * data grows, and deletes the template rows it leaves unused, so the next section starts where the
 * previous one ended.
 */
using TelnoVik.KZ.COM.Checks.CheckData;
using TelnoVik.KZ.COM.Checks.Enums;
using TelnoVik.KZ.COM.Checks.Interfaces;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.OfficeInterop;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using usefulLib;

namespace TelnoVik.KZ.COM.Checks.Helpers
{
  internal class ExcelPrintHelper_200 : IPrintHelper
  {
    private CheckVm Vm { get; }

    private IWorkbook Wb { get; set; }

    private IWorksheet Wsh { get; set; }

    private TemplateSetup Template { get; set; }

    /// <summary>
    /// Number of template rows from Template.FirstRow to the first data row. PrintNach and PrintUd
    /// both start at FirstRow + 6 + CheckHeadAdditionalRowsCount.
    /// </summary>
    public int CheckHeadRowsCount { get; } = 6;

    /// <summary>
    /// Set from the size of the script's additional head map. The later data sections are shifted
    /// down by this many rows.
    /// </summary>
    public int CheckHeadAdditionalRowsCount { get; private set; }

    /// <summary>
    /// The setter only ever raises LastExcelRow. Example: with Current=10 and Last=12, setting 13
    /// makes Last 13, and then setting 11 keeps Last at 13. PrintUd uses this mark to tell rows
    /// already inserted for the left-hand rows from rows it must add itself.
    /// </summary>
    private int CurrentExcelRow
    {
      get => _currentExcelRow;
      set
      {
        _currentExcelRow = value;
        if (value > LastExcelRow)
        {
          LastExcelRow = value;
        }
      }
    }

    private int _currentExcelRow = 1;
    private int LastExcelRow { get; set; } = 1;
    /// <summary>
    /// These only grow across Print calls, so they hold the longest name over all checks printed
    /// into this workbook. EndPrint uses them for column widths.
    /// </summary>
    private int MaxNameLengthN { get; set; }

    private int MaxNameLengthU { get; set; }

    /// <summary>
    /// _lastRowBreak is the row after which the last page break was placed. _lastPrevCheck is the
    /// final cursor row of the previous check.
    /// </summary>
    private int _lastRowBreak;
    private int _lastPrevCheck;

    public ExcelPrintHelper_200(CheckVm checkVm)
    {
      this.Vm = checkVm;
    }

    /// <summary>
    /// Multiplies the one-line height by the count that the script's ParamFuncRW object returns for
    /// the text, the character limit and a space delimiter. Example: heightOneRow 12 and a count of
    /// 3 give 36.
    /// </summary>
    private int GetHeightOfRow(string value, int heightOneRow, int maxCountSimInRow)
    {
      return (int)(heightOneRow * Vm.ScriptHelper.Evaluate<uint>(
        "var RW=CreateObject(\"ParamFuncRW\");RW.IInitialW(str,maxCountSimInRow,999,strDelim);return RW.Count();",
        new object[] { "str", value, "maxCountSimInRow", maxCountSimInRow, "strDelim", " " }));
    }

    public void Print()
    {
      // InitOffice must run first: it creates Template, and InitSomeParams reads
      // Template.FirstRow.
      InitOffice();
      InitSomeParams();
      PrintImpl();
      AfterPrint();
    }

    private void AfterPrint()
    {
      InsertPageBreaks();
      // Recorded after InsertPageBreaks, so the next check's page break falls after this check
      // rather than inside it.
      _lastPrevCheck = CurrentExcelRow;
      switch (Vm.CheckOptions.ExcelPrintMode)
      {
        case ExcelPrintMode.AllChecksOneWsh:
          // The next check starts on the row right after this one. OneCheckOneWb instead closes
          // the workbook, so the next Print opens a new one.
          Template.FirstRow = CurrentExcelRow + 1;
          break;
        case ExcelPrintMode.OneCheckOneWsh:
          Template.FirstRow = 1;
          break;
        case ExcelPrintMode.OneCheckOneWb:
          EndPrint();
          break;
      }
    }

    private void InsertPageBreaks()
    {
      if (!Vm.CheckOptions.NeedPageBreak)
        return;
      // No break is placed for the first check, because _lastPrevCheck is 0 then. Example:
      // WshCountRow 60, _lastRowBreak 0, previous check ending at 40 and the current one at 75: 75
      // > 60, so a break goes above row 41 and _lastRowBreak becomes 40.
      if (_lastPrevCheck > 0 &&
          (CurrentExcelRow - _lastRowBreak) > Vm.CheckOptions.WshCountRow)
      {
        Wsh.AddHorizontalPageBreak(_lastPrevCheck + 1);
        _lastRowBreak = _lastPrevCheck;
      }
    }

    private void InitSomeParams()
    {
      if (Vm.CheckOptions.AutoFitColumnWidth)
      {
        // The Count guard keeps Max from running on an empty sequence, where it would throw
        // InvalidOperationException.
        if (Vm.CheckContext.RowsForPrint.Count(p => p.IsNach) > 0)
        {
          var tmp = Vm.CheckContext.RowsForPrint.Where(p => p.IsNach).Max(p => p.GetNuName(Vm.CheckOptions.PrintNuExtCode).Length);
          if (tmp > MaxNameLengthN)
            MaxNameLengthN = tmp;
        }
        if (Vm.CheckContext.RowsForPrint.Count(p => !p.IsNach) > 0)
        {
          var tmp = Vm.CheckContext.RowsForPrint.Where(p => !p.IsNach).Max(p => p.GetNuName(Vm.CheckOptions.PrintNuExtCode).Length);
          if (tmp > MaxNameLengthU)
            MaxNameLengthU = tmp;
        }
      }
      // Both are assigned because the setter alone could not lower LastExcelRow from the previous
      // check's value.
      CurrentExcelRow = LastExcelRow = Template.FirstRow;
    }

    private void PrintImpl()
    {
      // The order matters. Each section starts at the cursor left by the one before it, except
      // PrintUd, which restarts beside PrintNach and then moves to LastExcelRow.
      PrintCheckHead();
      PrintNach();
      PrintUd();
      PrintOstAndDolg();
      PrintNaturDohod();
      
      PrintNalogInfo(Vm.CheckContext.NdlfInfos);
      PrintNalogInfo(Vm.CheckContext.NalogInfos);
    }

    private void InitOffice()
    {
      // The workbook and Template are created only once. Later checks reuse them until EndPrint
      // sets Wb back to null.
      if (Wb == null)
      {
        var service = OfficeHelper.CreateOfficeService(Vm.ManagersCommon.Options, null);
        if (Vm.CheckOptions.UseEpp)
          service.PreferredOffice = OfficeKind.EPPCore;
        
        Wb = service.OpenWorkbook(TemplateSetup.GetTemplatePath("kv_200.xltx", Vm.ManagersCommon.Options));
        Template = new TemplateSetup(Wb.GetWorksheet(1), Vm.CheckOptions.CheckType);
        Wb.Caption = "Расчетный листок";
      }
      
      if (Vm.CheckOptions.ExcelPrintMode == ExcelPrintMode.OneCheckOneWsh)
      {
        // The new sheet is named from Tn, the first word of Fio and the check month. It is
        // appended after the last sheet, so sheet 1 stays an unfilled template that EndPrint
        // deletes.
        var newWshName = string.Format("{0}_{1}_{2}", Vm.CheckContext.Head.Tn, Vm.CheckContext.Head.Fio.Split(' ')[0],
          DateTimeHelpers.AbsMonthToDate(Vm.CheckContext.CheckMonth).ToKMonthString());
        Wsh = Wb.GetWorksheet(1).CopyTo(newWshName, Wb.WorksheetsCount + 1);
      }
      else
        Wsh = Wb.GetWorksheet(1);

      if (Vm.Orientation != PageOrientation.Portrait)
        TrySetPageOrientation();

      if (Vm.CheckOptions.ExcelPrintMode == ExcelPrintMode.AllChecksOneWsh)
      {
        // Copies the template block to start two rows below Template.LastRow on the same sheet.
        var range1 = Template.KvitokRange;
        var range2 = Wsh.Range(Template.LastRow + 2, Template.FirstColumn, Template.LastRow + 2,
          Template.FirstColumn);
        range1.CopyTo(range2);
      }
    }

    private void TrySetPageOrientation()
    {
      var cts = new CancellationTokenSource();
      if (
        !RunWithTimeOut(() =>
        {
          try
          {
            Wsh.PageSetup.Orientation = Vm.Orientation;
          }
          catch (Exception ex)
          {
            LogManager.GetCurrentClassLogger().Error(ex);
            // Cancelling here makes RunWithTimeOut return false, so a failed assignment is logged
            // the same way as a timeout.
            cts.Cancel();
          }
        }, 5000, cts))
      {
        LogManager.GetCurrentClassLogger().Error("Не удалось установить ориентацию листа");
      }
    }

    private static bool RunWithTimeOut(Action action, int millisecondsTimeout, CancellationTokenSource cts)
    {
      // Races the action against a timer task that cancels the token after the timeout. The result
      // is true only if nothing has cancelled the token by the time the first task finishes. If
      // the action wins, the timer keeps sleeping in the background and later cancels this call's
      // token, which no longer affects the returned value.
      Task.WaitAny(new List<Task>
      {
          Task.Factory.StartNew(() =>
          {
              Thread.Sleep(millisecondsTimeout);
              cts.Cancel();
          }),
          Task.Factory.StartNew(action.Invoke, cts.Token)
      }.ToArray());

      return (!cts.IsCancellationRequested);
    }

    private void PrintCheckHead()
    {
      Wsh.Cell(CurrentExcelRow, Template.NuNameColumnN).Value = Vm.CheckContext.Head.OrganizaionName;
      // The title is placed two columns left of the right-hand period column.
      Wsh.Cell(CurrentExcelRow, Template.PeriodColumnU - 2).Value = "Расчетный листок за " + Vm.CheckContext.Head.Month;
      Wsh.Cell(CurrentExcelRow + 1, Template.NuNameColumnN).Value = $"{Vm.CheckContext.Head.Fio} (ТН:{Vm.CheckContext.Head.Tn})";
      Wsh.Cell(CurrentExcelRow + 2, Template.NuNameColumnN).Value = Vm.CheckContext.Head.DepartmentName;
      Wsh.Cell(CurrentExcelRow + 2, Template.NuNameColumnU).Value = Vm.CheckContext.Head.MainDolgnName;
      // The additional head rows are read only when the script reports a nonzero result for
      // CheckHeadAdditionalRows.
      if (Vm.ScriptHelper.Call<int>("ScriptCheckName", "CheckHeadAdditionalRows") != 0)
      {
        var add = Vm.ScriptHelper.Call<IMapString>("CheckHeadAdditionalRows");
        CheckHeadAdditionalRowsCount = (int)add.Size();
        add.InitIterator();
        // Moves the cursor to the third head row. Each AddRow then inserts a row below it, which
        // receives the next map value.
        CurrentExcelRow += 2;
        while (!add.IsEnd())
        {
          AddRow();
          Wsh.Cell(CurrentExcelRow + 1, Template.NuNameColumnN).Value = add.GetCurValue();
          CurrentExcelRow++;
          add.Next();
        }
      }
    }

    private void PrintNach()
    {
      CurrentExcelRow = Template.FirstRow + CheckHeadRowsCount + CheckHeadAdditionalRowsCount;
      // The total goes into the row just above the first data row.
      Wsh.Cell(CurrentExcelRow - 1, Template.SummColumnN).Value = Vm.CheckContext.RowsN.Sum(row => row.Summ);
      foreach (var part in Vm.CheckContext.CheckParts)
      {
        PrintCheckPart(part.Value);
      }
    }

    private void PrintUd()
    {
      CurrentExcelRow = Template.FirstRow + CheckHeadRowsCount + CheckHeadAdditionalRowsCount;
      Wsh.Cell(CurrentExcelRow - 1, Template.SummColumnU).Value = Vm.CheckContext.RowsU.Sum(row => row.Summ);
      // Starts on the same rows as PrintNach, so these rows sit beside the left-hand block. A row
      // is inserted only once the cursor reaches LastExcelRow. Example: left rows fill 7–11,
      // leaving Last at 12, so three rows here use 7–9 without inserting anything.
      foreach (var row in Vm.CheckContext.RowsU)
      {
        if (CurrentExcelRow >= LastExcelRow) AddRow();
        PrintRowU(row);
      }
      PrintVipl();
      // Continues below whichever column block is longer, then deletes the four spare template
      // rows.
      CurrentExcelRow = LastExcelRow;
      Wsh.DeleteRows(CurrentExcelRow, 4);
    }

    private void PrintOstAndDolg()
    {
      // If all four values are below Epsilon and the option is set, both template rows are removed
      // and a thin line closes the row above. Otherwise values not above Epsilon, including
      // negatives, leave their cell blank.
      if (Vm.CheckOptions.NoPrintNullDolg &&
          (Vm.CheckContext.OstIn < double.Epsilon &&
           Vm.CheckContext.OstOut < double.Epsilon &&
           Vm.CheckContext.DolgIn < double.Epsilon &&
           Vm.CheckContext.DolgOut < double.Epsilon))
      {
        Wsh.DeleteRows(CurrentExcelRow, 2);
        Wsh.Range(CurrentExcelRow - 1, Template.FirstColumn, CurrentExcelRow - 1, Template.LastColumn).Borders.Bottom = BorderLine.Thin;
        return;
      }

      if (Vm.CheckContext.OstIn > double.Epsilon)
      {
        Wsh.Cell(CurrentExcelRow, Template.SummColumnN).Value = Vm.CheckContext.OstIn;
      }
      if (Vm.CheckContext.OstOut > double.Epsilon)
      {
        Wsh.Cell(CurrentExcelRow, Template.SummColumnU).Value = Vm.CheckContext.OstOut;
      }
      CurrentExcelRow++;

      if (Vm.CheckContext.DolgIn > double.Epsilon)
      {
        Wsh.Cell(CurrentExcelRow, Template.SummColumnN).Value = Vm.CheckContext.DolgIn;
      }
      if (Vm.CheckContext.DolgOut > double.Epsilon)
      {
        Wsh.Cell(CurrentExcelRow, Template.SummColumnU).Value = Vm.CheckContext.DolgOut;
      }
      CurrentExcelRow++;
    }

    private void PrintNaturDohod()
    {
      // With no items, the whole seven-row block is deleted.
      if (Vm.CheckContext.NaturIncome.Count < 1)
      {
        Wsh.DeleteRows(CurrentExcelRow, 7);
        return;
      }

      Wsh.Rows(CurrentExcelRow, CurrentExcelRow + 6).RowHeight = 12;
      // Skips the three header rows of the block. After the items, three spare rows are deleted,
      // and the row that moves up under the cursor receives the total.
      CurrentExcelRow += 3;
      foreach (var row in Vm.CheckContext.NaturIncome)
      {
        AddRow();
        Wsh.Cell(CurrentExcelRow, Template.NuNameColumnN).Value = row.Name;
        Wsh.Cell(CurrentExcelRow, Template.PeriodColumnN).Value = row.Period;
        Wsh.Cell(CurrentExcelRow, Template.RvColumnN).Value = row.Summ;
        CurrentExcelRow++;
      }
      Wsh.DeleteRows(CurrentExcelRow, 3);
      Wsh.Cell(CurrentExcelRow, Template.RvColumnN).Value = Vm.CheckContext.NaturIncome.Sum(row => row.Summ);
      CurrentExcelRow++;
    }

    private void PrintNalogInfo(List<NalogInfo> nalogInfo)
    {
      // Runs twice, first for NdlfInfos and then for NalogInfos, and each call takes the next
      // seven-row block. A null list, or one whose year sums are below 0.001, removes its block.
      if (nalogInfo == null || nalogInfo.Sum(p => p.SummYear) < 0.001)
      {
        Wsh.DeleteRows(CurrentExcelRow, 7);
        return;
      }

      Wsh.Rows(CurrentExcelRow, CurrentExcelRow + 6).RowHeight = 12;
      CurrentExcelRow += 3;
      foreach (var row in nalogInfo)
      {
        // Items below the threshold are skipped, so they get no inserted row.
        if (row.SummYear < 0.001)
          continue;

        AddRow();
        Wsh.Cell(CurrentExcelRow, Template.NuNameColumnN).Value = row.Name;
        Wsh.Cell(CurrentExcelRow, Template.RvColumnN).Value = row.SummMonth;
        Wsh.Cell(CurrentExcelRow, Template.SummColumnN).Value = row.SummYear;
        CurrentExcelRow++;
      }
      Wsh.DeleteRows(CurrentExcelRow, 4);

      Wsh.Range(CurrentExcelRow - 1, Template.NuNameColumnN, CurrentExcelRow - 1, Template.NuNameColumnU - 1).Borders.Bottom = BorderLine.Thin;
    }

    private void PrintCheckPart(CheckPart checkPart)
    {
      // The part heading and the part total are printed only when there is more than one part.
      if ((Vm.CheckContext.CountParts > 1))
        PrintPartHead(checkPart.Name);

      PrintGroup(checkPart);

      if (Vm.CheckContext.CountParts > 1 && Vm.CheckOptions.PrintPartItog)
        PrintPartItog(checkPart.Itogo);
    }

    private void PrintGroup(CheckPart checkPart)
    {
      // Nodes with InnerParts print each child and then that child's total line, while leaves
      // print their rows. Example: inner B with rows r1 and r2, then inner C with r3, gives r1,
      // r2, B total, r3, C total. The top part's own total comes only from PrintPartItog.
      if (checkPart.InnerParts != null)
      {
        foreach (var innerPart in checkPart.InnerParts)
        {
          PrintGroup(innerPart);
          PrintGroupItog(innerPart.Itogo, innerPart.Name);
        }
      }
      else //Нижний уровень
      {
        foreach (var row in checkPart.Rows)
        {
          AddRow();
          PrintRowN(row);
        }
      }
    }

    private void PrintPartHead(string checkPartName)
    {
      AddRow();
      Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN + 1).CellsMerged = true;
      Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN + 1).Font.Italic = true;
      Wsh.Cell(CurrentExcelRow, Template.NuNameColumnN).Value = checkPartName;
      CurrentExcelRow++;
    }

    private void PrintGroupItog(double sum, string itogoLegend)
    {
      AddRow();
      Wsh.Cell(CurrentExcelRow, Template.NuNameColumnN).Value = itogoLegend;
      Wsh.Cell(CurrentExcelRow, Template.SummColumnN).Value = sum;
      Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN - 1).CellsMerged = true;
      Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN).Font.Underline = UnderlineStyle.UnderlineStyleSingle;
      Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN).Font.Bold = true;
      CurrentExcelRow++;
    }

    private void PrintPartItog(double sum)
    {
      AddRow();
      Wsh.Cell(CurrentExcelRow, Template.NuNameColumnN).Value = "Итого по должности:";
      Wsh.Cell(CurrentExcelRow, Template.SummColumnN).Value = sum;

      Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN - 1).CellsMerged = true;
      Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN).Font.Italic = true;
      Wsh.Range(CurrentExcelRow, Template.NuNameColumnN, CurrentExcelRow, Template.SummColumnN).Font.Bold = true;
      CurrentExcelRow++;
    }

    private void AddRow()
    {
      // Inserts a row below the cursor and copies into it the row that now follows, which is the
      // row that was right under the cursor. This keeps a formatted row available beneath the one
      // about to be written. LastExcelRow is not changed here.
      Wsh.InsertRows(CurrentExcelRow + 1, 1);
      Wsh.Row(CurrentExcelRow + 2).CopyTo(Wsh.Row(CurrentExcelRow + 1));
    }


    private void PrintRowN(Row checkRow)
    {
      Wsh.Cell(CurrentExcelRow, Template.NuNameColumnN).Value = checkRow.GetNuName(Vm.CheckOptions.PrintNuExtCode);
      Wsh.Cell(CurrentExcelRow, Template.PeriodColumnN).Value = DateTimeHelpers.AbsMonthToDate(checkRow.Month).ToKMonthString();
      // A zero Rv leaves its cell empty.
      if (Math.Abs(checkRow.Rv) > double.Epsilon)
      {
        Wsh.Cell(CurrentExcelRow, Template.RvColumnN).Value = checkRow.Rv;
      }
      Wsh.Cell(CurrentExcelRow, Template.SummColumnN).Value = checkRow.Summ;
      CurrentExcelRow++;
    }

    /// <summary>
    /// Устанавливает высоту строки по длине текста.
    /// </summary>
    /// <param name="value">Значение, по высоте которого будет установлена высота ячейки(как правило, длина текста в ячейке).</param>
    /// <param name="maxLength">Порог в символах.</param>
    private void SetRowHeigth(int currentExcelRow, string value, int maxLength)
    {
      // Text shorter than the threshold leaves the row unchanged.
      if (value.Length < maxLength)
        return;

      // MaxNameLengthN is passed as the per-line character limit.
      var heigth = GetHeightOfRow(value, Template.HeightOneRow, MaxNameLengthN);
      // The height is only ever increased, never reduced.
      if (Wsh.Row(currentExcelRow).RowHeight >= heigth) return;
      Wsh.Row(currentExcelRow).RowHeight = heigth;
    }

    private void PrintRowU(Row checkRow)
    {
      Wsh.Cell(CurrentExcelRow, Template.NuNameColumnU ).Value = checkRow.GetNuName(Vm.CheckOptions.PrintNuExtCode);
      Wsh.Cell(CurrentExcelRow, Template.PeriodColumnU).Value = DateTimeHelpers.AbsMonthToDate(checkRow.Month).ToKMonthString();
      // Right-hand rows have no Rv column.
      Wsh.Cell(CurrentExcelRow, Template.SummColumnU).Value = checkRow.Summ;
      CurrentExcelRow++;
    }

    //Выплачено
    private void PrintVipl()
    {
      // Skips one row, writes a bold heading with the sum of RowsV, skips a further row, and then
      // writes each payment. Each step inserts a row only when the cursor has reached
      // LastExcelRow.
      if (Vm.CheckContext.RowsV.Count > 0)
      {
        if (CurrentExcelRow >= LastExcelRow) AddRow();
        CurrentExcelRow++;
        Wsh.Cell(CurrentExcelRow, Template.NuNameColumnU).Value = "Выплачено:";
        Wsh.Range(CurrentExcelRow, Template.NuNameColumnU, CurrentExcelRow, Template.SummColumnU).Font.Bold = true;
        Wsh.Cell(CurrentExcelRow, Template.SummColumnU).Value = Vm.CheckContext.RowsV.Sum(item => item.Summ);
        if (CurrentExcelRow >= LastExcelRow) AddRow();
        CurrentExcelRow++;
        foreach (var row in Vm.CheckContext.RowsV)
        {
          if (CurrentExcelRow >= LastExcelRow) AddRow();
          PrintRowU(row);
          // The pay date is written on an extra row only for a valid date when
          // PrintPayDateInNextRow is set.
          if (DateTimeHelpers.IsValid(row.PayDate) && Vm.CheckOptions.PrintPayDateInNextRow)
          {
            if (CurrentExcelRow >= LastExcelRow)
              AddRow();
            Wsh.Cell(CurrentExcelRow, Template.NuNameColumnU).Value = "выплачено - " + row.PayDate.ToKDateString();
            CurrentExcelRow++;
          }
        }
      }
    }

    public void EndPrint()
    {
      // Returns without doing anything if no workbook is open.
      if (Wb == null) return;
      switch (Vm.CheckOptions.ExcelPrintMode)
      {
        case ExcelPrintMode.AllChecksOneWsh:
          // In AllChecksOneWsh, removes Template.RowCount rows below the last check. In
          // OneCheckOneWsh, drops the unfilled template sheet 1.
          Wsh.DeleteRows(CurrentExcelRow + 1, Template.RowCount);
          break;
        case ExcelPrintMode.OneCheckOneWsh:
          Wb.DeleteWorksheet(1);
          break;
      }

      Wsh.Cell(1, 1).Activate();
      Wb.GetWorksheet(1).Activate();

      if (Vm.CheckOptions.AutoFitColumnWidth)
      {
        var sheets = new List<IWorksheet> { Wsh };
        // In OneCheckOneWsh every remaining sheet is a check, so all of them are resized.
        if (Vm.CheckOptions.ExcelPrintMode == ExcelPrintMode.OneCheckOneWsh)
        {
          sheets.Clear();
          for (int i = 1; i <= Wb.WorksheetsCount; i++)
            sheets.Add(Wb.GetWorksheet(i));
        }
        foreach (var sheet in sheets)
        {
          if (MaxNameLengthN > 0)
            SetColumnWith(sheet, Template.NuNameColumnN, MaxNameLengthN);
          if (MaxNameLengthU > 0)
            SetColumnWith(sheet, Template.NuNameColumnU, MaxNameLengthU);
        }
      }

      bool closed = false;
      if (Vm.CheckOptions.CheckSaveOptions != CheckSave.NoSave)
      {
        // SaveCheck reports whether it closed the workbook. The workbook is made visible only when
        // it did not.
        Vm.SaveCheck(Wb, out closed);
      }
      if (!closed)
      {
        Wb.Visible = true;
      }

      // After the references are cleared, two collect-and-finalize passes make finalizers of the
      // released objects run now.
      Wb.Detach();
      Wb.Dispose();
      Wb = null;
      Wsh = null;
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
      GC.WaitForPendingFinalizers();
    }

    private void SetColumnWith(IWorksheet wsh, int column, int length)
    {
      // Width is (length − summed widths of the columns between the name column and its period
      // column) / FontSizeKoef, with a floor of 1. Example: length 50, columns of 10 and 8, koef
      // 1.2 give 32/1.2 ≈ 26.7. Any other column is left unchanged.
      if (column == Template.NuNameColumnN)
      {
        var columnWith = 0.0;
        for (int i = Template.NuNameColumnN + 1; i < Template.PeriodColumnN; i++)
        {
          columnWith += wsh.Column(i).ColumnWidth;
        }
        var calculatedColumnWith = (length - columnWith) / Template.FontSizeKoef;
        wsh.Column(column).ColumnWidth = Math.Max(calculatedColumnWith, 1);
      }
      else if (column == Template.NuNameColumnU)
      {
        var columnWith = 0.0;
        for (int i = Template.NuNameColumnU + 1; i < Template.PeriodColumnU; i++)
        {
          columnWith += wsh.Column(i).ColumnWidth;
        }
        var calculatedColumnWith = (length - columnWith) / Template.FontSizeKoef;
        wsh.Column(column).ColumnWidth = Math.Max(calculatedColumnWith, 1);
      }
    }
  }
}
