using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Reporting.TABLs
{
    /// <summary>
    /// Filling of the print templates' named cells.
    /// </summary>
    public static class WorksheetExtensions
    {
        /// <summary>
        /// Writes the value into the cell that the name rangeName points to.
        /// </summary>
        public static void SetRangeValue(this IWorksheet sheet, string rangeName, string value)
        {
            sheet.Range[rangeName].Value = value;
        }
    }
}
