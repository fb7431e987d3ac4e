/*
 * Connects the other-banks table manager and business manager and creates their dialog window.
 * When options load, it restores the counter caption. Unless State shows the options came from
 * table data, it also assigns a new GUID string and the current time as the registry date.
 */
using System;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSummSpec
{
    public class TinkoffTransferSummSpecManager : BankManagerBase<TinkoffTransferSummSpecPersonData, TinkoffTransferSummSpecTableManager, TinkoffTransferSummSpecBusinessManager,
                                                KeysHelper, TinkoffTransferSummSpecDialogOptions, TinkoffCommonDialogOptions, References>
    {
        public TinkoffTransferSummSpecManager(TinkoffTransferSummSpecTableManager tablManager, TinkoffTransferSummSpecBusinessManager busManager)
            : base(tablManager, busManager)
        {
            OptionsLoaded += Manager_OptionsLoaded;
        }

        private void Manager_OptionsLoaded(object sender, EventArgs e)
{
    DialogOptions.FileNumberVm.Caption = "Номер реестра";
    if ((this.DialogOptions.State != BankOptionsState.InitializedByTableData))
    {
        this.DialogOptions.GuideAsString = Guid.NewGuid().ToString();
        this.DialogOptions.ReestrDate = DateTime.Now;
    }
}

        public override Window CreateWindow()
        {
            // The window title is the same as for the ordinary transfer dialog.
            var model = new TinkoffTransferSummSpecWindowsVm(DialogOptions, CommonDialogOptions, References) { WindowTitle = "Зачисление денежных средств" };
            return new TinkoffTransferSummSpecWindow(model);
        }
    }
}
