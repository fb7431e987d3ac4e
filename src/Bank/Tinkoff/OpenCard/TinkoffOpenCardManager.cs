/*
 * Links the account-opening table and business managers to their dialog. Each time options load,
 * it fills in a new guide and registry date unless the options came from table data. It also
 * builds the window bound to the current option objects.
 */
using System;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCard
{
    public class TinkoffOpenCardManager : BankManagerBase<TinkoffOpenCardPersonData, TinkoffOpenCardTableManager, TinkoffOpenCardBusinessManager, KeysHelper, TinkoffOpenCardDialogOptions, TinkoffCommonDialogOptions, References>
    {
        public TinkoffOpenCardManager(TinkoffOpenCardTableManager tablManager, TinkoffOpenCardBusinessManager busManager) : base(tablManager, busManager)
        {
            OptionsLoaded += Manager_OptionsLoaded;
        }

        private void Manager_OptionsLoaded(object sender, EventArgs e)
        {
            // Each load not initialised from table data assigns a fresh GUID and the current date
            // and time, replacing any earlier values.
            if (DialogOptions.State != BankOptionsState.InitializedByTableData)
            {
                DialogOptions.GuideAsString = Guid.NewGuid().ToString();
                DialogOptions.ReestrDate = DateTime.Now;
            }
        }

        public override Window CreateWindow()
        {
            return new TinkoffOpenCardWindow(new TinkoffOpenCardWindowsVm(DialogOptions, CommonDialogOptions, References) {WindowTitle = "Зачисление денежных средств"});
        }
    }
}
