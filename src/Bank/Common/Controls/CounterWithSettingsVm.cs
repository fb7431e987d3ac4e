/*
 * Pairs a main counter with a settings counter that holds the minimum number of digits. Format is
 * "D" followed by that digit count, and every change to the settings value pushes the new Format
 * into the main counter. Caption and Value wrap the main counter, and MinimumNumberOfChar wraps
 * the settings counter. Only UseContinuousNumeration, Value and MinimumNumberOfChar are written as
 * XML attributes.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Common.Controls
{
    public class CounterWithSettingsVm : BaseNotifyPropertyChanged
    {
        private bool _useContinuousNumeration;
        private bool _useContinuousNumerationVisibility;

        /// <summary>
        /// Defaults: value 0, no caption, continuous numeration off, two digits.
        /// </summary>
        public CounterWithSettingsVm() : this(0, null, false, 2)
        {
        }

        public CounterWithSettingsVm(int value, string caption, bool useContinuousNumeration, int minimumNumberOfChar, int settingFontSize = 14)
        {
            UseContinuousNumeration = useContinuousNumeration;
            // The settings counter keeps the default minimum of 1 and a maximum of 10, and its
            // text box is disabled, so the digit count changes only through its buttons.
            CounterSettings = new CounterVm
            {
                Caption = "Количество символов",
                Value = minimumNumberOfChar,
                MaxValue = 10,
                IsTextBoxEnabled = false,
                FontSize = settingFontSize
            };
            // The handler dereferences Counter. The settings value must therefore not change
            // between this subscription and the assignment of Counter below.
            CounterSettings.PropertyChanged += OnCounterSettingsPropertyChanged;

            // Format here reads the wrapper property, built from the settings value; for example,
            // minimumNumberOfChar 2 gives "D2".
            Counter = new CounterVm
            {
                Caption = caption,
                Value = value,
                Format = Format
            };
        }

        /// <summary>
        /// Handler for changed values for counter settings
        /// </summary>
        private void OnCounterSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Keeps Counter.Format in sync whether the digit count changes through the settings
            // buttons or through MinimumNumberOfChar.
            if (e.PropertyName == nameof(CounterVm.Value))
                Counter.Format = Format;
        }

        [XmlAttribute]
        public bool UseContinuousNumeration
        {
            get => _useContinuousNumeration;
            set => this.SetProperty(ref _useContinuousNumeration, value);
        }

        [XmlIgnore]
        public bool UseContinuousNumerationVisibility
        {
            get => _useContinuousNumerationVisibility;
            set => this.SetProperty(ref _useContinuousNumerationVisibility, value);
        }

        [XmlIgnore]
        public string Caption
        {
            get => Counter.Caption;
            set
            {
                // The equality check avoids raising a duplicate notice when the value is
                // unchanged.
                if (Counter.Caption == value)
                    return;
                Counter.Caption = value;
                OnPropertyChanged();
            }
        }

        [XmlAttribute]
        public int Value
        {
            get => Counter.Value;
            set
            {
                if (Counter.Value == value)
                    return;
                Counter.Value = value;
                OnPropertyChanged();
            }
        }

        [XmlAttribute]
        public int MinimumNumberOfChar
        {
            get => CounterSettings.Value;
            set
            {
                if (CounterSettings.Value == value)
                    return;
                CounterSettings.Value = value;
                // Raises a notice for Format only. The Format push to the main counter comes from
                // the settings handler.
                OnPropertyChanged(nameof(Format));
            }
        }

        [XmlIgnore]
        public CounterVm Counter { get; set; }

        [XmlIgnore]
        public CounterVm CounterSettings { get; set; }

        /// <summary>
        /// For example, Value 55 with three digits gives "055". No change notice is raised for this
        /// property.
        /// </summary>
        [XmlIgnore]
        public string ValueAsString => Counter.Value.ToString(Format);

        /// <summary>
        /// The interpolated string contains no braces, so string.Format returns it unchanged; for
        /// example, 3 digits gives "D3".
        /// </summary>
        [XmlIgnore]
        public string Format => string.Format($"D{MinimumNumberOfChar}");

    }
}
