// Stand-in support for the host's Excel wrapper (TelnoVik.KZ.OfficeInterop): the workbook's defined names
// (and print areas) kept by the wrapper while it works, following inserted and deleted rows and columns and
// copied, renamed and deleted sheets as Excel does, and written back into the file's names on saving.
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.SS.UserModel;
using SS = NPOI.SS.UserModel;

namespace TelnoVik.KZ.OfficeInterop
{
    internal sealed class DefinedName
    {
        public string Name;
        /// <summary>The sheet the name belongs to; null for a name of the whole workbook.</summary>
        public ISheet Scope;
        /// <summary>The sheet the name refers to.</summary>
        public ISheet Sheet;
        public CellArea Area;
        /// <summary>False once all its cells are deleted (Excel shows #REF!); such a name is not written back.</summary>
        public bool Valid = true;
        public bool IsPrintArea;
        /// <summary>The file's name this one was read from or last written to.</summary>
        public IName Handle;
    }

    internal sealed class WorkbookNames
    {
        private static readonly string[] BuiltInNames =
        {
            "Consolidate_Area", "Auto_Open", "Auto_Close", "Extract", "Database", "Criteria", "Print_Area",
            "Print_Titles", "Recorder", "Data_Form", "Auto_Activate", "Auto_Deactivate", "Sheet_Title", "_FilterDatabase"
        };

        private readonly List<DefinedName> _names = new List<DefinedName>();
        private readonly int _maxRow;
        private readonly int _maxColumn;

        /// <summary>Reads the names that refer to one area of one sheet; other names are left as they are in the file.</summary>
        public WorkbookNames(SS.IWorkbook wb)
        {
            _maxRow = wb.SpreadsheetVersion.MaxRows;
            _maxColumn = wb.SpreadsheetVersion.MaxColumns;
            foreach (var n in wb.GetAllNames())
            {
                if (n == null || n.IsDeleted || n.IsFunctionName)
                    continue;
                var plain = n.NameName.StartsWith("_xlnm.", StringComparison.OrdinalIgnoreCase) ? n.NameName.Substring(6) : n.NameName;
                bool printArea = string.Equals(plain, "Print_Area", StringComparison.OrdinalIgnoreCase);
                if (!printArea && (n.NameName.StartsWith("_xlnm.", StringComparison.OrdinalIgnoreCase)
                                   || BuiltInNames.Contains(plain, StringComparer.OrdinalIgnoreCase)))
                    continue;
                string formula;
                try
                {
                    formula = n.RefersToFormula;
                }
                catch (Exception)
                {
                    continue;
                }
                if (!CellAddressing.TryParseSheetArea(formula, _maxRow, _maxColumn, out var sheetName, out var area))
                    continue;
                var sheet = wb.GetSheet(sheetName);
                if (sheet == null)
                    continue;
                var scope = n.SheetIndex >= 0 && n.SheetIndex < wb.NumberOfSheets ? wb.GetSheetAt(n.SheetIndex) : null;
                if (printArea && scope == null)
                    continue;
                _names.Add(new DefinedName
                {
                    Name = printArea ? "Print_Area" : n.NameName,
                    Scope = scope,
                    Sheet = sheet,
                    Area = area,
                    IsPrintArea = printArea,
                    Handle = printArea ? null : n
                });
            }
        }

        /// <summary>The name as seen from the sheet: its own name first, then a workbook name on it.</summary>
        public DefinedName Find(ISheet sheet, string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return null;
            name = name.Trim();
            return _names.FirstOrDefault(n => n.Valid && !n.IsPrintArea && n.Scope == sheet && n.Sheet == sheet && Same(n.Name, name))
                   ?? _names.FirstOrDefault(n => n.Valid && !n.IsPrintArea && n.Scope == null && n.Sheet == sheet && Same(n.Name, name));
        }

