// Stand-in for the KZ host's range behind IRange, with its font and borders (TelnoVik.KZ.OfficeInterop), over the
// cells of an NPOI sheet.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using SS = NPOI.SS.UserModel;

namespace TelnoVik.KZ.OfficeInterop
{
    internal enum RangeKind
    {
        /// <summary>A rectangle of cells.</summary>
        Cells,
        /// <summary>Whole rows.</summary>
        Rows,
        /// <summary>Whole columns.</summary>
        Columns
    }

    internal sealed class NpoiRange : IRange
    {
        /// <summary>Excel's maximum digit width in pixels for the default fonts (Calibri 11, Arial 10).</summary>
        private const double DigitWidth = 7.0;

        private CellArea _area;
        private readonly RangeKind _kind;
        private readonly NpoiWorksheet _ws;

        internal NpoiRange(NpoiWorksheet ws, CellArea area, RangeKind kind)
        {
            _ws = ws;
            _area = area;
            _kind = kind;
            ws.Track(this);
        }

        private NpoiWorkbook Wb => _ws.Workbook;
        private ISheet Sheet => _ws.Sheet;

        internal void Shift(bool rows, int at, int count, bool insert)
        {
            var a = _area;
            int size = rows ? a.Rows : a.Columns;
            bool kept = rows
                ? CellAddressing.ShiftSpan(ref a.R1, ref a.R2, at, count, insert, Wb.MaxRow)
                : CellAddressing.ShiftSpan(ref a.C1, ref a.C2, at, count, insert, Wb.MaxColumn);
            if (!kept)
            {
                // All its cells were deleted: the range stays where they were.
                if (rows)
                {
                    a.R1 = at;
                    a.R2 = Math.Min(at + size - 1, Wb.MaxRow);
                }
                else
                {
                    a.C1 = at;
                    a.C2 = Math.Min(at + size - 1, Wb.MaxColumn);
                }
            }
            _area = a;
        }

        public int FirstRow => _area.R1;
        public int FirstColumn => _area.C1;
        public int RowsCount => _area.Rows;
        public int ColumnsCount => _area.Columns;

        private bool IsSingleCell => _area.R1 == _area.R2 && _area.C1 == _area.C2;

        // --- cells of the range --------------------------------------------------------------------------------

        /// <summary>
        /// The cells: of a rectangle all of them (made when create), of whole rows or columns those that exist.
        /// </summary>
        private IEnumerable<ICell> Cells(bool create)
        {
            switch (_kind)
            {
                case RangeKind.Cells:
                    for (int r = _area.R1; r <= _area.R2; r++)
                    for (int c = _area.C1; c <= _area.C2; c++)
                    {
                        var cell = _ws.GetCell(r, c, create);
                        if (cell != null)
                            yield return cell;
                    }
                    break;
                case RangeKind.Rows:
                    for (int r = _area.R1; r <= _area.R2; r++)
                    {
                        var row = Sheet.GetRow(r - 1);
                        if (row == null)
                            continue;
                        foreach (var cell in row.Cells.ToList())
                            yield return cell;
                    }
                    break;
                default:
                    foreach (var row in Rows().ToList())
                    for (int c = _area.C1; c <= _area.C2; c++)
                    {
                        var cell = row.GetCell(c - 1);
                        if (cell != null)
                            yield return cell;
                    }
                    break;
            }
        }

        private IEnumerable<IRow> Rows()
        {
            foreach (IRow row in Sheet)
            {
                if (row.RowNum + 1 >= _area.R1 && row.RowNum + 1 <= _area.R2)
                    yield return row;
            }
        }

        /// <summary>The cells a value goes into: all but the hidden parts of merged areas.</summary>
        private IEnumerable<ICell> ValueCells()
        {
            var merged = Sheet.MergedRegions;
            return Cells(_kind == RangeKind.Cells).Where(cell => !merged.Any(m =>
                m.IsInRange(cell.RowIndex, cell.ColumnIndex) && (m.FirstRow != cell.RowIndex || m.FirstColumn != cell.ColumnIndex)));
        }

        private ICell FirstCell => _ws.GetCell(_area.R1, _area.C1, false);

