/*
 * Holds the per-run dialog settings for the transfer export: the file date as text and a
 * file-number counter. The constructor seeds today's date and a new counter. Both the constructor
 * path and ProcessAfterDeserialize apply the same counter setup, so a counter restored from XML
 * gets its caption, disabled text box and maximum again. The indexer and Error report an invalid
 * date.
 */
using System;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core.Helpers;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSumm
{
    public class DialogOptions : BaseNotifyPropertyChanged, IBankDialogOptions, IRequreAfterDeserializeProcessing
    {
        public DialogOptions()
        {
            InitializeDefaultValues();
        }

        private void InitializeDefaultValues()
        {
            SelectedDate = DateTime.Now.ToKDateString();
            FileNumberVm = new CounterVm();
            InitFileNumberVm();
        }

        [XmlIgnore]
        public string AsString
        {
            get
            {
                return SaveGenericSerializer<DialogOptions>.Serialize(this);
            }
        }

        [XmlIgnore] public BankOptionsState State { get; set; }

        /// <summary>
        /// Fixed to TransferSumm and not serialized.
        /// </summary>
        [XmlIgnore] public DialogType DialogType { get { return DialogType.TransferSumm; } }

        [XmlAttribute]
        public string SelectedDate
        {
            get
            {
                return _selectedDate;
            }
            set
            {
                SetProperty(ref _selectedDate, value, () => SelectedDate);
            }
        }

        [XmlElement("FileNumberVm")]
        public CounterVm FileNumberVm { get; set; }

        public string this[string columnName]
        {
            get
            {
                // A null or empty column name checks every rule. The date text is converted with
                // ToKDate and then tested with DateTimeHelpers.IsValid.
                if (string.IsNullOrEmpty(columnName) || columnName == "SelectedDate")
                    if (!DateTimeHelpers.IsValid(SelectedDate.ToKDate()))
                        return "Неверно указана дата создания файла";

                return null;
            }
        }

        public string Error
        {
            get
            {
                return this[null];
            }
        }
        private string _selectedDate;

        public void ProcessAfterDeserialize()
        {
            InitFileNumberVm();
        }

        /// <summary>
        /// Requires FileNumberVm to be non-null, which InitializeDefaultValues ensures by creating
        /// the counter first.
        /// </summary>
        private void InitFileNumberVm()
        {
            FileNumberVm.Caption = "Порядковый номер файла";
            FileNumberVm.IsTextBoxEnabled = false;
            FileNumberVm.MaxValue = 35;
        }

    }
}
