/*
 * View model for the transfer dialog. It passes the dialog options, common options and references
 * to WindowsVmBase and adds nothing of its own.
 */
using TelnoVik.KZ.COM.Bank.Common.Forms;

namespace TelnoVik.KZ.COM.Bank.Alfa.TransferSumm {
  public class AlfaTransferSummWindowsVm : WindowsVmBase<AlfaTransferSummDialogOptions, AlfaCommonDialogOptions, AlfaReferences> {
    public AlfaTransferSummWindowsVm(AlfaTransferSummDialogOptions dialogOptions, AlfaCommonDialogOptions globalOptions, AlfaReferences references) : base(dialogOptions, globalOptions, references) {
    }
  }
}
