/*
 * Stores the card-import dialog settings as XML attributes: file path, encoding name, absolute
 * month and the passport-check flag. Year and Month are non-persisted views of AbsMonth that stay
 * in step with it in both directions, and ImportDir derives the folder from the file path.
 */
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Vtb.ImportCard
{
    public class DialogOptions : BaseNotifyPropertyChanged, IImportDialogOptions
    {
        private string _filePath;
        private string _encodingName;
        private int _absMonth;
        private bool _chbCheckPasportIsChecked;
        private int _year;
        private int _month;
        public DialogOptions()
        {
            // BusinessManager resolves this default name through Encoding.GetEncoding when it
            // reads the file.
            EncodingName = "windows-1251";
        }

        [XmlAttribute]
        public string FilePath
        {
            get => _filePath;
            set => SetProperty(ref _filePath, value);
        }

        [XmlAttribute]
        public string EncodingName
        {
            get => _encodingName;
            set => SetProperty(ref _encodingName, value);
        }

        [XmlAttribute]
        public int AbsMonth
        {
            get => _absMonth;
            set
            {
                // Only an actual change updates the two backing fields. They are written directly,
                // bypassing the Year and Month setters, so no change notification for them is
                // raised here and no RecalcAbsMonth call loops back.
                if (SetProperty(ref _absMonth, value))
                {
                    _year = _absMonth.AbsMonthToDate().Year;
                    _month = _absMonth.AbsMonthToDate().Month;
                }
            }
        }

        [XmlAttribute]
        public bool ChbCheckPasportIsChecked
        {
            get => _chbCheckPasportIsChecked;
            set => SetProperty(ref _chbCheckPasportIsChecked, value);
        }

        [XmlIgnore]
        public int Year
        {
            get => _year;
            set
            {
                // A changed year rebuilds AbsMonth, which then resets _year and _month from the
                // new value, keeping all three consistent.
                if (SetProperty(ref _year, value))
                    RecalcAbsMonth();
            }
        }

        [XmlIgnore]
        public int Month
        {
            get => _month;
            set
            {
                if (SetProperty(ref _month, value))
                    RecalcAbsMonth();
            }
        }

        private void RecalcAbsMonth()
        {
            // Recalculation waits until both parts are positive, for example while only one has
            // been set. A month above 12 would still make the DateTime constructor throw
            // ArgumentOutOfRangeException.
            if (_year <= 0 || _month <= 0)
                return;
            AbsMonth = new System.DateTime(_year, _month, 1).ToAbsMonth();
        }
        
        /// <summary>
        /// Computed from the file path on each access. A null or empty path makes
        /// Path.GetDirectoryName return null.
        /// </summary>
        [XmlIgnore]
        public string ImportDir => System.IO.Path.GetDirectoryName(_filePath);

        [XmlIgnore]
        public string AsString => SaveGenericSerializer<DialogOptions>.Serialize(this);

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public DialogType DialogType => DialogType.ImportCard;
    }
}
