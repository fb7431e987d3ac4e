/*
 * Ties the Tinkoff transfer table manager and business manager together and creates the dialog
 * window. After options load, it restores the counter caption. Unless the options came from table
 * data, it also gives the run a fresh GUID and the current time as the registry date.
 */
using System;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSumm
{
    public class TinkoffTransferSummManager : BankManagerBase<TinkoffTransferSummPersonData, TinkoffTransferSummTableManager, TinkoffTransferSummBusinessManager,
                                                KeysHelper, TinkoffTransferSummDialogOptions, TinkoffCommonDialogOptions, References>
    {
        public TinkoffTransferSummManager(TinkoffTransferSummTableManager tablManager, TinkoffTransferSummBusinessManager busManager)
            : base(tablManager, busManager)
        {
            OptionsLoaded += Manager_OptionsLoaded;
        }

        private void Manager_OptionsLoaded(object sender, EventArgs e)
{
    DialogOptions.FileNumberVm.Caption = "Номер реестра";
    // Options initialized from table data keep their saved GUID and date; any other state gets new
    // ones.
    if ((this.DialogOptions.State != BankOptionsState.InitializedByTableData))
    {
        this.DialogOptions.GuideAsString = Guid.NewGuid().ToString();
        this.DialogOptions.ReestrDate = DateTime.Now;
    }
}

        public override Window CreateWindow()
        {
            var model = new TinkoffTransferSummWindowsVm(DialogOptions, CommonDialogOptions, References) { WindowTitle = "Зачисление денежных средств" };
            return new TinkoffTransferSummWindow(model);
        }
    }
}
