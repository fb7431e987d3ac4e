// Stand-in support for the host's Excel wrapper (TelnoVik.KZ.OfficeInterop): moving a formula's relative
// references when cells are copied, as Excel's paste does.
using System;
using NPOI.HSSF.UserModel;
using NPOI.SS.Formula;
using NPOI.SS.Formula.PTG;
using NPOI.XSSF.UserModel;
using SS = NPOI.SS.UserModel;

namespace TelnoVik.KZ.OfficeInterop
{
    internal static class FormulaShifting
    {
        /// <summary>The formula with relative references moved by rows/columns; null when it cannot be moved.</summary>
        public static string Shift(SS.IWorkbook wb, int sheetIndex, string formula, int rows, int columns)
        {
            if (rows == 0 && columns == 0)
                return formula;
            try
            {
                IFormulaParsingWorkbook parsing;
                IFormulaRenderingWorkbook rendering;
                if (wb is HSSFWorkbook)
                {
                    var e = HSSFEvaluationWorkbook.Create(wb);
                    parsing = e;
                    rendering = e;
                }
                else
                {
                    var e = XSSFEvaluationWorkbook.Create(wb);
                    parsing = e;
                    rendering = e;
                }
                int maxRow = wb.SpreadsheetVersion.LastRowIndex, maxCol = wb.SpreadsheetVersion.LastColumnIndex;
                var ptgs = FormulaParser.Parse(formula, parsing, FormulaType.Cell, sheetIndex);
                foreach (var ptg in ptgs)
                {
                    if (ptg is RefPtgBase r)
                    {
                        if (r.IsRowRelative)
                            r.Row += rows;
                        if (r.IsColRelative)
                            r.Column += columns;
                        // A reference moved off the sheet makes this whole method give null, so
                        // the copy in CopyTo keeps the cell's last result; Excel's paste keeps the
                        // formula and writes #REF! in place of that reference.
                        if (r.Row < 0 || r.Row > maxRow || r.Column < 0 || r.Column > maxCol)
                            return null;
                    }
                    else if (ptg is AreaPtgBase a)
                    {
                        bool wholeColumns = a.FirstRow == 0 && a.LastRow == maxRow;
                        bool wholeRows = a.FirstColumn == 0 && a.LastColumn == maxCol;
                        if (!wholeColumns)
                        {
                            if (a.IsFirstRowRelative)
                                a.FirstRow += rows;
                            if (a.IsLastRowRelative)
                                a.LastRow += rows;
                        }
                        if (!wholeRows)
                        {
                            if (a.IsFirstColRelative)
                                a.FirstColumn += columns;
                            if (a.IsLastColRelative)
                                a.LastColumn += columns;
                        }
                        if (a.FirstRow < 0 || a.LastRow > maxRow || a.FirstColumn < 0 || a.LastColumn > maxCol)
                            return null;
                    }
                }
                return FormulaRenderer.ToFormulaString(rendering, ptgs);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
