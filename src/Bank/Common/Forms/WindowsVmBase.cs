/*
 * A base class for bank dialog view models that holds dialog options, global options and dropdown
 * references. ButtonOkIsEnabled is true only when neither options object reports an IDataErrorInfo
 * Error. Any property change on either options object re-raises that flag, so the OK button
 * follows validation.
 */
using System.Windows;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;

namespace TelnoVik.KZ.COM.Bank.Common.Forms
{
    //TReference - ссылки с описаниями выпадающих списков
    public abstract class WindowsVmBase<TDialogOptions, TGlobalOptions, TReference> : BaseNotifyPropertyChanged
        where TDialogOptions : IBankDialogOptions
        where TGlobalOptions : IBankOptions
        where TReference : References
    {
        protected WindowsVmBase(TDialogOptions dialogOptions, TGlobalOptions options, TReference references)
        {
            DialogOptions = dialogOptions;
            Options = options;
            References = references;
            // Initialize subscribes to the options objects, so it has to run after they are
            // assigned.
            Initialize();
        }

        public virtual bool OrganizationInfoIsExpanded => Options is BankOrganizationInfo options && options.HaveErrors;

        public DialogType DialogType => DialogOptions.DialogType;
        public TDialogOptions DialogOptions { get; }
        public TGlobalOptions Options { get; }
        public TReference References { get; set; }

        public string WindowTitle { get; set; }

        public bool ButtonOkIsEnabled => AllValuesIsValid();

        public virtual bool AllValuesIsValid()
        {
            var bIsValid = true;

            // An options object that does not implement IDataErrorInfo yields null here, and null
            // counts as valid.
            if (!string.IsNullOrEmpty((DialogOptions as System.ComponentModel.IDataErrorInfo)?.Error))
                bIsValid = false;

            if (!string.IsNullOrEmpty((Options as System.ComponentModel.IDataErrorInfo)?.Error))
                bIsValid = false;

            return bIsValid;
        }

        private void Initialize()
        {
            WindowTitle = "";
            if (Options is BaseNotifyPropertyChanged options)
                options.PropertyChanged += (sender, args) => { OnPropertyChanged(nameof(ButtonOkIsEnabled)); };
            if (DialogOptions is BaseNotifyPropertyChanged dialogOptions)
                dialogOptions.PropertyChanged += (sender, args) => { OnPropertyChanged(nameof(ButtonOkIsEnabled)); };
        }
    }
}