        /// <summary>The style that the first cell shows (its own, or its row's or column's).</summary>
        private ICellStyle FirstStyle
        {
            get
            {
                var cell = FirstCell;
                if (cell != null)
                    return cell.CellStyle;
                var row = Sheet.GetRow(_area.R1 - 1);
                if (row != null && row.IsFormatted && row.RowStyle != null)
                    return row.RowStyle;
                return Sheet.GetColumnStyle(_area.C1 - 1) ?? Wb.Book.GetCellStyleAt(0);
            }
        }

        /// <summary>Applies a style change to every cell, and to the default style of whole rows or columns.</summary>
        internal void ApplyStyle(string key, Action<ICellStyle> change)
        {
            foreach (var cell in Cells(_kind == RangeKind.Cells))
                cell.CellStyle = Wb.Styles.Derive(cell.CellStyle, key, change);
            ApplyDefaultStyles(baseStyle => Wb.Styles.Derive(baseStyle, key, change));
            Wb.Changed();
        }

        internal void ApplyFontChange(string key, Action<SS.IFont> change)
        {
            foreach (var cell in Cells(_kind == RangeKind.Cells))
                cell.CellStyle = Wb.Styles.DeriveFont(cell.CellStyle, key, change);
            ApplyDefaultStyles(baseStyle => Wb.Styles.DeriveFont(baseStyle, key, change));
            Wb.Changed();
        }

        private void ApplyDefaultStyles(Func<ICellStyle, ICellStyle> derive)
        {
            if (_kind == RangeKind.Rows)
            {
                for (int r = _area.R1; r <= _area.R2; r++)
                {
                    var row = Sheet.GetRow(r - 1) ?? Sheet.CreateRow(r - 1);
                    row.RowStyle = derive(row.IsFormatted ? row.RowStyle : null);
                }
            }
            else if (_kind == RangeKind.Columns)
            {
                for (int c = _area.C1; c <= _area.C2; c++)
                    Sheet.SetDefaultColumnStyle(c - 1, derive(Sheet.GetColumnStyle(c - 1)));
            }
        }

        // --- values --------------------------------------------------------------------------------------------

        public object Value
        {
            get
            {
                if (IsSingleCell)
                    return ReadValue(FirstCell);
                int lastRow = _kind == RangeKind.Columns ? Math.Min(_area.R2, Sheet.LastRowNum + 1) : _area.R2;
                int lastColumn = _area.C2;
                if (_kind == RangeKind.Rows)
                    lastColumn = Math.Min(_area.C2, Math.Max(_area.C1, Rows().Select(r => (int)r.LastCellNum).DefaultIfEmpty(0).Max()));
                int rows = Math.Max(lastRow - _area.R1 + 1, 1), columns = Math.Max(lastColumn - _area.C1 + 1, 1);
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { rows, columns }, new[] { 1, 1 });
                for (int r = 0; r < rows; r++)
                for (int c = 0; c < columns; c++)
                    values[r + 1, c + 1] = ReadValue(_ws.GetCell(_area.R1 + r, _area.C1 + c, false));
                return values;
            }
            set
            {
                if (value is Array array && array.Rank == 2)
                {
                    int r0 = array.GetLowerBound(0), c0 = array.GetLowerBound(1);
                    int rows = Math.Min(array.GetLength(0), _area.Rows), columns = Math.Min(array.GetLength(1), _area.Columns);
                    for (int r = 0; r < rows; r++)
                    for (int c = 0; c < columns; c++)
                        WriteValue(_ws.GetCell(_area.R1 + r, _area.C1 + c, true), array.GetValue(r0 + r, c0 + c));
                }
                else if (value is Array line && line.Rank == 1 && !(value is byte[]))
                {
                    // A one-dimensional array is a row, as in Excel.
                    int b = line.GetLowerBound(0), columns = Math.Min(line.Length, _area.Columns);
                    for (int c = 0; c < columns; c++)
                        WriteValue(_ws.GetCell(_area.R1, _area.C1 + c, true), line.GetValue(b + c));
                }
                else
                {
                    foreach (var cell in ValueCells().ToList())
                        WriteValue(cell, value);
                }
                Wb.Changed();
            }
        }

