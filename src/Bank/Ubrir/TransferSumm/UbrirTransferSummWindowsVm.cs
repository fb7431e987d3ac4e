/*
 * View model for the transfer window. It adds one rule for expanding the organization section and
 * re-announces that property whenever the dialog's FileType changes, so the binding reads it
 * again.
 */
using System.ComponentModel;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.COM.Bank.Ubrir.Common;

namespace TelnoVik.KZ.COM.Bank.Ubrir.TransferSumm
{
    public class UbrirTransferSummWindowsVm : WindowsVmBase<UbrirTransferSummDialogOptions, UbrirCommonDialogOptions, References>
    {
        public UbrirTransferSummWindowsVm(UbrirTransferSummDialogOptions dialogOptions, UbrirCommonDialogOptions globalOptions, References references)
            : base(dialogOptions, globalOptions, references)
        {
            dialogOptions.PropertyChanged += DialogOptions_PropertyChanged;
        }

        /// <summary>
        /// The expansion rule depends on FileType, so a FileType change must notify
        /// OrganizationInfoIsExpanded as well.
        /// </summary>
        private void DialogOptions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FileType")
            {
                OnPropertyChanged("OrganizationInfoIsExpanded");
            }
        }

        public override bool OrganizationInfoIsExpanded
        {
            get
            {
                // The CSV header writes the executor's name, phone and e-mail, so with CSV
                // selected and that data blank the section is forced open. Otherwise the base rule
                // decides.
                if (Options.FileType == FileType.Csv && Options.ExecutorDataIsNullOrWhiteSpace)
                    return true;
                return base.OrganizationInfoIsExpanded;
            }
        }
    }
}
