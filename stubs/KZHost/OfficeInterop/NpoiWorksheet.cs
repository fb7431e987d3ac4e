// Stand-in for the KZ host's worksheet behind IWorksheet (TelnoVik.KZ.OfficeInterop), over an NPOI sheet.
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using SS = NPOI.SS.UserModel;

namespace TelnoVik.KZ.OfficeInterop
{
    internal sealed class NpoiWorksheet : IWorksheet, IRangeIndexer
    {
        private readonly List<WeakReference<NpoiRange>> _ranges = new List<WeakReference<NpoiRange>>();
        private int _tracked;

        internal NpoiWorkbook Workbook { get; }
        internal ISheet Sheet { get; }
        private SS.IWorkbook Book => Workbook.Book;
        private int Index => Book.GetSheetIndex(Sheet);

        internal NpoiWorksheet(NpoiWorkbook workbook, ISheet sheet)
        {
            Workbook = workbook;
            Sheet = sheet;
        }

        // --- ranges --------------------------------------------------------------------------------------------

        /// <summary>Ranges handed out follow inserted and deleted rows and columns, so they are remembered (weakly).</summary>
        internal void Track(NpoiRange range)
        {
            _ranges.Add(new WeakReference<NpoiRange>(range));
            if (++_tracked % 512 == 0)
                _ranges.RemoveAll(w => !w.TryGetTarget(out _));
        }

        internal NpoiRange MakeRange(CellArea area)
        {
            var kind = area.C1 == 1 && area.C2 == Workbook.MaxColumn ? RangeKind.Rows
                : area.R1 == 1 && area.R2 == Workbook.MaxRow ? RangeKind.Columns
                : RangeKind.Cells;
            return new NpoiRange(this, area, kind);
        }

        private NpoiRange GetRange(string address)
        {
            if (CellAddressing.TryParseArea(address, Workbook.MaxRow, Workbook.MaxColumn, out var area))
                return MakeRange(area);
            var name = Workbook.Names.Find(Sheet, address);
            if (name == null)
                throw new ArgumentException($"На листе \"{Sheet.SheetName}\" нет диапазона \"{address}\"", nameof(address));
            return MakeRange(name.Area);
        }

        private NpoiRange GetRange(int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            CheckRow(firstRow);
            CheckRow(lastRow);
            CheckColumn(firstColumn);
            CheckColumn(lastColumn);
            return MakeRange(new CellArea(firstRow, firstColumn, lastRow, lastColumn));
        }

        private void CheckRow(int row)
        {
            if (row < 1 || row > Workbook.MaxRow)
                throw new ArgumentOutOfRangeException(nameof(row), row, "Номер строки вне листа");
        }

        private void CheckColumn(int column)
        {
            if (column < 1 || column > Workbook.MaxColumn)
                throw new ArgumentOutOfRangeException(nameof(column), column, "Номер столбца вне листа");
        }

        IRange IWorksheetRanges.Range(string address) => GetRange(address);

        IRange IWorksheetRanges.Range(int firstRow, int firstColumn, int lastRow, int lastColumn) =>
            GetRange(firstRow, firstColumn, lastRow, lastColumn);

        IRange IWorksheetRanges.Range(int firstRow, string firstColumn, int lastRow, string lastColumn) =>
            GetRange(firstRow, CellAddressing.ColumnNumber(firstColumn), lastRow, CellAddressing.ColumnNumber(lastColumn));

        public IRangeIndexer Range => this;

        IRange IRangeIndexer.this[string address] => GetRange(address);

        public IRange Cell(int row, int column) => GetRange(row, column, row, column);

        public IRange Cell(int row, string column) => Cell(row, CellAddressing.ColumnNumber(column));

        public IRange Row(int row) => Rows(row, row);

        public IRange Rows(int firstRow, int lastRow)
        {
            CheckRow(firstRow);
            CheckRow(lastRow);
            return new NpoiRange(this, new CellArea(firstRow, 1, lastRow, Workbook.MaxColumn), RangeKind.Rows);
        }

        public IRange RowsN(int row, int count) => Rows(row, row + Math.Max(count, 1) - 1);

