/*
 * Alfa card-import view model that only forwards its options, references and mtek value to
 * ImportWindowVmBase.
 */
using TelnoVik.KZ.COM.Bank.Common.Forms;

namespace TelnoVik.KZ.COM.Bank.Alfa.ImportCard
{
  using Common;

  public class WindowsVm : ImportWindowVmBase<DialogOptions, AlfaCommonDialogOptions, AlfaReferences>
  {
    public WindowsVm(DialogOptions dialogOptions, AlfaCommonDialogOptions globalOptions, AlfaReferences references, int mtek) : base(dialogOptions, globalOptions, references, mtek)
    {
    }
  }
}
