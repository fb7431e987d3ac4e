/*
 * Joins the Alfa card-import table and business managers in the shared bank manager base, and
 * builds the dialog window whose view model gets the dialog options, common options, references
 * and system month.
 */
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Bank.Alfa.ImportCard
{
  public class Manager : BankManagerBase<PersonData, TableManager, BusinessManager, KeysHelper, DialogOptions, AlfaCommonDialogOptions, AlfaReferences>
  {
    public Manager(TableManager tablManager, BusinessManager busManager) : base(tablManager, busManager)
    {
    }

    /// <inheritdoc />
    public override System.Windows.Window CreateWindow()
    {
      return new Window(new WindowsVm(DialogOptions, CommonDialogOptions, References, BusinessMgr.ManagersCommon.Options.SystemMonth)
      {
        WindowTitle = "Импорт карт"
      });
    }
  }
}