        public IRange Column(int column) => Columns(column, column);

        public IRange Columns(int firstColumn, int lastColumn)
        {
            CheckColumn(firstColumn);
            CheckColumn(lastColumn);
            return new NpoiRange(this, new CellArea(1, firstColumn, Workbook.MaxRow, lastColumn), RangeKind.Columns);
        }

        public IRange UsedRange()
        {
            if (Sheet.PhysicalNumberOfRows == 0)
                return Cell(1, 1);
            int firstColumn = int.MaxValue, lastColumn = 0;
            foreach (IRow row in Sheet)
            {
                if (row.FirstCellNum >= 0)
                    firstColumn = Math.Min(firstColumn, row.FirstCellNum);
                lastColumn = Math.Max(lastColumn, row.LastCellNum);
            }
            if (lastColumn == 0)
                firstColumn = 0;
            return GetRange(Sheet.FirstRowNum + 1, firstColumn + 1, Sheet.LastRowNum + 1, Math.Max(lastColumn, firstColumn + 1));
        }

        public object GetCellValue(string address) => GetRange(address).Value;

        public void SetCellValue(string address, object value) => GetRange(address).Value = value;

        public string GetStringFromCellArray(int row, string[] columns)
        {
            var text = "";
            foreach (var column in columns)
                text += Cell(row, column).StringValue.Trim();
            return text;
        }

        public void PutStringToCellArray(string value, int row, string[] columns)
        {
            value = value ?? "";
            for (int i = 0; i < columns.Length; i++)
            {
                string part = i >= value.Length ? ""
                    : i == columns.Length - 1 ? value.Substring(i)
                    : value[i].ToString();
                Cell(row, columns[i]).StringValue = part;
            }
        }

        // --- cells ---------------------------------------------------------------------------------------------

        /// <summary>The cell (1-based); create makes it, formatted as its row's or column's default.</summary>
        internal ICell GetCell(int row, int column, bool create)
        {
            var r = Sheet.GetRow(row - 1);
            if (r == null)
            {
                if (!create)
                    return null;
                r = Sheet.CreateRow(row - 1);
            }
            var cell = r.GetCell(column - 1);
            if (cell == null && create)
            {
                cell = r.CreateCell(column - 1);
                var style = r.IsFormatted && r.RowStyle != null ? r.RowStyle : Sheet.GetColumnStyle(column - 1);
                if (style != null)
                    cell.CellStyle = style;
            }
            return cell;
        }

        // --- rows and columns ----------------------------------------------------------------------------------

        public void InsertRows(int row, int count)
        {
            CheckRow(row);
            if (count <= 0)
                return;
            int at0 = row - 1;
            var merged = TakeMergedRegions(r => r.LastRow >= at0);
            var breaks = TakeRowBreaks();
            if (Sheet.PhysicalNumberOfRows > 0 && at0 <= Sheet.LastRowNum)
                Sheet.ShiftRows(at0, Sheet.LastRowNum, count, true, false);
            // As Excel inserts: the new rows take the format and height of the row above.
            var above = at0 > 0 ? Sheet.GetRow(at0 - 1) : null;
            for (int i = 0; i < count; i++)
            {
                var old = Sheet.GetRow(at0 + i);
                if (old != null)
                    Sheet.RemoveRow(old);
                if (above == null)
                    continue;
                var r = Sheet.CreateRow(at0 + i);
                if (above.IsFormatted && above.RowStyle != null)
                    r.RowStyle = above.RowStyle;
                r.Height = above.Height;
                foreach (var cell in above.Cells.Where(c => c.CellStyle != null && c.CellStyle.Index != 0))
                    r.CreateCell(cell.ColumnIndex).CellStyle = cell.CellStyle;
            }
            AfterShift(true, row, count, true, merged, breaks);
        }