        private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// As Excel copying a sheet in its workbook: the sheet's own names, and the workbook's names on the sheet,
        /// become names of the copy referring to the copy.
        /// </summary>
        public void CopySheet(ISheet source, ISheet copy)
        {
            foreach (var n in _names.Where(n => n.Valid && n.Sheet == source && (n.Scope == source || n.Scope == null)).ToList())
            {
                if (n.Scope == null && _names.Any(o => o.Valid && o.Scope == source && o.Sheet == source && Same(o.Name, n.Name)))
                    continue;
                _names.Add(new DefinedName { Name = n.Name, Scope = copy, Sheet = copy, Area = n.Area, IsPrintArea = n.IsPrintArea });
            }
        }

        /// <summary>The sheet's own names go with it; names of the workbook on it lose their cells.</summary>
        public void RemoveSheet(ISheet sheet)
        {
            foreach (var n in _names.Where(n => n.Scope == sheet || n.Sheet == sheet))
                n.Valid = false;
        }

        /// <summary>Follows count rows (or columns) inserted before at, or deleted from at on, in the sheet.</summary>
        public void Shift(ISheet sheet, bool rows, int at, int count, bool insert)
        {
            foreach (var n in _names.Where(n => n.Valid && n.Sheet == sheet))
            {
                var a = n.Area;
                bool valid = rows
                    ? CellAddressing.ShiftSpan(ref a.R1, ref a.R2, at, count, insert, _maxRow)
                    : CellAddressing.ShiftSpan(ref a.C1, ref a.C2, at, count, insert, _maxColumn);
                if (valid)
                    n.Area = a;
                else
                    n.Valid = false;
            }
        }

        /// <summary>
        /// Writes the names into a workbook: this one (fresh false: the file's names are updated in place where
        /// possible, so that formulas using them keep pointing at them) or a converted copy of it with the same
        /// sheets in the same order (fresh true). sheetIndex gives a sheet's position.
        /// </summary>
        public void WriteTo(SS.IWorkbook target, Func<ISheet, int> sheetIndex, bool fresh)
        {
            var present = new HashSet<IName>(fresh ? Enumerable.Empty<IName>() : target.GetAllNames());
            var live = new List<(DefinedName Name, int Scope, int Sheet)>();
            foreach (var n in _names)
            {
                int scope = n.Scope == null ? -1 : sheetIndex(n.Scope);
                int sheet = sheetIndex(n.Sheet);
                if (!fresh && n.Handle != null && !present.Contains(n.Handle))
                    n.Handle = null;
                bool alive = n.Valid && sheet >= 0 && (n.Scope == null || scope >= 0);
                if (n.IsPrintArea)
                {
                    if (scope >= 0)
                    {
                        if (alive)
                            target.SetPrintArea(scope, CellAddressing.FormatArea(n.Area, _maxRow, _maxColumn));
                        else if (target.GetPrintArea(scope) != null)
                            target.RemovePrintArea(scope);
                    }
                    continue;
                }
                if (!fresh && n.Handle != null && (!alive || n.Handle.SheetIndex != scope))
                {
                    target.RemoveName(n.Handle);
                    present.Remove(n.Handle);
                    n.Handle = null;
                }
                if (alive)
                    live.Add((n, scope, sheet));
            }
            foreach (var (n, scope, sheet) in live)
            {
                var formula = CellAddressing.QuoteSheetName(target.GetSheetName(sheet)) + "!" +
                              CellAddressing.FormatArea(n.Area, _maxRow, _maxColumn);
                var handle = fresh ? null : n.Handle;
                if (handle == null)
                {
                    handle = target.GetAllNames().FirstOrDefault(o => o.SheetIndex == scope && Same(o.NameName, n.Name));
                    if (handle == null)
                    {
                        handle = target.CreateName();
                        if (scope >= 0)
                            handle.SheetIndex = scope;
                        handle.NameName = n.Name;
                    }
                }
                handle.RefersToFormula = formula;
                if (!fresh)
                    n.Handle = handle;
            }
            _names.RemoveAll(n => !n.Valid && n.Handle == null && !n.IsPrintArea);
        }
    }
}
