/*
 * Shared view model for all three dialog types. It holds the dialog type, the global options and
 * the references. It shows or hides controls according to the dialog type, and it enables OK by
 * calling the virtual AllValuesIsValid on each read. Changes to the global options raise a
 * notification for that property, so derived view models only need to override the check and hook
 * their own options.
 */
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Valdevik.Forms
{
    public class VmBase : BaseNotifyPropertyChanged
    {
        public VmBase(DialogType dialogType, GlobalOptions globalOptions, ValdevikReferences references)
        {
            DialogType = dialogType;
            Options = globalOptions;
            References = references;
            // Runs during construction, so derived constructors can count on the options handler
            // already being attached.
            Initialize();
        }

        private void Initialize()
        {
            WindowTitle = string.Empty;
            Options.PropertyChanged += (sender, args) => { OnPropertyChanged(nameof(ButtonOkIsEnabled)); };
        }

        public DialogType DialogType { get; }

        public GlobalOptions Options { get; }

        public ValdevikReferences References { get; set; }

        public string WindowTitle { get; set; }

        /// <summary>
        /// Not stored; each read calls the virtual check, so it is the change notifications that
        /// make the view read it again.
        /// </summary>
        public bool ButtonOkIsEnabled => AllValuesIsValid();

        public virtual bool AllValuesIsValid()
        {
            // Needs a positive organization number and a selected date that stays valid after
            // being converted to a K-date string and back.
            if (Options.OrganizationNumber > 0 && DateTimeHelpers.IsValid(DateTimeHelpers.ToKDate(DateTimeHelpers.ToKDateString(Options.SelectedDate))))
            {
                return true;
            }
            return false;
        }

        public Visibility GroupBoxDopDataVisibility 
        { 
            get 
            { 
                if (DialogType == DialogType.ImportCard) 
                    return Visibility.Collapsed; 
                return Visibility.Visible; 
            } 
        }

        public Visibility CmbFileTypeVisibile 
        { 
            get 
            { 
                // The file type choice is hidden when there is zero or one option, since there is
                // nothing to pick.
                if (References.FileTypes.Count <= 1) 
                    return Visibility.Collapsed; 
                return Visibility.Visible; 
            } 
        }

        public Visibility CmbFormatTypeVisibile 
        { 
            get 
            { 
                // Format selection applies only to the OpenCard and TransferSumm dialogs.
                if (!((DialogType == DialogType.OpenCard) || (DialogType == DialogType.TransferSumm)))
                    return Visibility.Collapsed; 
                return Visibility.Visible; 
            } 
        }

        public Visibility CmbCardTypeVisibile 
        { 
            get 
            { 
                if (DialogType != DialogType.OpenCard) 
                    return Visibility.Collapsed; 
                return Visibility.Visible; 
            } 
        }

        public Visibility TxtPaymentNameVisibility 
        { 
            get 
            { 
                if (DialogType != DialogType.TransferSumm) 
                    return Visibility.Collapsed; 
                return Visibility.Visible; 
            } 
        }

        public Visibility IncomeTypeVisibility 
        { 
            get 
            { 
                if (DialogType != DialogType.TransferSumm) 
                    return Visibility.Collapsed; 
                return Visibility.Visible; 
            } 
        }

        public Visibility ChbNonResidentReestrVisibility 
        { 
            get 
            { 
                if (DialogType != DialogType.TransferSumm) 
                    return Visibility.Collapsed; 
                return Visibility.Visible; 
            } 
        }

        public Visibility GroupBoxImportVisibility 
        { 
            get 
            { 
                // Unlike the other visibilities, the import block is shown only for ImportCard.
                if (DialogType == DialogType.ImportCard) 
                    return Visibility.Visible; 
                return Visibility.Collapsed; 
            } 
        }
    }
}