        public void DeleteRows(int row, int count)
        {
            CheckRow(row);
            if (count <= 0)
                return;
            int d0 = row - 1, e0 = row - 1 + count - 1;
            var merged = TakeMergedRegions(r => r.LastRow >= d0);
            var breaks = TakeRowBreaks();
            for (int i = d0; i <= e0; i++)
            {
                var r = Sheet.GetRow(i);
                if (r != null)
                    Sheet.RemoveRow(r);
            }
            if (Sheet.PhysicalNumberOfRows > 0 && e0 < Sheet.LastRowNum)
                Sheet.ShiftRows(e0 + 1, Sheet.LastRowNum, -count, true, false);
            AfterShift(true, row, count, false, merged, breaks);
        }

        public void InsertColumns(int column, int count)
        {
            CheckColumn(column);
            if (count <= 0)
                return;
            int c0 = column - 1;
            var merged = TakeMergedRegions(r => r.LastColumn >= c0);
            int lastUsed = 0;
            foreach (IRow r in Sheet)
            {
                lastUsed = Math.Max(lastUsed, r.LastCellNum);
                for (int c = r.LastCellNum - 1; c >= c0; c--)
                {
                    var cell = r.GetCell(c);
                    if (cell == null)
                        continue;
                    var snapshot = new CellSnapshot(cell);
                    r.RemoveCell(cell);
                    if (c + count >= Workbook.MaxColumn)
                        continue;
                    var moved = r.CreateCell(c + count);
                    moved.CellStyle = snapshot.Style;
                    snapshot.WriteTo(moved, snapshot.Formula);
                }
                // As Excel inserts: the new columns take the format of the column on the left.
                var left = c0 > 0 ? r.GetCell(c0 - 1) : null;
                if (left?.CellStyle != null && left.CellStyle.Index != 0)
                    for (int i = 0; i < count; i++)
                        r.CreateCell(c0 + i).CellStyle = left.CellStyle;
            }
            for (int c = Math.Min(lastUsed, Workbook.MaxColumn - 1 - count); c >= c0; c--)
            {
                Sheet.SetColumnWidth(c + count, Sheet.GetColumnWidth(c));
                Sheet.SetColumnHidden(c + count, Sheet.IsColumnHidden(c));
            }
            for (int i = 0; i < count; i++)
            {
                Sheet.SetColumnWidth(c0 + i, c0 > 0 ? Sheet.GetColumnWidth(c0 - 1) : Sheet.DefaultColumnWidth * 256);
                Sheet.SetColumnHidden(c0 + i, false);
            }
            AfterShift(false, column, count, true, merged, null);
        }

        private List<CellArea> TakeMergedRegions(Func<CellRangeAddress, bool> affected)
        {
            var taken = new List<CellArea>();
            var indexes = new List<int>();
            for (int i = 0; i < Sheet.NumMergedRegions; i++)
            {
                var r = Sheet.GetMergedRegion(i);
                if (!affected(r))
                    continue;
                indexes.Add(i);
                taken.Add(new CellArea(r.FirstRow + 1, r.FirstColumn + 1, r.LastRow + 1, r.LastColumn + 1));
            }
            if (indexes.Count > 0)
                Sheet.RemoveMergedRegions(indexes);
            return taken;
        }

        /// <summary>The manual page breaks, as "break above row p" (1-based), all taken off the sheet.</summary>
        private List<int> TakeRowBreaks()
        {
            var breaks = Sheet.RowBreaks.ToList();
            foreach (var b in breaks)
                Sheet.RemoveRowBreak(b);
            return breaks.Select(b => b + 2).ToList();
        }

        /// <summary>Puts back merged areas and page breaks moved, and moves names and ranges handed out.</summary>
        private void AfterShift(bool rows, int at, int count, bool insert, List<CellArea> merged, List<int> breaks)
        {
            int max = rows ? Workbook.MaxRow : Workbook.MaxColumn;
            foreach (var m in merged)
            {
                var a = m;
                bool kept = rows
                    ? CellAddressing.ShiftSpan(ref a.R1, ref a.R2, at, count, insert, max)
                    : CellAddressing.ShiftSpan(ref a.C1, ref a.C2, at, count, insert, max);
                if (kept && (a.R1 != a.R2 || a.C1 != a.C2))
                    Sheet.AddMergedRegion(new CellRangeAddress(a.R1 - 1, a.R2 - 1, a.C1 - 1, a.C2 - 1));
            }
            if (breaks != null)
            {
                foreach (var p in breaks)
                {
                    int moved = p;
                    if (insert && p >= at)
                        moved = p + count;
                    else if (!insert && p >= at)
                        moved = p < at + count ? -1 : p - count;
                    if (moved >= 2)
                        Sheet.SetRowBreak(moved - 2);
                }
            }
            Workbook.Names.Shift(Sheet, rows, at, count, insert);
            foreach (var w in _ranges)
            {
                if (w.TryGetTarget(out var range))
                    range.Shift(rows, at, count, insert);
            }
            Workbook.Changed();
        }

