/*
 * Holds the import dialog's choices: file path, period and passport-check switch, with change
 * notification. AbsMonth is the stored form of the period, and Year and Month are derived views of
 * it, kept in step both ways. Only the XmlAttribute members are marked for saving, so Year and
 * Month are rebuilt whenever AbsMonth is assigned, including on load.
 */
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Gpb.ImportCard
{
    public class DialogOptions : BaseNotifyPropertyChanged, IImportDialogOptions
    {
        private string _filePath;

        [XmlAttribute]
        public string FilePath
        {
            get { return _filePath; }
            set { SetProperty(ref _filePath, value, () => FilePath); }
        }

        private int _absMonth;

        [XmlAttribute]
        public int AbsMonth
        {
            get { return _absMonth; }
            set
            {
                // Writes the backing fields, not the Year and Month properties, so their setters
                // do not run RecalcAbsMonth and loop back here.
                if (SetProperty(ref _absMonth, value, () => AbsMonth))
                {
                    _year = DateTimeHelpers.AbsMonthToDate(_absMonth).Year;
                    _month = DateTimeHelpers.AbsMonthToDate(_absMonth).Month;
                }
            }
        }

        private bool _chbCheckPasportIsChecked;

        [XmlAttribute]
        public bool ChbCheckPasportIsChecked
        {
            get { return _chbCheckPasportIsChecked; }
            set { SetProperty(ref _chbCheckPasportIsChecked, value, () => ChbCheckPasportIsChecked); }
        }

        private int _year;

        [XmlIgnore]
        public int Year
        {
            get { return _year; }
            set
            {
                // Changing the year alone keeps the current month. For example, month 3 with a new
                // year gives day 1 of March of that year as the new AbsMonth.
                if (SetProperty(ref _year, value, () => Year))
                {
                    RecalcAbsMonth();
                }
            }
        }

        private int _month;

        [XmlIgnore]
        public int Month
        {
            get { return _month; }
            set
            {
                if (SetProperty(ref _month, value, () => Month))
                {
                    RecalcAbsMonth();
                }
            }
        }

        private void RecalcAbsMonth()
        {
            // Skips while either part is not positive, since a fresh object has year 0 and new
            // DateTime would throw. This lets Month be set before Year.
            if (_year <= 0 || _month <= 0)
            {
                return;
            }

            AbsMonth = new System.DateTime(_year, _month, 1).ToAbsMonth();
        }

        [XmlIgnore]
        public string ImportDir
        {
            // Directory of the chosen file, derived from FilePath on each read.
            get { return System.IO.Path.GetDirectoryName(_filePath); }
        }


        [XmlIgnore]
        public string AsString
        {
            get { return SaveGenericSerializer<DialogOptions>.Serialize(this); }
        }


        [XmlIgnore]
        public BankOptionsState State { get; set; }


        [XmlIgnore]
        public DialogType DialogType
        {
            get { return DialogType.ImportCard; }
        }

    }
}
