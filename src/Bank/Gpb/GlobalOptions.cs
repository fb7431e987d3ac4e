/*
 * Holds the bank-wide settings for this module, an organization number and a filial number, both
 * saved as XML attributes while State is left out of serialization. Setters go through the base
 * class's SetProperty, AsString returns the object as text from SaveGenericSerializer, and the
 * string indexer with Error supplies validation messages.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Gpb
{
    public class GlobalOptions : BaseNotifyPropertyChanged, IBankOptions
    {
        [XmlAttribute]
        public int OrganizationNumber
        {
            get
            {
                return _organizationNumber;
            }
            set
            {
                SetProperty(ref _organizationNumber, value, () => OrganizationNumber);
            }
        }

        [XmlAttribute]
        public string FilialNumber
        {
            get
            {
                return _filialNumber;
            }
            set
            {
                SetProperty(ref _filialNumber, value, () => FilialNumber);
            }
        }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        public string AsString
        {
            get
            {
                return SaveGenericSerializer<GlobalOptions>.Serialize(this);
            }
        }

        public string this[string columnName]
        {
            get
            {
                // A null or empty column name means "check every rule", which is how Error reaches
                // this check. Zero or a negative number gives the message: 0 fails and 1 passes.
                if (string.IsNullOrEmpty(columnName) || columnName == "OrganizationNumber")
                    if (OrganizationNumber < 1)
                        return "Не указан \"Код организации\"";

                return null;
            }
        }

        public string Error
        {
            get
            {
                return this[null];
            }
        }
        private int _organizationNumber;
        private string _filialNumber;
    }
}
