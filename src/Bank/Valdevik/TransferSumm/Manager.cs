/*
 * Joins the table and business managers for the Valdevik transfer dialog and prepares its options
 * before the window opens. Once options are loaded, the handler fills missing global options from
 * the legacy file and the encoding setting. It then takes defaults for the date and the dialog
 * fields from the loaded records and makes sure a format is chosen. CreateWindow binds the
 * resulting objects to the view model.
 */
using System;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Valdevik.Forms;
using TelnoVik.KZ.Common;

namespace TelnoVik.KZ.COM.Bank.Valdevik.TransferSumm
{
    public class Manager : BankManagerBase<PersonData, TableManager, BusinessManager, KeysHelper, DialogOptions, GlobalOptions, ValdevikReferences>
    {
        public Manager(TableManager tablManager, BusinessManager busManager) : base(tablManager, busManager)
        {
            OptionsLoaded += Manager_OptionsLoaded;
        }

        private void Manager_OptionsLoaded(object sender, EventArgs e)
        {
            if (CommonDialogOptions.State == BankOptionsState.NotInitialized)
            {
                // The new options are also given to BusinessMgr so file generation uses the same
                // instance; they are still NotInitialized, so the date is reset below.
                CommonDialogOptions = GlobalOptions.LoadFromFileOldFormat();
                CommonDialogOptions.WinEncoding = BusinessMgr.ManagersCommon.Options.Get("encoding", BusinessMgr.BankCommon.NastrTableName).ToInt() == 1;
                BusinessMgr.GlobalOptions = CommonDialogOptions;
            }


            if (CommonDialogOptions.State != BankOptionsState.InitializedByTableData)
            {
                CommonDialogOptions.SelectedDate = DateTime.Now;
            }

            if (DialogOptions.State != BankOptionsState.InitializedByTableData)
            {
                var allPersons = Records;
                PersonData firstPerson = allPersons.FirstOrDefault();
                // e.g. payment name 'Salary' with month 'March' gives 'Salary за March'; with no
                // records the purpose is left as it was.
                if (firstPerson != null) DialogOptions.PaymentName = firstPerson.PaymentName + " за " + firstPerson.Month;
                // Any one person with NdflStatus 2 marks the whole register non-resident.
                DialogOptions.NonResidentReestr = allPersons.Any(p => p.NdflStatus == 2);
                PersonData personWithNonEmptyIncomeType = allPersons.FirstOrDefault(p => !string.IsNullOrWhiteSpace(p.IncomeType));
                DialogOptions.IncomeType = personWithNonEmptyIncomeType != null
                                    ? personWithNonEmptyIncomeType.IncomeType
                                    : "";
            }

            // Runs whatever the state, so a NotDefined format restored from saved options also
            // becomes Format201706.
            if (DialogOptions.SelectedFormatType == (int)FormatType.NotDefined)
            {
                DialogOptions.SelectedFormatType = (int)FormatType.Format201706;
            }
        }

        public override System.Windows.Window CreateWindow()
        {
            return new Window(new TransferSummVm(CommonDialogOptions, DialogOptions, References) {WindowTitle = "Зачисление денежных средств"});
        }
    }
}
