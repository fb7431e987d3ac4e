/*
 * Options for the transfer dialog: the file date and a file-number counter. The constructor sets
 * today's date and a new counter with a caption, a read-only text box and a maximum of 35.
 * Deserialization goes through the same constructor and may then replace the counter, so
 * ProcessAfterDeserialize reapplies the caption, read-only flag and maximum to whatever counter
 * was loaded. Validation works as in the open-card options but checks only the date.
 */
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSummSpec
{
    public class GpbTransferSummSpecDialogOptions: BaseNotifyPropertyChanged, IBankDialogOptions, IDataErrorInfo, IRequreAfterDeserializeProcessing
    {
        private string _selectedDate;

        public GpbTransferSummSpecDialogOptions()
        {
            InitializeDefaultValues();
        }

        private void InitializeDefaultValues()
        {
            SelectedDate = DateTime.Now.ToKDateString();
            FileNumberVm = new CounterVm();
            // The counter settings live in one helper so the constructor and the post-deserialize
            // step apply identical values.
            InitFileNumberVm();
        }

        [XmlIgnore]
        public string AsString => SaveGenericSerializer<GpbTransferSummSpecDialogOptions>.Serialize(this);
        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public DialogType DialogType => DialogType.TransferSumm;

        [XmlAttribute]
        public string SelectedDate
        {
            get { return _selectedDate; }
            set { SetProperty(ref _selectedDate, value, "SelectedDate"); }
        }

        [XmlElement("FileNumberVm")]
        public CounterVm FileNumberVm { get; set; }

        #region Data validation
        public string this[string columnName]
        {
            get
            {
                // A null or empty column name checks every rule, which is how Error reports on the
                // whole object.
                if (string.IsNullOrEmpty(columnName) || columnName == "SelectedDate")
                {
                    if (!SelectedDate.ToKDate().IsValid())
                    {
                        return "Неверно указана дата создания файла";
                    }
                }
                return null;
            }
        }

        public string Error => this[null];
        #endregion

        public void ProcessAfterDeserialize()
        {
            InitFileNumberVm();
        }

        private void InitFileNumberVm()
        {
            FileNumberVm.Caption = "Порядковый номер файла";
            FileNumberVm.IsTextBoxEnabled = false;
            // The counter's maximum of 35 matches the range NumberGenerator.GetSim can turn into a
            // single character.
            FileNumberVm.MaxValue = 35;
        }
    }
}
