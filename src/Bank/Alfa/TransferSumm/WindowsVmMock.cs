/*
 * A parameterless view model that creates its own options and references. It fills the
 * organization and contract fields with fixed sample values and today's date. It also replaces the
 * counter with one that has a different caption from the real dialog's counter.
 */
using System;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.KERNEL;


namespace TelnoVik.KZ.COM.Bank.Alfa.TransferSumm {
  public class WindowsVmMock : AlfaTransferSummWindowsVm {
    public WindowsVmMock()
      : base(new AlfaTransferSummDialogOptions(), new AlfaCommonDialogOptions(), new AlfaReferences()) {
      Options.OrganizationName = "ООО Предприятие";
      Options.OrganizationBik = "123253425";
      Options.OrganizationInn = "1111111";
      Options.ContractDate = DateTime.Now;
      Options.СontractNumber = "2222";
      DialogOptions.FileNumberVm = new CounterWithSettingsVm(0, "Номер файла", true, 3, 14) { UseContinuousNumerationVisibility = true };
      DialogOptions.ReestrDate = DateTime.Now;
    }
  }
}
