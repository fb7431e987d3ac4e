/*
 * Holds the per-run options of the transfer dialog: the file date as a K date string and the
 * document GUID that goes into the export. Both are saved as XML attributes; State, DialogType and
 * AsString are not. The IDataErrorInfo indexer checks only the date.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.RosSelHoz.TransferSumm
{
    public class DialogOptions : BaseNotifyPropertyChanged, IBankDialogOptions, IDataErrorInfo
    {
        /// <summary>
        /// A new instance gets today's date, so the dialog never opens with an empty date.
        /// </summary>
        public DialogOptions()
        {
            InitializeDefaultValues();
        }

        private void InitializeDefaultValues()
        {
            SelectedDate = DateTimeHelpers.ToKDateString(System.DateTime.Now);
        }

        [XmlIgnore]
        public string AsString => SaveGenericSerializer<DialogOptions>.Serialize(this);

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public DialogType DialogType => DialogType.TransferSumm;

        private string _selectedDate;
        [XmlAttribute]
        public string SelectedDate
        {
            get { return _selectedDate; }
            set { SetProperty(ref _selectedDate, value, nameof(SelectedDate)); }
        }

        private string _guideAsString;
        [XmlAttribute]
        public string GuideAsString
        {
            get { return _guideAsString; }
            set { SetProperty(ref _guideAsString, value, nameof(GuideAsString)); }
        }

        public string this[string columnName]
        {
            get
            {
                // A null or empty column name comes from Error, so whole-object validation also
                // checks the date; every other column name returns null.
                if (string.IsNullOrEmpty(columnName) || columnName == nameof(SelectedDate))
                {
                    if (!DateTimeHelpers.IsValid(DateTimeHelpers.ToKDate(SelectedDate)))
                    {
                        return "Неверно указана дата создания файла";
                    }
                }
                return null;
            }
        }

        public string Error => this[null];
    }
}
