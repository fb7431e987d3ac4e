/*
 * Ties the table manager and business manager into the open-card export and supplies its dialog.
 * After options load it gives a fresh register a new GUID and the current date unless they came
 * from table data, and CreateWindow wraps the current options in a view model.
 */
#region

using System;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.Core;
using References = TelnoVik.KZ.COM.Bank.Common.References;

#endregion

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCardSpec
{
    /// <summary>
    ///     Менеджер выгрузки справочника сотрудников в банк Тинькофф
    /// </summary>
    public class TinkoffOpenCardSpecManager : BankManagerBase<TinkoffOpenCardSpecPersonData, TinkoffOpenCardSpecTableManager, TinkoffOpenCardSpecBusinessManager,
                                                              KeysHelper,
                                                              TinkoffOpenCardSpecDialogOptions, TinkoffCommonDialogOptions, References>
    {
        #region Конструкторы

        public TinkoffOpenCardSpecManager(TinkoffOpenCardSpecTableManager tablManager, TinkoffOpenCardSpecBusinessManager busManager)
            : base(tablManager, busManager)
        {
            // Subscribed in the constructor so the handler is attached before any OptionsLoaded is
            // raised.
            OptionsLoaded += Manager_OptionsLoaded;
        }

        #endregion


        private void Manager_OptionsLoaded(object sender, EventArgs e)
        {
            // Options restored from table data keep their stored GUID and date, so
            // GenerateFileName produces the same name on a re-export.
            if (DialogOptions.State != BankOptionsState.InitializedByTableData)
            {
                DialogOptions.GuideAsString = Guid.NewGuid().ToString();
                DialogOptions.ReestrDate = DateTime.Now;
            }
        }

        #region Overrides of BankManagerBase

        public override Window CreateWindow()
        {
            // The window receives the live options objects, so edits made in the dialog land
            // directly in DialogOptions and CommonDialogOptions.
            return new TinkoffOpenCardSpecWindow(new TinkoffOpenCardSpecWindowsVm(DialogOptions, CommonDialogOptions, References) { WindowTitle = "Зачисление денежных средств" });
        }


        #endregion
    }
}