        public double NumericValue
        {
            get
            {
                var v = IsSingleCell ? Value : ReadValue(FirstCell);
                if (v is double d)
                    return d;
                if (v is DateTime dt)
                    return DateUtil.GetExcelDate(dt);
                if (v is bool b)
                    return b ? 1 : 0;
                return 0;
            }
            set => Value = value;
        }

        public string StringValue
        {
            get
            {
                var cell = FirstCell;
                if (cell == null)
                    return "";
                try
                {
                    return Wb.Formatter.FormatCellValue(cell, Wb.Evaluator) ?? "";
                }
                catch (Exception)
                {
                    return Wb.Formatter.FormatCellValue(cell) ?? "";
                }
            }
            set
            {
                foreach (var cell in ValueCells().ToList())
                {
                    if (cell.CellType == CellType.Formula)
                        cell.SetBlank();
                    if (string.IsNullOrEmpty(value))
                        cell.SetBlank();
                    else
                        cell.SetCellValue(Limit(value));
                }
                Wb.Changed();
            }
        }

        private object ReadValue(ICell cell)
        {
            if (cell == null)
                return null;
            var type = cell.CellType;
            if (type == CellType.Formula)
            {
                try
                {
                    var result = Wb.Evaluator.Evaluate(cell);
                    if (result == null)
                        return null;
                    switch (result.CellType)
                    {
                        case CellType.Numeric: return NumberOrDate(cell, result.NumberValue);
                        case CellType.String: return result.StringValue;
                        case CellType.Boolean: return result.BooleanValue;
                        // An error reads as its text, such as "#DIV/0!", in this stub; Excel's COM
                        // Value gives an Int32 error code for such a cell.
                        case CellType.Error: return FormulaError.ForInt(result.ErrorValue).String;
                        default: return null;
                    }
                }
                catch (Exception)
                {
                    // A formula NPOI cannot evaluate falls back to the result stored with the
                    // cell, which may be stale, where Excel calculates it.
                    type = cell.CachedFormulaResultType;
                }
            }
            switch (type)
            {
                case CellType.Numeric: return NumberOrDate(cell, cell.NumericCellValue);
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                case CellType.Error: return FormulaError.ForInt(cell.ErrorCellValue).String;
                default: return null;
            }
        }

        private static object NumberOrDate(ICell cell, double number)
        {
            if (DateUtil.IsValidExcelDate(number) && cell.CellStyle != null &&
                DateUtil.IsADateFormat(cell.CellStyle.DataFormat, cell.CellStyle.GetDataFormatString()))
                return DateUtil.GetJavaDate(number, cell.Sheet.Workbook.IsDate1904());
            return number;
        }

        private static string Limit(string text) => text.Length > 32767 ? text.Substring(0, 32767) : text;

        private void WriteValue(ICell cell, object value)
        {
            if (cell.CellType == CellType.Formula)
                cell.SetBlank();
            switch (value)
            {
                case null:
                    cell.SetBlank();
                    break;
                case string s:
                    if (s.Length == 0)
                        cell.SetBlank();
                    else if (s.Length > 1 && s[0] == '=' && TrySetFormula(cell, s.Substring(1)))
                        break;
                    else
                        cell.SetCellValue(Limit(s));
                    break;
                case DateTime d:
                    cell.SetCellValue(d);
                    // As Excel does with a date put into a cell of the general format.
                    if (cell.CellStyle == null || cell.CellStyle.DataFormat == 0)
                        cell.CellStyle = Wb.Styles.Derive(cell.CellStyle, "fmt:dd.mm.yyyy",
                            st => st.DataFormat = Wb.Book.CreateDataFormat().GetFormat("dd.mm.yyyy"));
                    break;
                case bool b:
                    cell.SetCellValue(b);
                    break;
                case char ch:
                    cell.SetCellValue(ch.ToString());
                    break;
                case double _:
                case float _:
                case decimal _:
                case int _:
                case long _:
                case short _:
                case byte _:
                case uint _:
                case ulong _:
                case ushort _:
                case sbyte _:
                    var number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    if (double.IsNaN(number) || double.IsInfinity(number))
                        cell.SetCellErrorValue(FormulaError.NUM.Code);
                    else
                        cell.SetCellValue(number);
                    break;
                default:
                    cell.SetCellValue(Limit(value.ToString()));
                    break;
            }
        }

