/*
 * View-model of the 2-NDFL/6-NDFL comparison dialog. It offers a year list, holds the chosen year
 * and pack folder, and validates both through IDataErrorInfo. Each setter also raises a change for
 * ButtonOkIsEnabled, which reruns the whole validation so the OK button follows the inputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Forms;

namespace TelnoVik.KZ.COM.NdflComparator
{
    /// <summary>
    /// VIEW-модель диалога параметров сверки
    /// </summary>
    public class ComparatorNdflDialogVm : BaseNotifyPropertyChanged, IDataErrorInfo
    {
        public IDictionary<int, string> Years { get; private set; }

        public ComparatorNdflDialogVm()
        {
            var dt = DateTime.Now;
            var yearNow = dt.Year;
            // Key 0 is the "-" placeholder that means no year. Real years run from 2018 through
            // the current clock year, and each is shown as its own number.
            Years = new Dictionary<int, string>() { { 0, "-" } };
            for (int i = 2018; i <= yearNow; i++)
                Years.Add(i, i.ToString());
            // Starting at 0 keeps the year error showing until a year is picked.
            _year = 0;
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

        /// <summary>
        /// Состояние кнопки "Ок"
        /// </summary>
        public bool ButtonOkIsEnabled
        {
            // A null column name makes the indexer run every check and return the first error text
            // or null. OK is therefore enabled only when a year is set and the folder exists.
            get { return string.IsNullOrEmpty(this[null]); }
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
                    // This reads the disk on each call, so a folder removed after selection turns
                    // OK off at the next property change.
                    if (!Directory.Exists(PackDirectory))
                        return @"Указанный каталог не существует";
                }
                return null;
            }
        }

        /// <summary>
        /// This property is get-only and never assigned, so it stays null and no object-level error
        /// is reported.
        /// </summary>
        public string Error { get; }
    }

    public class ComparatorNdflDialogVmMock : ComparatorNdflDialogVm
    {
        public ComparatorNdflDialogVmMock()
        {
            // These values go through the setters, so the same change notifications fire as for
            // user input.
            PackDirectory = @"D:\_temp2";
            Year = 349.AbsMonthToDate().Year;
        }
    }
}