        public bool IsNameExist(string name) => Workbook.Names.Find(Sheet, name) != null;

        public void AddHorizontalPageBreak(int row)
        {
            CheckRow(row);
            if (row >= 2)
                Sheet.SetRowBreak(row - 2);
            Workbook.Changed();
        }

        // --- the sheet -----------------------------------------------------------------------------------------

        public string Name
        {
            get => Sheet.SheetName;
            set
            {
                Book.SetSheetName(Index, value);
                Workbook.Changed();
            }
        }

        public int Number => Index + 1;

        public bool Visible
        {
            get => !Book.IsSheetHidden(Index) && !Book.IsSheetVeryHidden(Index);
            set
            {
                int index = Index;
                if (!value && Enumerable.Range(0, Book.NumberOfSheets)
                        .All(i => i == index || Book.IsSheetHidden(i) || Book.IsSheetVeryHidden(i)))
                    throw new InvalidOperationException("В книге должен остаться хотя бы один видимый лист");
                Book.SetSheetHidden(index, value ? SheetState.Visible : SheetState.Hidden);
                Workbook.EnsureActiveSheetVisible();
                Workbook.Changed();
            }
        }

        public IPageSetup PageSetup => new NpoiPageSetup(this);

        public void Activate()
        {
            Workbook.SetActive(Index);
        }

        public IWorksheet MakeCopy(string name) => CopyTo(name, Number);

        public IWorksheet CopyTo(string name, int position)
        {
            var copy = Book.CloneSheet(Index);
            int copyIndex = Book.GetSheetIndex(copy);
            try
            {
                Book.SetSheetName(copyIndex, name);
            }
            catch (Exception)
            {
                Book.RemoveSheetAt(copyIndex);
                throw;
            }
            copy.IsSelected = false;
            Book.SetSheetHidden(copyIndex, SheetState.Visible);
            int target = Math.Max(0, Math.Min(position - 1, Book.NumberOfSheets - 1));
            var active = Book.GetSheetAt(Book.ActiveSheetIndex);
            if (target != copyIndex)
                Book.SetSheetOrder(name, target);
            Workbook.SetActive(Book.GetSheetIndex(active));
            Workbook.Names.CopySheet(Sheet, copy);
            Workbook.Changed();
            return Workbook.Wrap(copy);
        }
    }

    internal sealed class NpoiPageSetup : IPageSetup
    {
        private const double CmPerInch = 2.54;
        private readonly NpoiWorksheet _ws;

        public NpoiPageSetup(NpoiWorksheet ws)
        {
            _ws = ws;
        }

        public PageOrientation Orientation
        {
            get => _ws.Sheet.PrintSetup.Landscape ? PageOrientation.Landscape : PageOrientation.Portrait;
            set
            {
                _ws.Sheet.PrintSetup.Landscape = value == PageOrientation.Landscape;
                _ws.Workbook.Changed();
            }
        }

        public double TopMargin
        {
            get => _ws.Sheet.GetMargin(MarginType.TopMargin) * CmPerInch;
            set
            {
                _ws.Sheet.SetMargin(MarginType.TopMargin, value / CmPerInch);
                _ws.Workbook.Changed();
            }
        }

        public double BottomMargin
        {
            get => _ws.Sheet.GetMargin(MarginType.BottomMargin) * CmPerInch;
            set
            {
                _ws.Sheet.SetMargin(MarginType.BottomMargin, value / CmPerInch);
                _ws.Workbook.Changed();
            }
        }
    }
}
