/*
 * Holds the card-import dialog settings, saved as XML attributes and validated for WPF binding.
 * AbsMonth is the stored period, while Year and Month are its editable parts and are not saved.
 * Each side updates the other through RecalcAbsMonth. Changing the format type clears the file
 * path, and the indexer reports a missing file only when a non-blank path is entered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using System.IO;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Ubrir.ImportCard
{
    public class UbrirImportCardDialogOptions : BaseNotifyPropertyChanged, IImportDialogOptions, ICanChooseFormatType, IDataErrorInfo
    {
        private string _filePath;
        [XmlAttribute]
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                if (SetProperty(ref _filePath, value)) OnPropertyChanged(nameof(FilePath));
            }
        }

        private string _encodingName;
        [XmlAttribute]
        public string EncodingName
        {
            get { return _encodingName; }
            set
            {
                if (SetProperty(ref _encodingName, value)) OnPropertyChanged(nameof(EncodingName));
            }
        }

        private int _absMonth;
        [XmlAttribute]
        public int AbsMonth
        {
            get { return _absMonth; }
            set
            {
                // Splits the new period into Year and Month, whose setters call RecalcAbsMonth in
                // turn. Example: with 2019-05 held and 2020-03 set, Year=2020 first yields an
                // interim AbsMonth of 2020-05, then Month=3 brings it back to 2020-03, and the
                // nested sets stop once the values already match.
                if (SetProperty(ref _absMonth, value))
                {
                    var date = _absMonth.AbsMonthToDate();
                    Year = date.Year;
                    Month = date.Month;
                }
            }
        }

        private bool _chbCheckPasportIsChecked;
        [XmlAttribute]
        public bool ChbCheckPasportIsChecked
        {
            get { return _chbCheckPasportIsChecked; }
            set
            {
                if (SetProperty(ref _chbCheckPasportIsChecked, value)) OnPropertyChanged(nameof(ChbCheckPasportIsChecked));
            }
        }

        private int _year;
        [XmlIgnore]
        public int Year
        {
            get { return _year; }
            set
            {
                if (SetProperty(ref _year, value))
                {
                    OnPropertyChanged(nameof(Year));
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
                if (SetProperty(ref _month, value))
                {
                    OnPropertyChanged(nameof(Month));
                    RecalcAbsMonth();
                }
            }
        }

        private void RecalcAbsMonth()
        {
            // Year and Month are zero until AbsMonth is first set, and returning early avoids
            // building a DateTime with month 0, which throws.
            if (_year <= 0 || _month <= 0) return;

            AbsMonth = new DateTime(_year, _month, 1).ToAbsMonth();
        }

        [XmlIgnore]
        public string ImportDir => Path.GetDirectoryName(_filePath);

        public UbrirImportCardDialogOptions()
        {
            EncodingName = "windows-1251";
            AvailableFormatTypes = new List<ReferenceItem>
        {
            new ReferenceItem(((int)FileType.Dbf).ToString(), "dbf"),
            new ReferenceItem(((int)FileType.Xml).ToString(), "Xml")
        };
            SelectedFormatType = (int)FileType.Xml;
        }


        [XmlIgnore]
        public string AsString => SaveGenericSerializer<UbrirImportCardDialogOptions>.Serialize(this);
        [XmlIgnore]
        public BankOptionsState State { get; set; }
        [XmlIgnore]
        public DialogType DialogType => DialogType.ImportCard;

        [XmlIgnore]
        public List<ReferenceItem> AvailableFormatTypes { get; set; }

        /// <summary>
        /// Converts the stored integer back to FileType, passing NotSet as the fallback; ImportData
        /// branches on this value.
        /// </summary>
        [XmlIgnore]
        public FileType SelectedFileType => SelectedFormatType.ToEnum(FileType.NotSet);
        private int _selectedFormatType;
        [XmlAttribute]
        public int SelectedFormatType
        {
            get { return _selectedFormatType; }
            set
            {
                if (SetProperty(ref _selectedFormatType, value))
                {
                    OnPropertyChanged(nameof(SelectedFormatType));
                    // A path picked for one format is dropped when the format changes, so the user
                    // has to choose the file again.
                    FilePath = "";
                }
            }
        }

        public string this[string columnName]
        {
            get
            {
                // A null or empty column name is the whole-object check used by Error, so it also
                // validates FilePath. A blank path passes, and only a non-blank path to a file
                // that does not exist returns the error text.
                if (string.IsNullOrEmpty(columnName) || columnName == nameof(FilePath))
                {
                    if (!string.IsNullOrWhiteSpace(FilePath) && !File.Exists(FilePath))
                        return "Файл не найден";
                }
                return null;
            }
        }

        public string Error => this[null];
    }
}
