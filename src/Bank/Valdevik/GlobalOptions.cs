/*
 * Holds the bank-wide settings for the Valdevik register: organization number, code page flag and
 * register date. Each setting raises change notifications through SetProperty and is stored as an
 * XML attribute, while FileEncoding, State and the string alias are left out of the XML.
 * LoadFromFileOldFormat builds a default instance and takes the organization number from a legacy
 * data file. Manager calls it while State is still NotInitialized. The IDataErrorInfo members
 * validate the organization number for the bound form.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Valdevik
{
    public class GlobalOptions : BaseNotifyPropertyChanged, IBankOptions, IDataErrorInfo
    {
        [XmlIgnore]
        public Encoding FileEncoding
        {
            // Windows code page 1251 when WinEncoding is set, otherwise DOS code page 866;
            // BusinessManager hands the result to the text file writer.
            get { return WinEncoding ? Encoding.GetEncoding(1251) : Encoding.GetEncoding(866); }
        }

        /// <summary>
        /// Defaults to organization 0, the Windows code page and the current time; organization 0
        /// fails the indexer's check until a real number is set.
        /// </summary>
        public GlobalOptions() : this(0, true, DateTime.Now)
        {
            
        }

        public GlobalOptions(int organizationNumber, bool winEncoding, DateTime selectedDate)
        {
            OrganizationNumber = organizationNumber;
            WinEncoding = winEncoding;
            SelectedDate = selectedDate;
            // Manager reads this state to decide whether to replace the options with data from the
            // legacy file.
            State = BankOptionsState.NotInitialized;
        }

        #region Properties

        /// <summary>
        /// Text alias for binding; it is the column name the indexer validates, and its setter
        /// converts through ToInt.
        /// </summary>
        [XmlIgnore]
        public string OrganizationNumberAsString
        {
            get { return OrganizationNumber.ToString(); }
            set { OrganizationNumber = value.ToInt(); }
        }
        
        [XmlAttribute]
        public int OrganizationNumber
        {
            get { return _organizationNumber; }
            set { SetProperty(ref _organizationNumber, value); }
        }
        int _organizationNumber;

        [XmlAttribute]
        public bool WinEncoding
        {
            get { return _winEncoding; }
            set { SetProperty(ref _winEncoding, value); }
        }
        bool _winEncoding;

        [XmlAttribute]
        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set { SetProperty(ref _selectedDate, value); }
        }
        DateTime _selectedDate;
        #endregion

        #region IBankOptions Members

        [XmlIgnore]
        public string AsString
        {
            get { return SaveGenericSerializer<GlobalOptions>.Serialize(this); }
        }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        #endregion

        #region LoadFromFileOldFormat

        public static GlobalOptions LoadFromFileOldFormat()
        {
            var comOptions = new GlobalOptions();

            string netassemblypath = Assembly.GetExecutingAssembly().Location;
            // Without an assembly location the defaults are returned as built.
            if (netassemblypath == null)
                return comOptions;

            // Climbs from the assembly's folder to that folder's parent; e.g. an assembly in
            // C:\App\Bin\ leads to C:\App\SCRIPT\BANK\VALDEVIK.dat.
            string rootPath = Directory.GetParent(Directory.GetParent(netassemblypath).FullName).FullName;

            string path = rootPath + "\\SCRIPT\\BANK\\VALDEVIK.dat";
            if (!File.Exists(path))
                return comOptions;

            using (var sr = new StreamReader(path))
            {
                string line;
                if ((line = sr.ReadLine()) == null)
                    return comOptions;

                // Only the first nine characters of the first line are read as the number, and a
                // result of zero or below keeps the default 0.
                var num = line.Substring(0, 9).ToInt();
                if (num > 0) comOptions.OrganizationNumber = num;
            }

            return comOptions;
        }

        #endregion

        #region Implementation of IDataErrorInfo

        public string this[string columnName]
        {
            get
            {
                // A null or empty name asks for whole-object validation, which is how Error reuses
                // this check.
                if (string.IsNullOrEmpty(columnName) || columnName == "OrganizationNumberAsString")
                {
                    if (OrganizationNumber < 1)
                        return "Значение должно быть больше нуля";
                }
                return null;
            }
        }

        public string Error
        {
            get { return ((IDataErrorInfo)this)[null]; }
        }

        #endregion
    }
}
