/*
 * Keeps the transfer dialog options, common options and generated file name in step. On load it
 * fills defaults unless the options came from table data, sets FileName, and then mirrors FileType
 * and the EDO flag into CommonDialogOptions through PropertyChanged. On save it regenerates
 * FileName.
 */
using System;
using System.IO;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Vtb.TransferSumm
{
    public class Manager : BankManagerBase<PersonData, TableManager, BusinessManager, KeysHelper, DialogOptions, GlobalOptions, VtbReferences>
    {
        public Manager(TableManager tablManager, BusinessManager busManager) : base(tablManager, busManager) 
        {
            OptionsLoaded += Manager_OptionsLoaded;
            OptionsSaved += Manager_OptionsSaved;
        }

        private void Manager_OptionsSaved(object sender, EventArgs e)
        {
            // FileName is regenerated after saving so it reflects the numbers just stored, and the
            // extension is stripped.
            DialogOptions.FileName = Path.GetFileNameWithoutExtension(BusinessMgr.GenerateFileName());
        }

        private void Manager_OptionsLoaded(object sender, EventArgs e)
        {
            var commonOptions = CommonDialogOptions;
            
            // Defaults are applied only when the options were not restored from table data, so
            // saved numbering and dates are not overwritten.
            if (DialogOptions.State != BankOptionsState.InitializedByTableData)
            {
                // Xml numbering uses the second file counter, while every other type uses the
                // register number.
                if (DialogOptions.FileType == FileType.Xml)
                    DialogOptions.FileNumberSecondVm.Value = 1;
                else
                    DialogOptions.ReestrNumber = "1";
                // Takes the first payment type's code, so References.PaymentTypes must hold at
                // least one entry.
                DialogOptions.SmsCode = References.PaymentTypes[0].Code;
                DialogOptions.SelectedDate = DateTime.Now.ToKDateString();
                DialogOptions.GuideAsString = Guid.NewGuid().ToString();
            }

            DialogOptions.FileName = Path.GetFileNameWithoutExtension(BusinessMgr.GenerateFileName());
            // This initial copy covers the value present at load. The subscription below covers
            // later edits.
            commonOptions.FileType = DialogOptions.FileType;

            DialogOptions.PropertyChanged += DialogOptions_PropertyChanged;
            commonOptions.IsCheckedEdoBankClient = DialogOptions.IsCheckedEdoBankClient;
            
        }
        
        private void DialogOptions_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only FileType and IsCheckedEdoBankClient are mirrored, and other property changes
            // are ignored.
            if (e.PropertyName == nameof(DialogOptions.FileType))
                CommonDialogOptions.FileType = DialogOptions.FileType;
            if (e.PropertyName == nameof(DialogOptions.IsCheckedEdoBankClient))
                CommonDialogOptions.IsCheckedEdoBankClient = DialogOptions.IsCheckedEdoBankClient;
        }

        public override System.Windows.Window CreateWindow()
        {
            var vm = new WindowsVm(DialogOptions, CommonDialogOptions, References)
                {WindowTitle = "Зачисление денежных средств"};
            return new Window(vm);
        }
    }
}
