/*
 * Wires the Tinkoff import table manager and business manager together and builds the import
 * dialog. The window's view model receives DialogOptions, the common options, References and the
 * system month taken from ManagersCommon.Options.
 */
using System;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.ImportCard
{
    public class TinkoffImportCardManager : BankManagerBase<TinkoffImportCardPersonData, TinkoffImportCardTableManager, TinkoffImportCardBusinessManager, KeysHelper, TinkoffImportCardDialogOptions, TinkoffCommonDialogOptions, References>
    {
        public TinkoffImportCardManager(TinkoffImportCardTableManager tablManager, TinkoffImportCardBusinessManager busManager)
            : base(tablManager, busManager)
        {
            OptionsLoaded += Manager_OptionsLoaded;
        }

        private void Manager_OptionsLoaded(object sender, EventArgs e)
        {
            var state = DialogOptions.State;
        }

        public override Window CreateWindow()
        {
            return new TinkoffImportCardWindow(new TinkoffImportCardWindowsVm(DialogOptions, CommonDialogOptions, References, BusinessMgr.ManagersCommon.Options.SystemMonth)
            {
                WindowTitle = "Зачисление денежных средств"
            });
        }
    }
}