        /// <summary>Text beginning with "=" is a formula, as typed into Excel; text that does not parse stays text.</summary>
        private static bool TrySetFormula(ICell cell, string formula)
        {
            try
            {
                cell.SetCellFormula(formula);
                return true;
            }
            catch (Exception)
            {
                cell.SetBlank();
                return false;
            }
        }

        // --- formats -------------------------------------------------------------------------------------------

        public string NumberFormat
        {
            get => FirstStyle.GetDataFormatString() ?? "General";
            set
            {
                var format = string.IsNullOrEmpty(value) ? "General" : value;
                ApplyStyle("fmt:" + format, st => st.DataFormat = Wb.Book.CreateDataFormat().GetFormat(format));
            }
        }

        public IRangeFont Font => new NpoiFont(this);

        public IRangeBorders Borders => new NpoiBorders(this);

        public HorizontalAllignment HorizontalAlignment
        {
            get
            {
                switch (FirstStyle.Alignment)
                {
                    case SS.HorizontalAlignment.Left: return HorizontalAllignment.Left;
                    case SS.HorizontalAlignment.Center:
                    case SS.HorizontalAlignment.CenterSelection: return HorizontalAllignment.Center;
                    case SS.HorizontalAlignment.Right: return HorizontalAllignment.Right;
                    case SS.HorizontalAlignment.Justify:
                    case SS.HorizontalAlignment.Distributed: return HorizontalAllignment.Justify;
                    default: return HorizontalAllignment.General;
                }
            }
            set
            {
                SS.HorizontalAlignment a;
                switch (value)
                {
                    case HorizontalAllignment.Left: a = SS.HorizontalAlignment.Left; break;
                    case HorizontalAllignment.Center: a = SS.HorizontalAlignment.Center; break;
                    case HorizontalAllignment.Right: a = SS.HorizontalAlignment.Right; break;
                    case HorizontalAllignment.Justify: a = SS.HorizontalAlignment.Justify; break;
                    default: a = SS.HorizontalAlignment.General; break;
                }
                ApplyStyle("ha:" + a, st => st.Alignment = a);
            }
        }

        public VerticalAllignment VerticalAlignment
        {
            get
            {
                switch (FirstStyle.VerticalAlignment)
                {
                    case SS.VerticalAlignment.Top: return VerticalAllignment.Top;
                    case SS.VerticalAlignment.Center: return VerticalAllignment.Center;
                    case SS.VerticalAlignment.Justify:
                    case SS.VerticalAlignment.Distributed: return VerticalAllignment.Justify;
                    default: return VerticalAllignment.Bottom;
                }
            }
            set
            {
                SS.VerticalAlignment a;
                switch (value)
                {
                    case VerticalAllignment.Top: a = SS.VerticalAlignment.Top; break;
                    case VerticalAllignment.Center: a = SS.VerticalAlignment.Center; break;
                    case VerticalAllignment.Justify: a = SS.VerticalAlignment.Justify; break;
                    default: a = SS.VerticalAlignment.Bottom; break;
                }
                ApplyStyle("va:" + a, st => st.VerticalAlignment = a);
            }
        }

        public bool WrapText
        {
            get => FirstStyle.WrapText;
            set => ApplyStyle("wrap:" + value, st => st.WrapText = value);
        }

        internal ICellStyle StyleAt(int row, int column)
        {
            var cell = _ws.GetCell(row, column, false);
            if (cell != null)
                return cell.CellStyle;
            return row == _area.R1 && column == _area.C1 ? FirstStyle : Wb.Book.GetCellStyleAt(0);
        }

        internal CellArea Area => _area;

        internal RangeKind Kind => _kind;

        internal NpoiWorksheet Worksheet => _ws;

        internal SS.IWorkbook Book => Wb.Book;

        // --- merging, sizes ------------------------------------------------------------------------------------

