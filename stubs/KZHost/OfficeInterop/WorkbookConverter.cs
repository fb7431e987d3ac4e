// Stand-in support for the host's Excel wrapper (TelnoVik.KZ.OfficeInterop): a copy of a workbook in the other
// file format (binary .xls <-> Open XML .xlsx), for saving under an extension of the other format.
using System;
using System.Collections.Generic;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using SS = NPOI.SS.UserModel;

namespace TelnoVik.KZ.OfficeInterop
{
    internal static class WorkbookConverter
    {
        /// <summary>
        /// Sheets with their cells (values, formulas, styles), merged areas, column widths, row heights, page setup,
        /// page breaks and visibility. writeNames writes the defined names once the sheets exist and before the
        /// formulas (which may use them). Cells beyond the target's size are left out.
        /// </summary>
        public static SS.IWorkbook Convert(SS.IWorkbook src, bool toOpenXml, Action<SS.IWorkbook> writeNames)
        {
            SS.IWorkbook dst = toOpenXml ? (SS.IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            var styles = new Dictionary<short, ICellStyle>();
            var fonts = new Dictionary<short, SS.IFont>();
            int maxRow = dst.SpreadsheetVersion.MaxRows, maxCol = dst.SpreadsheetVersion.MaxColumns;
            var format = dst.CreateDataFormat();

            ICellStyle MapStyle(ICellStyle s)
            {
                if (s == null)
                    return null;
                if (styles.TryGetValue(s.Index, out var mapped))
                    return mapped;
                mapped = s.Index == 0 ? dst.GetCellStyleAt(0) : dst.CreateCellStyle();
                mapped.Alignment = s.Alignment;
                mapped.VerticalAlignment = s.VerticalAlignment;
                mapped.WrapText = s.WrapText;
                mapped.Indention = s.Indention;
                mapped.Rotation = s.Rotation;
                mapped.ShrinkToFit = s.ShrinkToFit;
                mapped.IsLocked = s.IsLocked;
                mapped.IsHidden = s.IsHidden;
                mapped.DataFormat = format.GetFormat(s.GetDataFormatString() ?? "General");
                foreach (BorderEdge edge in Enum.GetValues(typeof(BorderEdge)))
                {
                    var line = edge == BorderEdge.Top ? s.BorderTop : edge == BorderEdge.Bottom ? s.BorderBottom
                        : edge == BorderEdge.Left ? s.BorderLeft : s.BorderRight;
                    CellStyles.SetBorder(dst, mapped, edge, line, CellStyles.BorderRgb(src, s, edge));
                }
                mapped.FillPattern = s.FillPattern;
                var fill = CellStyles.FillRgb(src, s);
                if (fill != null && s.FillPattern != FillPattern.NoFill)
                    CellStyles.SetFillRgb(dst, mapped, fill);
                var font = s.GetFont(src);
                if (!fonts.TryGetValue(font.Index, out var f))
                {
                    f = dst.CreateFont();
                    CellStyles.CopyFont(src, font, dst, f);
                    fonts[font.Index] = f;
                }
                mapped.SetFont(f);
                styles[s.Index] = mapped;
                return mapped;
            }

            for (int i = 0; i < src.NumberOfSheets; i++)
                dst.CreateSheet(src.GetSheetName(i));
            writeNames(dst);
            for (int i = 0; i < src.NumberOfSheets; i++)
            {
                var ss = src.GetSheetAt(i);
                var ds = dst.GetSheetAt(i);
                ds.DefaultRowHeight = ss.DefaultRowHeight;
                ds.DisplayGridlines = ss.DisplayGridlines;
                int lastColumn = 0;
                foreach (IRow row in ss)
                    lastColumn = Math.Max(lastColumn, row.LastCellNum);
                for (int c = 0; c < Math.Min(lastColumn + 16, maxCol); c++)
                {
                    ds.SetColumnWidth(c, ss.GetColumnWidth(c));
                    if (ss.IsColumnHidden(c))
                        ds.SetColumnHidden(c, true);
                    var cs = ss.GetColumnStyle(c);
                    if (cs != null && cs.Index != 0)
                        ds.SetDefaultColumnStyle(c, MapStyle(cs));
                }
                foreach (IRow row in ss)
                {
                    if (row.RowNum >= maxRow)
                        continue;
                    var dr = ds.CreateRow(row.RowNum);
                    dr.Height = row.Height;
                    dr.ZeroHeight = row.ZeroHeight;
                    if (row.IsFormatted && row.RowStyle != null)
                        dr.RowStyle = MapStyle(row.RowStyle);
                    foreach (var cell in row.Cells)
                    {
                        if (cell.ColumnIndex >= maxCol)
                            continue;
                        var dc = dr.CreateCell(cell.ColumnIndex);
                        dc.CellStyle = MapStyle(cell.CellStyle);
                        CopyValue(cell, dc);
                    }
                }
                foreach (var region in ss.MergedRegions)
                {
                    if (region.LastRow < maxRow && region.LastColumn < maxCol)
                        ds.AddMergedRegion(region.Copy());
                }
                var sp = ss.PrintSetup;
                var dp = ds.PrintSetup;
                dp.Landscape = sp.Landscape;
                dp.PaperSize = sp.PaperSize;
                dp.Scale = sp.Scale;
                dp.FitWidth = sp.FitWidth;
                dp.FitHeight = sp.FitHeight;
                ds.FitToPage = ss.FitToPage;
                foreach (MarginType m in new[] { MarginType.TopMargin, MarginType.BottomMargin, MarginType.LeftMargin, MarginType.RightMargin, MarginType.HeaderMargin, MarginType.FooterMargin })
                    ds.SetMargin(m, ss.GetMargin(m));
                foreach (var b in ss.RowBreaks)
                    ds.SetRowBreak(b);
                if (src.IsSheetHidden(i))
                    dst.SetSheetHidden(i, SheetState.Hidden);
            }
            if (src.NumberOfSheets > 0)
            {
                dst.SetActiveSheet(src.ActiveSheetIndex);
                dst.SetSelectedTab(src.ActiveSheetIndex);
            }
            return dst;
        }

        private static void CopyValue(ICell from, ICell to)
        {
            switch (from.CellType)
            {
                case CellType.Numeric:
                    to.SetCellValue(from.NumericCellValue);
                    break;
                case CellType.String:
                    to.SetCellValue(from.StringCellValue);
                    break;
                case CellType.Boolean:
                    to.SetCellValue(from.BooleanCellValue);
                    break;
                case CellType.Error:
                    to.SetCellErrorValue(from.ErrorCellValue);
                    break;
                case CellType.Formula:
                    try
                    {
                        to.SetCellFormula(from.CellFormula);
                    }
                    catch (Exception)
                    {
                        // A formula the other format cannot hold keeps its last result.
                        switch (from.CachedFormulaResultType)
                        {
                            case CellType.Numeric: to.SetCellValue(from.NumericCellValue); break;
                            case CellType.String: to.SetCellValue(from.StringCellValue); break;
                            case CellType.Boolean: to.SetCellValue(from.BooleanCellValue); break;
                        }
                    }
                    break;
            }
        }
    }
}
