/*
 * View model for the salary transfer dialog; OK requires a payment name, a real format and the
 * shared organization and date checks.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Valdevik.TransferSumm;

namespace TelnoVik.KZ.COM.Bank.Valdevik.Forms
{
    public class TransferSummVm : VmBase
    {
        public DialogOptions DialogOptions { get; }

        public TransferSummVm(GlobalOptions globalOptions, DialogOptions dialogOptions, ValdevikReferences references) : base(dialogOptions.DialogType, globalOptions, references)
        {
            DialogOptions = dialogOptions;
            DialogOptions.PropertyChanged += (sender, args) => { OnPropertyChanged(nameof(ButtonOkIsEnabled)); };
        }

        public override bool AllValuesIsValid()
        {
            // A blank payment name or the FormatTypeNone choice keeps OK disabled even when the
            // base check passes.
            return !string.IsNullOrWhiteSpace(DialogOptions.PaymentName) &&
                    DialogOptions.SelectedFormatType != DialogOptions.FormatTypeNone && base.AllValuesIsValid();
        }
    }
}