        public bool CellsMerged
        {
            get
            {
                var a = ToAddress(_area);
                return Sheet.MergedRegions.Any(m => m.IsInRange(a.FirstRow, a.FirstColumn) &&
                                                    m.FirstRow <= a.FirstRow && a.LastRow <= m.LastRow &&
                                                    m.FirstColumn <= a.FirstColumn && a.LastColumn <= m.LastColumn);
            }
            set
            {
                RemoveMergedRegions(_area);
                if (value && !IsSingleCell)
                {
                    // As Excel merges: only the first cell's value stays.
                    foreach (var cell in Cells(false).ToList())
                    {
                        if (cell.RowIndex != _area.R1 - 1 || cell.ColumnIndex != _area.C1 - 1)
                            cell.SetBlank();
                    }
                    Sheet.AddMergedRegion(ToAddress(_area));
                }
                Wb.Changed();
            }
        }

        private static CellRangeAddress ToAddress(CellArea a) => new CellRangeAddress(a.R1 - 1, a.R2 - 1, a.C1 - 1, a.C2 - 1);

        private void RemoveMergedRegions(CellArea area)
        {
            var indexes = new List<int>();
            for (int i = 0; i < Sheet.NumMergedRegions; i++)
            {
                var m = Sheet.GetMergedRegion(i);
                if (new CellArea(m.FirstRow + 1, m.FirstColumn + 1, m.LastRow + 1, m.LastColumn + 1).Intersects(area))
                    indexes.Add(i);
            }
            if (indexes.Count > 0)
                Sheet.RemoveMergedRegions(indexes);
        }

        public double RowHeight
        {
            get
            {
                var row = Sheet.GetRow(_area.R1 - 1);
                if (row == null)
                    return Sheet.DefaultRowHeightInPoints;
                return row.ZeroHeight ? 0 : row.HeightInPoints;
            }
            set
            {
                int last = _kind == RangeKind.Columns ? Math.Min(_area.R2, Sheet.LastRowNum + 1) : _area.R2;
                for (int r = _area.R1; r <= last; r++)
                {
                    var row = Sheet.GetRow(r - 1) ?? Sheet.CreateRow(r - 1);
                    if (value <= 0)
                    {
                        row.ZeroHeight = true;
                    }
                    else
                    {
                        row.ZeroHeight = false;
                        row.HeightInPoints = (float)Math.Min(value, 409);
                    }
                }
                Wb.Changed();
            }
        }

        public double ColumnWidth
        {
            get => GetColumnWidth(_area.C1);
            set
            {
                for (int c = _area.C1; c <= _area.C2; c++)
                    SetColumnWidth(c, value);
                Wb.Changed();
            }
        }

        /// <summary>Excel's column width: characters of the default font, without the cell's padding.</summary>
        private double GetColumnWidth(int column)
        {
            if (Sheet.IsColumnHidden(column - 1))
                return 0;
            double stored = Sheet.GetColumnWidth(column - 1) / 256.0;
            // The digit width is fixed at 7 pixels whatever the workbook's default font, while
            // Excel takes the digit width of the workbook's own default font, so widths differ for
            // other fonts.
            double pixels = stored * DigitWidth;
            if (Math.Abs(stored - Sheet.DefaultColumnWidth) < 1e-9)
            {
                // A column without a width of its own. Open XML keeps the default as Excel shows it (8.43); the
                // binary format keeps characters (8), which Excel pads and rounds up to 8 pixels.
                if (Wb.IsOpenXml)
                    return Math.Round(Sheet.DefaultColumnWidth, 2);
                pixels = Math.Ceiling((Sheet.DefaultColumnWidth * DigitWidth + 5) / 8) * 8;
            }
            double width = Math.Truncate((pixels - 5) / DigitWidth * 100 + 0.5) / 100;
            return Math.Max(width, 0);
        }

        private void SetColumnWidth(int column, double width)
        {
            if (width <= 0)
            {
                Sheet.SetColumnHidden(column - 1, true);
                return;
            }
            width = Math.Min(width, 255);
            double stored = Math.Truncate((width * DigitWidth + 5) / DigitWidth * 256) / 256;
            Sheet.SetColumnHidden(column - 1, false);
            Sheet.SetColumnWidth(column - 1, Math.Min(stored * 256, 255 * 256));
        }

        // --- actions -------------------------------------------------------------------------------------------

