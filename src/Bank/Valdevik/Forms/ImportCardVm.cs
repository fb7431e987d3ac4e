/*
 * View model for the card import dialog. It builds a three-year choice around the current system
 * month and a list of the twelve month names, and it starts the dialog on the current month if no
 * month was saved. A change to any dialog option raises a ButtonOkIsEnabled notification, and OK
 * needs only a file path.
 */
using System.Collections.Generic;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Valdevik.ImportCard;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Valdevik.Forms
{
    public class ImportCardVm : VmBase
    {
        private const int DifferenceBetweenRangeBounds = 1;

        public IDictionary<int, string> Years { get; }

        public IDictionary<int, string> Months { get; }

        public DialogOptions DialogOptions { get; }

        public ImportCardVm(GlobalOptions globalOptions, DialogOptions dialogOptions, ValdevikReferences references, int mtek) : base(dialogOptions.DialogType, globalOptions, references)
        {
            DialogOptions = dialogOptions;
            Years = new Dictionary<int, string>();
            // Offers the year of mtek plus one year on each side, so a year Y gives Y-1, Y and
            // Y+1.
            for (var i = DateTimeHelpers.AbsMonthToDate(mtek).Year - DifferenceBetweenRangeBounds; i <= DateTimeHelpers.AbsMonthToDate(mtek).Year + DifferenceBetweenRangeBounds; ++i)
            {
                // The guard stops a duplicate key from throwing in Add.
                if (!Years.ContainsKey(i))
                {
                    Years.Add(i, i.ToString());
                }
            }
            Months = new Dictionary<int, string>();
            for (var i = 1; i <= 12; ++i)
            {
                Months.Add(i, DateTimeHelpers.GetMonthName(i, true));
            }
            // Any dialog option change makes the view re-read ButtonOkIsEnabled.
            DialogOptions.PropertyChanged += (sender, args) => { OnPropertyChanged(nameof(ButtonOkIsEnabled)); };
            // Zero means no month was saved yet, so the dialog opens on the current system month.
            if (DialogOptions.AbsMonth == 0)
            {
                DialogOptions.AbsMonth = mtek;
            }
        }

        /// <summary>
        /// This override skips the base check, so only a non-blank file path is needed and the
        /// organization number and date are not checked here.
        /// </summary>
        public override bool AllValuesIsValid()
        {
            return !string.IsNullOrWhiteSpace(DialogOptions.FilePath);
        }
    }
}
