// Stand-in for the KZ host's IWorksheet (TelnoVik.KZ.OfficeInterop).
namespace TelnoVik.KZ.OfficeInterop
{
    /// <summary>
    /// The worksheet's Range methods. They sit on a base interface so that IWorksheet can also offer the
    /// indexed form sheet.Range["name"]: an invocation finds these methods, an indexing finds the property.
    /// </summary>
    public interface IWorksheetRanges
    {
        /// <summary>A cell or area by address ("A1", "$B$2:C5", "A:C", "3:5") or by a defined name.</summary>
        IRange Range(string address);

        IRange Range(int firstRow, int firstColumn, int lastRow, int lastColumn);

        /// <summary>Columns by letters, e.g. Range(9, "B", 9, "G").</summary>
        IRange Range(int firstRow, string firstColumn, int lastRow, string lastColumn);
    }

    /// <summary>The form sheet.Range[address or name].</summary>
    public interface IRangeIndexer
    {
        IRange this[string address] { get; }
    }

    public interface IWorksheet : IWorksheetRanges
    {
        new IRangeIndexer Range { get; }

        /// <summary>The sheet's tab name.</summary>
        string Name { get; set; }

        /// <summary>1-based position among the workbook's sheets.</summary>
        int Number { get; }

        bool Visible { get; set; }
        IPageSetup PageSetup { get; }

        IRange Cell(int row, int column);
        IRange Cell(int row, string column);
        IRange Row(int row);

        /// <summary>Whole rows firstRow..lastRow.</summary>
        IRange Rows(int firstRow, int lastRow);

        /// <summary>count whole rows from row on.</summary>
        IRange RowsN(int row, int count);

        IRange Column(int column);
        IRange Columns(int firstColumn, int lastColumn);

        /// <summary>From the first to the last cell in use (with content or format).</summary>
        IRange UsedRange();

        object GetCellValue(string address);
        void SetCellValue(string address, object value);

        /// <summary>
        /// Reads a "cell array", a value written one character per cell along a row of a form: the texts of the
        /// cells (columns given by letters) joined in order, empty cells giving nothing.
        /// </summary>
        string GetStringFromCellArray(int row, string[] columns);

        /// <summary>
        /// Writes value one character per cell along the row into the given columns (by letters); cells beyond
        /// the value are cleared, characters beyond the cells go into the last cell with its own.
        /// </summary>
        void PutStringToCellArray(string value, int row, string[] columns);

        /// <summary>Inserts count empty rows before row; they take the format of the row above.</summary>
        void InsertRows(int row, int count);

        void DeleteRows(int row, int count);

        /// <summary>Inserts count empty columns before column; they take the format of the column on the left.</summary>
        void InsertColumns(int column, int count);

        /// <summary>Whether the name is defined for this sheet (a name of the sheet, or of the workbook on it).</summary>
        bool IsNameExist(string name);

        /// <summary>A manual page break above row.</summary>
        void AddHorizontalPageBreak(int row);

        /// <summary>Makes the sheet the workbook's active sheet.</summary>
        void Activate();

        /// <summary>A copy of the sheet (with its names) inserted just before it.</summary>
        IWorksheet MakeCopy(string name);

        /// <summary>A copy of the sheet (with its names) put at the 1-based position.</summary>
        IWorksheet CopyTo(string name, int position);
    }
}