        public void CopyTo(IRange destination)
        {
            var dest = destination as NpoiRange
                       ?? throw new ArgumentException("Диапазон назначения не из этой программы", nameof(destination));
            var source = _area;
            if (_kind == RangeKind.Rows)
                source.C2 = Math.Max(1, Rows().Select(r => (int)r.LastCellNum).DefaultIfEmpty(0).Max());
            if (_kind == RangeKind.Columns)
                source.R2 = Math.Max(1, Sheet.LastRowNum + 1);
            int dr = dest._area.R1 - source.R1, dc = dest._area.C1 - source.C1;
            var target = new CellArea(source.R1 + dr, source.C1 + dc, source.R2 + dr, source.C2 + dc);
            if (target.R2 > dest.Wb.MaxRow || target.C2 > dest.Wb.MaxColumn)
                throw new ArgumentException("Копия не помещается на лист", nameof(destination));

            // Read everything first: source and destination may overlap.
            var cells = new List<(int Row, int Column, CellSnapshot Value)>();
            for (int r = source.R1; r <= source.R2; r++)
            {
                var row = Sheet.GetRow(r - 1);
                if (row == null)
                    continue;
                foreach (var cell in row.Cells)
                {
                    if (cell.ColumnIndex + 1 >= source.C1 && cell.ColumnIndex + 1 <= source.C2)
                        cells.Add((r, cell.ColumnIndex + 1, new CellSnapshot(cell)));
                }
            }
            var heights = new List<(int Row, short Height, bool Zero, ICellStyle Style)>();
            if (_kind == RangeKind.Rows)
            {
                for (int r = source.R1; r <= source.R2; r++)
                {
                    var row = Sheet.GetRow(r - 1);
                    if (row != null)
                        heights.Add((r, row.Height, row.ZeroHeight, row.IsFormatted ? row.RowStyle : null));
                }
            }
            var merged = Sheet.MergedRegions
                .Select(m => new CellArea(m.FirstRow + 1, m.FirstColumn + 1, m.LastRow + 1, m.LastColumn + 1))
                .Where(source.Contains).ToList();

            var destSheet = dest.Sheet;
            int destIndex = dest.Book.GetSheetIndex(destSheet);
            bool sameBook = ReferenceEquals(dest.Book, Book);
            var styleMap = new Dictionary<short, ICellStyle>();
            ICellStyle MapStyle(ICellStyle style)
            {
                if (sameBook || style == null)
                    return style;
                if (!styleMap.TryGetValue(style.Index, out var mapped))
                {
                    mapped = dest.Book.CreateCellStyle();
                    mapped.CloneStyleFrom(style);
                    styleMap[style.Index] = mapped;
                }
                return mapped;
            }

            dest.RemoveMergedRegions(target);
            for (int r = target.R1; r <= target.R2; r++)
            {
                var row = destSheet.GetRow(r - 1);
                if (row == null)
                    continue;
                foreach (var cell in row.Cells.Where(c => c.ColumnIndex + 1 >= target.C1 && c.ColumnIndex + 1 <= target.C2).ToList())
                    row.RemoveCell(cell);
            }
            foreach (var (r, c, snapshot) in cells)
            {
                var row = destSheet.GetRow(r + dr - 1) ?? destSheet.CreateRow(r + dr - 1);
                var cell = row.CreateCell(c + dc - 1);
                cell.CellStyle = MapStyle(snapshot.Style);
                string formula = null;
                // Across workbooks no formula is carried over: the cell gets the formula's last
                // result, where Excel's paste keeps the formula.
                if (snapshot.Formula != null && sameBook)
                    formula = FormulaShifting.Shift(Book, destIndex, snapshot.Formula, dr, dc);
                snapshot.WriteTo(cell, formula);
            }
            foreach (var (r, height, zero, style) in heights)
            {
                var row = destSheet.GetRow(r + dr - 1) ?? destSheet.CreateRow(r + dr - 1);
                row.Height = height;
                row.ZeroHeight = zero;
                if (style != null)
                    row.RowStyle = MapStyle(style);
            }
            foreach (var m in merged)
                destSheet.AddMergedRegion(new CellRangeAddress(m.R1 + dr - 1, m.R2 + dr - 1, m.C1 + dc - 1, m.C2 + dc - 1));
            dest.Wb.Changed();
        }

        public void Activate()
        {
            // Selecting, as in Excel, is no change that needs saving.
            Sheet.ActiveCell = new CellAddress(_area.R1 - 1, _area.C1 - 1);
        }

