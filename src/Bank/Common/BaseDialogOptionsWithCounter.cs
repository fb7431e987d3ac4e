/*
 * Dialog options for a file carrying a sequential number that must be at least 1, with the
 * counter's caption and visibility restored after XML deserialization.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Common
{
    public class BaseDialogOptionsWithCounter : BaseNotifyPropertyChanged, IHaveCounterWithSettings, IRequreAfterDeserializeProcessing, IDataErrorInfo
    {

        /// <summary>
        /// Runs after deserialization, which is when the counter object exists, to set its display
        /// caption and turn on the continuous-numbering option.
        /// </summary>
        public void ProcessAfterDeserialize()
        {
            FileNumberVm.Caption = "Порядковый номер файла";
            FileNumberVm.UseContinuousNumerationVisibility = true;
        }

        [XmlElement]
        public CounterWithSettingsVm FileNumberVm { get; set; }

        public string this[string columnName]
        {
            get
            {
                // A value of 0 or less is rejected, whether one column or all columns are checked.
                if (string.IsNullOrEmpty(columnName) || columnName == nameof(FileNumberVm))
                    if (FileNumberVm.Value < 1)
                        return "Не указан номер файла";
                return null;
            }
        }

        public string Error => this[null];
    }
}
