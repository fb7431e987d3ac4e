/*
 * Extends the shared window view model for the open-card dialog so that the organization section
 * opens when a Csv file lacks executor data.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Forms;

namespace TelnoVik.KZ.COM.Bank.Ubrir.OpenCard
{
    public class UbrirOpenCardWindowsVm : WindowsVmBase<UbrirOpenCardDialogOptions, UbrirCommonDialogOptions, References>
    {
        public UbrirOpenCardWindowsVm(UbrirOpenCardDialogOptions dialogOptions, UbrirCommonDialogOptions globalOptions, References references) : base(dialogOptions, globalOptions, references)
        {
            // The subscription lets bindings re-read OrganizationInfoIsExpanded when FileType
            // changes, because that property is computed and raises no change event itself.
            dialogOptions.PropertyChanged += DialogOptions_PropertyChanged;
        }

        private void DialogOptions_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(UbrirOpenCardDialogOptions.FileType))
            {
                OnPropertyChanged(nameof(OrganizationInfoIsExpanded));
            }
        }

        public override bool OrganizationInfoIsExpanded
        {
            get
            {
                // Csv with blank executor data forces the section open; every other case defers to
                // the base class.
                if (Options.FileType == FileType.Csv && Options.ExecutorDataIsNullOrWhiteSpace)
                    return true;
                return base.OrganizationInfoIsExpanded;
            }
        }
    }
}
