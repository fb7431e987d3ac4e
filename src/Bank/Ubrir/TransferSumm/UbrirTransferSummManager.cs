/*
 * Wires the transfer dialog. When options load, the handler fills per-run defaults and settles the
 * file format. It then copies the dialog's FileType into the common options and keeps copying it
 * on every FileType change. CreateWindow builds the window around a view model sharing both option
 * objects.
 */
using System;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.COM.Bank.Ubrir.Common;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using References = TelnoVik.KZ.COM.Bank.Common.References;

namespace TelnoVik.KZ.COM.Bank.Ubrir.TransferSumm
{
    public class UbrirTransferSummManager : BankManagerBase<UbrirTransferSummPersonData, UbrirTransferSummTableManager, UbrirTransferSummBusinessManager, KeysHelper, UbrirTransferSummDialogOptions, UbrirCommonDialogOptions, References>
    {
        // ReSharper disable once SuggestBaseTypeForParameter
        public UbrirTransferSummManager(UbrirTransferSummTableManager tablManager, UbrirTransferSummBusinessManager busManager)
            : base(tablManager, busManager)
        {
            OptionsLoaded += Manager_OptionsLoaded;
        }

        private void Manager_OptionsLoaded(object sender, EventArgs e)
        {
            // Unless the options were filled from table data, the registry date resets to today
            // and a new GUID is generated on each load. The XML later writes that GUID as the
            // primary document id.
            if (DialogOptions.State != BankOptionsState.InitializedByTableData)
            {
                DialogOptions.ReestrDate = DateTime.Now.ToKDateString();
                DialogOptions.GuideAsString = Guid.NewGuid().ToString();
            }

            if (CommonDialogOptions.State == BankOptionsState.NotInitialized)
            {
                // On first use, the format comes from the stored "FormatType" setting and the
                // enterprise code from the script.
                DialogOptions.FileType = BusinessMgr.ManagersCommon.Options.Get("FormatType", BusinessMgr.BankCommon.NastrTableName).ToInt().DefineFormat();
                CommonDialogOptions.EnterpriseCode = BusinessMgr.ScriptHelper.GetEnterpriseCodeFromScript();
            }
            // A file type not in AllowedFormats falls back to the stored setting.
            if (!CommonDialogOptions.AllowedFormats.ContainsKey(DialogOptions.FileType))
                DialogOptions.FileType = BusinessMgr.ManagersCommon.Options.Get("FormatType", BusinessMgr.BankCommon.NastrTableName).ToInt().DefineFormat();

            CommonDialogOptions.FileType = DialogOptions.FileType;
            // Subscribed after the initial copy, so only later changes are forwarded.
            DialogOptions.PropertyChanged += DialogOptions_PropertyChanged;
        }

        private void DialogOptions_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FileType")
            {
                CommonDialogOptions.FileType = DialogOptions.FileType;
            }
        }

        public override Window CreateWindow()
        {
            return new UbrirTransferSummWindow(new UbrirTransferSummWindowsVm(DialogOptions, CommonDialogOptions, References) { WindowTitle = "Зачисление денежных средств" });
        }
    }
}
