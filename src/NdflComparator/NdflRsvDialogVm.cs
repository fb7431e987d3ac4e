/*
 * View-model of the 6-NDFL/RSV dialog. It starts from a ChecksumCompareOptions object, exposes
 * year, month and pack folder for binding, and validates year and folder through IDataErrorInfo.
 * Each setter raises a change for ButtonOkIsEnabled so the OK button state is recomputed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.NdflComparator
{
    /// <summary>
    /// VIEW-модель диалога параметров сверки
    /// </summary>
    public class NdflRsvDialogVm : BaseNotifyPropertyChanged, IDataErrorInfo
    {
        public IDictionary<int, string> Years { get; private set; }

        public NdflRsvDialogVm(ChecksumCompareOptions options)
        {
            var dt = DateTime.Now;
            var yearNow = dt.Year;
            // Key 0 is the "-" placeholder. Real years run from 2018 to the current clock year.
            Years = new Dictionary<int, string>() { { 0, "-" } };
            for (int i = 2018; i <= yearNow; i++)
                Years.Add(i, i.ToString());

            // Values are copied in through the setters. The options object itself is not changed
            // in this class; the comparator writes the values back after OK.
            Year = options.Year;
            Month = options.Month;
            PackDirectory = options.PackDirectory;
        }

        /// <summary>
        /// Имя каталога с пачками
        /// </summary>
        private string _packDirectory;
        public string PackDirectory
        {
            get { return _packDirectory; }
            set
            {
                if (value == _packDirectory) return;
                _packDirectory = value;
                OnPropertyChanged("ButtonOkIsEnabled");
                OnPropertyChanged("PackDirectory");
            }
        }

        public bool ButtonOkIsEnabled
        {
            // Both the folder and the year are checked here, so OK stays disabled while the year is 0.
            get { return string.IsNullOrEmpty(this["PackDirectory"]) && string.IsNullOrEmpty(this["Year"]); }
        }

        /// <summary>
        /// Период
        /// </summary>
        private int _year;
        public int Year
        {
            get { return _year; }
            set
            {
                if (value == _year) return;
                _year = value;
                OnPropertyChanged("ButtonOkIsEnabled");
                OnPropertyChanged("Year");
            }
        }

        private int _month;
        public int Month
        {
            get { return _month; }
            set
            {
                // An unchanged value returns early, so no notifications fire.
                if (value == _month) return;
                _month = value;
                OnPropertyChanged("ButtonOkIsEnabled");
                OnPropertyChanged("Month");
            }
        }

        /// <summary>
        /// A null or empty column name runs all checks, while "Year" or "PackDirectory" runs only
        /// its own. The first failing check's message is returned, and null means valid. Month has
        /// no check here.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (string.IsNullOrEmpty(columnName) || columnName == "Year")
                {
                    if (Year == 0)
                        return @"Должен быть указан отчетный период";
                }

                if (string.IsNullOrEmpty(columnName) || columnName == "PackDirectory")
                {
                    if (string.IsNullOrEmpty(PackDirectory))
                        return @"Не указан каталог с данными для сверки";
                    // This is checked against the disk on each call, so a folder deleted later
                    // turns OK off at the next property change.
                    if (!Directory.Exists(PackDirectory))
                        return @"Указанный каталог не существует";
                }

                return null;
            }
        }

        /// <summary>
        /// This property is get-only and never set, so it stays null.
        /// </summary>
        public string Error { get; }
    }
}
