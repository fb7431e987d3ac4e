/*
 * COM-visible bank manager operations: print, name and generate the file, import with a rewrite
 * flag, read settings, show the dialog.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
  using System.Runtime.InteropServices;

  [ComVisible(true)]
  public interface IBankManagerS
  {
    void Print();

    string MakeFileName();

    void GenerateFile();

    void ImportData(int bRewriteTable);

    string GetGlobalData(bool reAskParamsIfEmpty);

    string GetDialogData(bool reAskParamsIfEmpty);

    string ShowDialog();
  }
}
