/*
 * Import dialog settings. The chosen file path, a month stored as an absolute month number, and
 * the passport-check flag are saved as XML attributes. Year and Month are not serialized; they are
 * kept in step with AbsMonth in both directions. Setting either one rebuilds AbsMonth, and the
 * AbsMonth setter then writes their backing fields directly without going back through their
 * setters.
 */
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Valdevik.ImportCard
{
    public class DialogOptions : BaseNotifyPropertyChanged, IBankDialogOptions
    {
        private string _filePath;

        private int _absMonth;
        private bool _chbCheckPasportIsChecked;
        private int _year;
        private int _month;

        [XmlAttribute]
        public string FilePath
        {
            get { return _filePath; }
            set { SetProperty(ref _filePath, value); }
        }

        [XmlAttribute]
        public int AbsMonth
        {
            get { return _absMonth; }
            set
            {
                // SetProperty reports a change, so Year and Month are only recomputed when the
                // month really changes, and writing their fields avoids calling RecalcAbsMonth
                // again.
                if (SetProperty(ref _absMonth, value))
                {
                    _year = DateTimeHelpers.AbsMonthToDate(_absMonth).Year;
                    _month = DateTimeHelpers.AbsMonthToDate(_absMonth).Month;
                }
            }
        }

        [XmlAttribute]
        public bool ChbCheckPasportIsChecked
        {
            get { return _chbCheckPasportIsChecked; }
            set { SetProperty(ref _chbCheckPasportIsChecked, value); }
        }

        [XmlIgnore]
        public int Year
        {
            get { return _year; }
            set
            {
                // A changed year is folded back into AbsMonth, which then writes the normalized
                // year and month back.
                if (SetProperty(ref _year, value))
                    RecalcAbsMonth();
            }
        }

        [XmlIgnore]
        public int Month
        {
            get { return _month; }
            set
            {
                if (SetProperty(ref _month, value))
                    RecalcAbsMonth();
            }
        }

        /// <summary>
        /// Needs both the year and the month in DateTime's valid range, because it builds the first
        /// day of that month.
        /// </summary>
        private void RecalcAbsMonth()
        {
            AbsMonth = DateTimeHelpers.ToAbsMonth(new System.DateTime(_year, _month, 1));
        }

        [XmlIgnore]
        public string ImportDir
        {
            // The folder of the chosen file.
            get { return System.IO.Path.GetDirectoryName(_filePath); }
        }

        [XmlIgnore]
        public string AsString
        {
            // Serializes the current options to a string each time it is read.
            get { return SaveGenericSerializer<DialogOptions>.Serialize(this); }
        }

        /// <summary>
        /// Kept only at runtime; the manager reads it to tell whether the options were ever
        /// initialized.
        /// </summary>
        [XmlIgnore]
        public BankOptionsState State { get; set; }

        public DialogType DialogType
        {
            get { return DialogType.ImportCard; }
        }
    }
}
