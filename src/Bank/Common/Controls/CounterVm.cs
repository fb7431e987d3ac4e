/*
 * A view model for a bounded integer counter with a caption and a display format. Any change to
 * Value re-raises both button-enabled flags, and the indexer reports values outside
 * MinValue..MaxValue. MinValue, MaxValue, Caption and the UI settings are excluded from XML.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Common.Controls
{
    public class CounterVm : BaseNotifyPropertyChanged, IDataErrorInfo
    {
        private string _caption;
        private int _value;
        private string _format;

        [XmlIgnore]
        public int MinValue { get; set; } = 1;

        [XmlIgnore]
        public int MaxValue { get; set; } = int.MaxValue;

        [XmlIgnore]
        public bool IsTextBoxEnabled { get; set; } = true;

        /// <summary>
        /// The flags are re-notified only from the Value setter; changing MinValue or MaxValue
        /// later raises nothing.
        /// </summary>
        public bool ButtonDownIsEnabled => Value > MinValue;

        public bool ButtonUpIsEnabled => Value < MaxValue;

        [XmlIgnore]
        public int FontSize { get; set; }

        public CounterVm()
        {
            // Runs before any object initializer, so Value starts at the default MinValue of 1
            // even if the initializer later assigns another MinValue.
            Value = MinValue;
        }

        [XmlIgnore]
        public string Caption
        {
            get => _caption;
            set => this.SetProperty(ref _caption, value);
        }

        public int Value
        {
            get => _value;
            set
            {
                if (!this.SetProperty(ref _value, value))
                    return;
                OnPropertyChanged(nameof(ButtonDownIsEnabled));
                OnPropertyChanged(nameof(ButtonUpIsEnabled));
            }
        }

        public string Format
        {
            get => _format;
            set => this.SetProperty(ref _format, value);
        }

        public string this[string columnName]
        {
            get
            {
                // Other column names never produce an error; only Value is validated.
                if (!string.IsNullOrEmpty(columnName) && columnName != nameof(Value))
                    return null;
                if (Value < MinValue)
                    return string.Format("Значение не может быть меньше {0}", MinValue);
                if (Value > MaxValue)
                    return string.Format("Значение не может быть больше {0}", MaxValue);
                return null;
            }
        }

        /// <summary>
        /// Casts to the interface and passes null, which runs the Value check.
        /// </summary>
        public string Error => ((IDataErrorInfo)this)[null];
    }
}
