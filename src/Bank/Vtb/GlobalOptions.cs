/*
 * Holds bank export settings as XML-serializable attributes and validates them for WPF binding
 * through IDataErrorInfo. Every setter goes through SetProperty with the property's name to raise
 * change notifications. FileType and IsCheckedEdoBankClient also raise a notification with an
 * empty name, which asks bindings to refresh every property. This reruns validation for the fields
 * whose rules depend on those two. The indexer first defers to the base class's rules and then
 * applies rules chosen by file type and the EDO checkbox.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Vtb
{
    public class GlobalOptions : BankOrganizationInfo, IBankOptions, IDataErrorInfo
    {
        /// <summary>
        /// XmlSerializer writes empty strings as empty attributes, whereas null ones would be
        /// omitted.
        /// </summary>
        public GlobalOptions()
        {
            ContractDate = "";
            BankDepartmentName = "";
        }

        [XmlAttribute]
        public string ContractNumber
        {
            get { return _contractNumber; }
            set { this.SetProperty(ref _contractNumber, value, "ContractNumber"); }
        }

        [XmlAttribute]
        public string ContractDate
        {
            get { return _contractDate; }
            set { this.SetProperty(ref _contractDate, value, "ContractDate"); }
        }

        [XmlAttribute]
        public string BankDepartmentName
        {
            get { return _bankDepartmentName; }
            set { this.SetProperty(ref _bankDepartmentName, value, "BankDepartmentName"); }
        }

        [XmlAttribute]
        public int Uip
        {
            get { return _uip; }
            set { this.SetProperty(ref _uip, value, "Uip"); }
        }

        [XmlIgnore]
        public string UipAsString
        {
            // Zero-padded to ten digits, so 42 gives "0000000042".
            get { return string.Format("{0:D10}", Uip); }
        }

        [XmlAttribute]
        public string Unk
        {
            get { return _unk; }
            set { this.SetProperty(ref _unk, value, "Unk"); }
        }

        [XmlIgnore]
        public string UnkAsString
        {
            get { return Unk ?? ""; }
        }

        [XmlAttribute]
        public int FinInsNumber
        {
            get { return _finInsNumber; }
            set { this.SetProperty(ref _finInsNumber, value, "FinInsNumber"); }
        }

        [XmlIgnore]
        public string FinInsNumberAsString
        {
            // Five digits with leading zeros: 7 gives "00007", while 123456 keeps all six digits.
            get { return string.Format("{0:D5}", FinInsNumber); }
        }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public string AsString
        {
            get { return SaveGenericSerializer<GlobalOptions>.Serialize(this); }
        }

        [XmlAttribute]
        public string BankDepartmentNumber
        {
            get { return _bankDepartmentNumber; }
            set { this.SetProperty(ref _bankDepartmentNumber, value, "BankDepartmentNumber"); }
        }

        /// <summary>
        /// Not serialized, so a reloaded object starts with the enum's default value until this is
        /// set again. The empty-name refresh here is raised even when the value did not change.
        /// </summary>
        [XmlIgnore]
        public FileType FileType
        {
            get { return _fileType; }
            set
            {
                this.SetProperty(ref _fileType, value, "FileType");
                OnPropertyChanged("");
            }
        }
        
        [XmlIgnore]
        public bool IsCheckedEdoBankClient
        {
            get { return _isCheckedEdoBankClient; }
            set
            {
                // Unlike FileType, the full refresh here is raised only when SetProperty reports a
                // change.
                if(this.SetProperty(ref _isCheckedEdoBankClient, value, "IsCheckedEdoBankClient"))
                {
                    OnPropertyChanged("");
                }
            }
        }

        /// <summary>
        /// An empty or null column name means whole-object validation, and the first failing rule's
        /// message is returned in the order written. A per-field call returns only that field's
        /// error, and null means valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if(base[columnName] != null)
                    return base[columnName];

                bool fullValidation = string.IsNullOrEmpty(columnName);

                // Xml files need a contract number, a valid contract date and a department number.
                // Other types need FinInsNumber ≥ 1 and Unk when EDO is checked, or Uip ≥ 1
                // otherwise. Fields of the inactive branch are never reported.
                if(FileType == FileType.Xml)
                {
                    if((fullValidation || columnName == "ContractNumber"))
                    {
                        if(string.IsNullOrWhiteSpace(ContractNumber))
                            return "Не указан \"Номер договора\"";
                    }
                    if((fullValidation || columnName == "ContractDate"))
                    {
                        if(!DateTimeHelpers.ToKDate(ContractDate).IsValid())
                            return "Неверно указана \"дата договора\"";
                    }
                    if((fullValidation || columnName == "BankDepartmentNumber"))
                    {
                        if(string.IsNullOrWhiteSpace(BankDepartmentNumber))
                            return "Не указан \"Номер отделения банка\"";
                    }
                }
                else
                {
                    if(IsCheckedEdoBankClient)
                    {
                        if((fullValidation || columnName == "FinInsNumber"))
                        {
                            if(FinInsNumber < 1)
                                return "Не указан \"№ финансового института\"";
                        }
                        if((fullValidation || columnName == "Unk"))
                        {
                            if(string.IsNullOrWhiteSpace(Unk))
                                return "Не указан \"Уникальный номер клиента \"";
                        }
                    }
                    else
                    {
                        if((fullValidation || columnName == "Uip"))
                        {
                            if(Uip < 1)
                                return "Не указан \"Уникальный идентификатор Предприятия\"";
                        }
                    }
                }
                    
                return null;
            }
        }

        private string _contractNumber;
        private string _contractDate;
        private string _bankDepartmentName;
        private int _uip;
        private string _unk;
        private int _finInsNumber;
        private string _bankDepartmentNumber;
        private FileType _fileType;
        private bool _isCheckedEdoBankClient;
    }
}
