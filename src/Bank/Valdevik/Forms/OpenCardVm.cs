/*
 * View model for the card opening dialog; it adds format, card type and file type checks to the
 * shared organization and date checks, and re-evaluates the OK button whenever a dialog option
 * changes.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Valdevik.OpenCard;

namespace TelnoVik.KZ.COM.Bank.Valdevik.Forms
{
    public class OpenCardVm : VmBase
    {
        public DialogOptions DialogOptions { get; }

        public OpenCardVm(GlobalOptions globalOptions, DialogOptions dialogOptions, ValdevikReferences references) : base(dialogOptions.DialogType, globalOptions, references)
        {
            DialogOptions = dialogOptions;
            DialogOptions.PropertyChanged += (sender, args) => { OnPropertyChanged(nameof(ButtonOkIsEnabled)); };
        }

        public override bool AllValuesIsValid()
        {
            // The base check, a chosen format other than FormatTypeNone, and non-blank card and
            // file types must all hold.
            return base.AllValuesIsValid() && DialogOptions.SelectedFormatType != DialogOptions.FormatTypeNone && !string.IsNullOrWhiteSpace(DialogOptions.SelectedCardType) && !string.IsNullOrWhiteSpace(DialogOptions.SelectedFileType);
        }
    }
}
