/*
 * Connects the Alfa transfer table and business managers to the shared bank manager and prepares
 * the dialog. After the options load, it renames the counter caption. Unless the options came from
 * table data, it also resets both dates to today, clears the pay number and gives a blank payment
 * code the value "1". CreateWindow then builds the dialog on those options.
 */
using System;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;

namespace TelnoVik.KZ.COM.Bank.Alfa.TransferSumm {
  public class AlfaTransferSummManager : BankManagerBase<AlfaTransferSummPersonData, AlfaTransferSummTableManager, AlfaTransferSummBusinessManager, KeysHelper, AlfaTransferSummDialogOptions, AlfaCommonDialogOptions, AlfaReferences> {
    public AlfaTransferSummManager(AlfaTransferSummTableManager tablManager, AlfaTransferSummBusinessManager busManager)
      : base(tablManager, busManager) {
      OptionsLoaded += Manager_OptionsLoaded;
    }

    private void Manager_OptionsLoaded(object sender, EventArgs e) {
      DialogOptions.FileNumberVm.Caption = "Номер";
      // Options initialized from table data keep their loaded dates and pay number.
      if (DialogOptions.State != BankOptionsState.InitializedByTableData) {
        DialogOptions.ReestrDate = DateTime.Now;
        DialogOptions.PayDate = DateTime.Now;
        DialogOptions.PayNumber = "";
        // An existing payment code is kept; only a blank one is replaced with "1".
        if (string.IsNullOrWhiteSpace(DialogOptions.PaymentCode)) {
          DialogOptions.PaymentCode = "1";
        }
      }
    }
    
    public override Window CreateWindow() {
      return new AlfaTransferSummWindow(new AlfaTransferSummWindowsVm(DialogOptions, CommonDialogOptions, References) { WindowTitle = "Зачисление денежных средств"} );
    }
  }
}