        public void AutoFitWidth()
        {
            int lastColumn = _area.C2;
            if (_kind == RangeKind.Rows)
                lastColumn = Math.Max(_area.C1, Rows().Select(r => (int)r.LastCellNum).DefaultIfEmpty(0).Max());
            var merged = Sheet.MergedRegions.Where(m => m.FirstColumn != m.LastColumn).ToList();
            double defaultPoints = Wb.Book.GetFontAt(0).FontHeightInPoints;
            for (int c = _area.C1; c <= lastColumn; c++)
            {
                double widest = 0;
                foreach (IRow row in Sheet)
                {
                    if (row.RowNum + 1 < _area.R1 || row.RowNum + 1 > _area.R2)
                        continue;
                    var cell = row.GetCell(c - 1);
                    if (cell == null || merged.Any(m => m.IsInRange(cell.RowIndex, cell.ColumnIndex)))
                        continue;
                    string text;
                    try
                    {
                        text = Wb.Formatter.FormatCellValue(cell, Wb.Evaluator);
                    }
                    catch (Exception)
                    {
                        text = Wb.Formatter.FormatCellValue(cell);
                    }
                    if (string.IsNullOrEmpty(text))
                        continue;
                    var font = cell.CellStyle.GetFont(Wb.Book);
                    double scale = font.FontHeightInPoints / defaultPoints * (font.IsBold ? 1.1 : 1.0);
                    // Width is estimated from the longest line's character count, scaled by font
                    // size and by 1.1 for bold, where Excel's AutoFit measures the rendered text.
                    int longest = text.Split('\n').Max(line => line.Length);
                    widest = Math.Max(widest, longest * scale + 1);
                }
                if (widest > 0)
                    SetColumnWidth(c, widest);
            }
            Wb.Changed();
        }

