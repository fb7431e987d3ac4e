/*
 * Keeps the import dialog's file path, passport-check flag and month. The month is stored once, as
 * the absolute month number AbsMonth, which is the only month value saved to XML. Year and Month
 * are derived views kept in step with it: setting AbsMonth rewrites the backing year and month,
 * and setting Year or Month rebuilds AbsMonth.
 */
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.ImportCard
{
    public class TinkoffImportCardDialogOptions : BaseNotifyPropertyChanged, IImportDialogOptions
    {
        private string _filePath;

        [XmlAttribute]
        public string FilePath
        {
            get { return _filePath; }
            set { SetProperty(ref _filePath, value, nameof(FilePath)); }
        }

        private int _absMonth;

        [XmlAttribute]
        public int AbsMonth
        {
            get { return _absMonth; }
            set
            {
                // Nothing is recomputed when the value is unchanged. The year and month fields are
                // written directly, not through their setters, so RecalcAbsMonth is not called
                // again and no loop forms; this also means no change notification for Year or
                // Month is raised here.
                var wasSet = SetProperty(ref _absMonth, value, nameof(AbsMonth));
                if (!wasSet) return;
                _year = DateTimeHelpers.AbsMonthToDate(_absMonth).Year;
                _month = DateTimeHelpers.AbsMonthToDate(_absMonth).Month;
            }
        }

        private bool _chbCheckPasportIsChecked;
        [XmlAttribute]
        public bool ChbCheckPasportIsChecked
        {
            get { return _chbCheckPasportIsChecked; }
            set { SetProperty(ref _chbCheckPasportIsChecked, value, nameof(ChbCheckPasportIsChecked)); }
        }

        private int _year;

        [XmlIgnore]
        public int Year
        {
            get { return _year; }
            set
            {
                var wasSet = SetProperty(ref _year, value, nameof(Year));
                if (wasSet)
                    RecalcAbsMonth();
            }
        }

        private int _month;
        [XmlIgnore]
        public int Month
        {
            get { return _month; }
            set
            {
                var wasSet = SetProperty(ref _month, value, nameof(Month));
                if (wasSet)
                    RecalcAbsMonth();
            }
        }

        /// <summary>
        /// Needs both parts positive, so setting Year while Month is still 0 leaves AbsMonth as it
        /// was. Otherwise the first day of that month is converted, and the AbsMonth setter
        /// refreshes the year and month fields from the result. A month outside 1 to 12 makes the
        /// DateTime constructor throw.
        /// </summary>
        private void RecalcAbsMonth()
        {
            if (_year <= 0 || _month <= 0)
                return;
            AbsMonth = DateTimeHelpers.ToAbsMonth(new System.DateTime(_year, _month, 1));
        }

        [XmlIgnore]
        public string AsString => SaveGenericSerializer<TinkoffImportCardDialogOptions>.Serialize(this);

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        public DialogType DialogType => DialogType.ImportCard;
    }
}
