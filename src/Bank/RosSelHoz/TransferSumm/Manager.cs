/*
 * Connects the transfer TableManager and BusinessManager and creates the options dialog. Whenever
 * options are loaded in any state other than initialization from table data, they get today's date
 * and a new GUID, so each fresh run writes a new document id into the XML.
 */
using System;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using References = TelnoVik.KZ.COM.Bank.Common.References;

namespace TelnoVik.KZ.COM.Bank.RosSelHoz.TransferSumm
{
    public class Manager : BankManagerBase<PersonData, TableManager, BusinessManager, KeysHelper, DialogOptions, GlobalOptions, References>
    {
        public Manager(TableManager tablManager, BusinessManager busManager)
            : base(tablManager, busManager)
        {
            OptionsLoaded += Manager_OptionsLoaded;
            OptionsSaved += Manager_OptionsSaved;
        }

        private void Manager_OptionsSaved(object sender, EventArgs e)
        {
        }

        private void Manager_OptionsLoaded(object sender, EventArgs e)
        {
            // Options restored from table data keep their stored date and GUID.
            if (DialogOptions.State != BankOptionsState.InitializedByTableData)
            {
                DialogOptions.SelectedDate = DateTimeHelpers.ToKDateString(DateTime.Now);
                DialogOptions.GuideAsString = System.Guid.NewGuid().ToString();
            }
        }

        public override System.Windows.Window CreateWindow()
        {
            // The view model is built over DialogOptions, the common dialog options and
            // References.
            return new Window(new WindowsVm(DialogOptions, CommonDialogOptions, References)
                                  {
                                      WindowTitle = "Зачисление денежных средств"
                                  });
        }
    }
}
