/*
 * Describes an Excel column: its ColumnPseudo, caption and position in the file.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
  public interface IHaveExcelColumnInfo
  {
    string ColumnPseudo { get; set; }

    string ColumnCaption { get; set; }

    int ColumnFilePoistion { get; set; }
  }
}
