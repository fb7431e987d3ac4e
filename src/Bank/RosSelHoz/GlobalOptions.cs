/*
 * Holds the bank-wide settings for this bank's export: contract number, contract date and bank
 * department, on top of the organization details inherited from BankOrganizationInfo. The three
 * strings are saved as XML attributes, while State and AsString are excluded from serialization.
 * AsString serializes the whole object through SaveGenericSerializer, and validation is handed to
 * the inherited indexer.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;

namespace TelnoVik.KZ.COM.Bank.RosSelHoz
{
    public class GlobalOptions : BankOrganizationInfo, IBankOptions, IDataErrorInfo
    {
        /// <summary>
        /// Starts all three strings as empty rather than null; the contract number is later written
        /// into an XAttribute, which rejects a null value.
        /// </summary>
        public GlobalOptions()
        {
            ContractDate = СontractNumber = "";
            BankDepartment = "";
        }
        private string _contractNumber;
        [XmlAttribute]
        public string СontractNumber
        {
            get { return _contractNumber; }
            set { SetProperty(ref _contractNumber, value, nameof(СontractNumber)); }
        }

        private string _contractDate;
        [XmlAttribute]
        public string ContractDate
        {
            get { return _contractDate; }
            set { SetProperty(ref _contractDate, value, nameof(ContractDate)); }
        }

        private string _bankDepartment;
        [XmlAttribute]
        public string BankDepartment
        {
            get { return _bankDepartment; }
            set { SetProperty(ref _bankDepartment, value, nameof(BankDepartment)); }
        }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public string AsString => SaveGenericSerializer<GlobalOptions>.Serialize(this);

        /// <summary>
        /// Hides the base indexer but returns whatever base[columnName] gives, so the inherited
        /// organization checks are the only rules; Error asks with a null column name.
        /// </summary>
        public new string this[string columnName]
        {
            get
            {
                var result = base[columnName];
                if (result != null)
                    return result;
                return null;
            }
        }

        public new string Error => this[null];
    }
}
