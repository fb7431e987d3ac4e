/*
 * Dialog options for imports: source file path plus month and year.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
  public interface IImportDialogOptions : IBankDialogOptions
  {
    string FilePath { get; set; }

    int Month { get; set; }

    int Year { get; set; }
  }
}