        public void AutoFilter()
        {
            var area = _area;
            if (_kind != RangeKind.Cells || IsSingleCell)
            {
                // The table whose header is the first row: the header's filled columns, down to the last row.
                var header = Sheet.GetRow(_area.R1 - 1);
                if (header == null || header.LastCellNum <= 0)
                    return;
                var filled = header.Cells.Where(cell => cell.CellType != CellType.Blank).Select(cell => cell.ColumnIndex + 1).ToList();
                if (filled.Count == 0)
                    return;
                area = new CellArea(_area.R1, filled.Min(), Math.Max(_area.R1, Sheet.LastRowNum + 1), filled.Max());
            }
            Sheet.SetAutoFilter(ToAddress(area));
            Wb.Changed();
        }
    }

    /// <summary>A cell's content and style, read before cells are overwritten.</summary>
    internal sealed class CellSnapshot
    {
        private readonly CellType _type;
        private readonly double _number;
        private readonly string _text;
        private readonly bool _bool;
        private readonly byte _error;
        private readonly CellType _cachedType;

        public CellSnapshot(ICell cell)
        {
            Style = cell.CellStyle;
            _type = cell.CellType;
            var valueType = _type;
            if (_type == CellType.Formula)
            {
                Formula = cell.CellFormula;
                valueType = _cachedType = cell.CachedFormulaResultType;
            }
            switch (valueType)
            {
                case CellType.Numeric: _number = cell.NumericCellValue; break;
                case CellType.String: _text = cell.StringCellValue; break;
                case CellType.Boolean: _bool = cell.BooleanCellValue; break;
                case CellType.Error: _error = cell.ErrorCellValue; break;
            }
        }

        public ICellStyle Style { get; }
        public string Formula { get; }

        /// <summary>Writes the content; a formula as shiftedFormula when given, else its last result.</summary>
        public void WriteTo(ICell cell, string shiftedFormula)
        {
            var type = _type;
            if (type == CellType.Formula)
            {
                if (shiftedFormula != null)
                {
                    try
                    {
                        cell.SetCellFormula(shiftedFormula);
                        return;
                    }
                    catch (Exception)
                    {
                        cell.SetBlank();
                    }
                }
                type = _cachedType;
            }
            switch (type)
            {
                case CellType.Numeric: cell.SetCellValue(_number); break;
                case CellType.String: cell.SetCellValue(_text); break;
                case CellType.Boolean: cell.SetCellValue(_bool); break;
                case CellType.Error: cell.SetCellErrorValue(_error); break;
            }
        }
    }

    internal sealed class NpoiFont : IRangeFont
    {
        private readonly NpoiRange _range;

        public NpoiFont(NpoiRange range)
        {
            _range = range;
        }

        private SS.IFont First => _range.StyleAt(_range.FirstRow, _range.FirstColumn).GetFont(_range.Book);

        private void Change(string key, Action<SS.IFont> change) => _range.ApplyFontChange(key, change);

        public bool Bold
        {
            get => First.IsBold;
            set => Change("bold:" + value, f => f.IsBold = value);
        }

        public bool Italic
        {
            get => First.IsItalic;
            set => Change("italic:" + value, f => f.IsItalic = value);
        }

        public UnderlineStyle Underline
        {
            get
            {
                switch (First.Underline)
                {
                    case FontUnderlineType.None: return UnderlineStyle.UnderlineStyleNone;
                    case FontUnderlineType.Double:
                    case FontUnderlineType.DoubleAccounting: return UnderlineStyle.UnderlineStyleDouble;
                    default: return UnderlineStyle.UnderlineStyleSingle;
                }
            }
            set
            {
                var u = value == UnderlineStyle.UnderlineStyleNone ? FontUnderlineType.None
                    : value == UnderlineStyle.UnderlineStyleDouble ? FontUnderlineType.Double
                    : FontUnderlineType.Single;
                Change("underline:" + u, f => f.Underline = u);
            }
        }

        public double Size
        {
            get => First.FontHeightInPoints;
            set => Change("size:" + value.ToString(CultureInfo.InvariantCulture), f => f.FontHeightInPoints = value);
        }

        public int Color
        {
            get => CellStyles.RgbToArgb(CellStyles.FontRgb(_range.Book, First));
            set => Change("color:" + value, f => CellStyles.SetFontRgb(_range.Book, f, CellStyles.ArgbToRgb(value)));
        }
    }

    internal sealed class NpoiBorders : IRangeBorders
    {
        private readonly NpoiRange _range;

        public NpoiBorders(NpoiRange range)
        {
            _range = range;
        }

        private BorderLine Line(ICellStyle style, BorderEdge edge)
        {
            var line = edge == BorderEdge.Top ? style.BorderTop : edge == BorderEdge.Bottom ? style.BorderBottom
                : edge == BorderEdge.Left ? style.BorderLeft : style.BorderRight;
            return CellStyles.FromNpoi(line, CellStyles.BorderRgb(_range.Book, style, edge));
        }

        public BorderLine Bottom
        {
            get => Line(_range.StyleAt(_range.Area.R2, _range.FirstColumn), BorderEdge.Bottom);
            set
            {
                var lastRow = new NpoiRange(_range.Worksheet, new CellArea(_range.Area.R2, _range.Area.C1, _range.Area.R2, _range.Area.C2),
                    _range.Kind == RangeKind.Rows ? RangeKind.Rows : RangeKind.Cells);
                var line = CellStyles.ToNpoi(value);
                var rgb = value == null ? null : CellStyles.ArgbToRgb(value.Color);
                lastRow.ApplyStyle($"border-bottom:{line}:{value?.Color}",
                    st => CellStyles.SetBorder(_range.Book, st, BorderEdge.Bottom, line, rgb));
            }
        }

        public BorderLine All
        {
            get
            {
                var style = _range.StyleAt(_range.FirstRow, _range.FirstColumn);
                var lines = new[] { BorderEdge.Top, BorderEdge.Bottom, BorderEdge.Left, BorderEdge.Right }.Select(e => Line(style, e)).ToList();
                return lines.All(l => l.Style == lines[0].Style && l.Weight == lines[0].Weight && l.Color == lines[0].Color) ? lines[0] : null;
            }
            set
            {
                var line = CellStyles.ToNpoi(value);
                var rgb = value == null ? null : CellStyles.ArgbToRgb(value.Color);
                _range.ApplyStyle($"border-all:{line}:{value?.Color}", st =>
                {
                    foreach (BorderEdge edge in Enum.GetValues(typeof(BorderEdge)))
                        CellStyles.SetBorder(_range.Book, st, edge, line, rgb);
                });
            }
        }
    }
}
