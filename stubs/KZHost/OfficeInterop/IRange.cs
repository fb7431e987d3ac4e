// Stand-in for the KZ host's IRange, with its font and borders (TelnoVik.KZ.OfficeInterop).
namespace TelnoVik.KZ.OfficeInterop
{
    /// <summary>
    /// A rectangle of cells of one worksheet (rows and columns 1-based), or whole rows or columns. Like an Excel
    /// range it moves with its cells when rows or columns are inserted or deleted above or left of it.
    /// </summary>
    public interface IRange
    {
        int FirstRow { get; }
        int FirstColumn { get; }
        int RowsCount { get; }
        int ColumnsCount { get; }

        /// <summary>
        /// One cell: null (empty), string, double, bool or DateTime (date-formatted numbers). Several cells:
        /// object[,] with lower bounds 1. Set: a scalar fills every cell (of a merged area its first cell), an
        /// object[,] is laid out from the first cell (cells beyond the array are left alone).
        /// </summary>
        object Value { get; set; }

        /// <summary>The first cell as a number (0 if it holds none); set writes the number.</summary>
        double NumericValue { get; set; }

        /// <summary>The first cell's text as shown; set writes the text as a string, never as a number.</summary>
        string StringValue { get; set; }

        string NumberFormat { get; set; }
        IRangeFont Font { get; }
        IRangeBorders Borders { get; }
        HorizontalAllignment HorizontalAlignment { get; set; }
        VerticalAllignment VerticalAlignment { get; set; }
        bool WrapText { get; set; }

        /// <summary>Whether the range is one merged area; set true merges it (keeping the first cell's value).</summary>
        bool CellsMerged { get; set; }

        /// <summary>Height of the first row in points; set applies to every row (0 hides the row).</summary>
        double RowHeight { get; set; }

        /// <summary>Width of the first column in characters, as Excel counts it; set applies to every column.</summary>
        double ColumnWidth { get; set; }

        /// <summary>Copies values, formats and merged areas to the cells starting at the destination's first cell.</summary>
        void CopyTo(IRange destination);

        /// <summary>Makes the range the selection (the active cell its first cell) of its worksheet.</summary>
        void Activate();

        /// <summary>Fits the columns' widths to their content.</summary>
        void AutoFitWidth();

        /// <summary>Turns on the auto filter for the table whose header this range is.</summary>
        void AutoFilter();
    }

    public interface IRangeFont
    {
        bool Bold { get; set; }
        bool Italic { get; set; }
        UnderlineStyle Underline { get; set; }
        double Size { get; set; }

        /// <summary>ARGB, as Color.ToArgb().</summary>
        int Color { get; set; }
    }

    public interface IRangeBorders
    {
        /// <summary>The bottom edge of the range.</summary>
        BorderLine Bottom { get; set; }

        /// <summary>Every edge of every cell; get gives the first cell's line when its four edges agree, else null.</summary>
        BorderLine All { get; set; }
    }
}
