/*
 * Holds the dialog settings for one bank export and checks them. It covers the contract number and
 * date, the enterprise code, the executor's contact data and the output file type, and AsString
 * serializes the XML-attribute properties. The IDataErrorInfo indexer applies its rules according
 * to FileType, and FileType also drives the two visibility flags. Every setter goes through
 * SetProperty, so bound views are notified of changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Ubrir
{
    /// <summary>
    /// Validation the indexer does not handle falls through to the BankOrganizationInfo base.
    /// </summary>
    public class UbrirCommonDialogOptions : BankOrganizationInfo, IBankOptions, IDataErrorInfo
    {
        private string _contractNumber;
        /// <summary>
        /// Maps each selectable FileType to its display label, three entries in all. Because
        /// AllowedFormats is XmlIgnore, this table is never persisted and each instance starts with
        /// the same three formats.
        /// </summary>
        private Dictionary<FileType, string> _allowedFormats = new Dictionary<FileType, string>
        {
            {FileType.Dbf, "Dbf"},
            {FileType.Xml, "Xml"},
            {FileType.Csv, "Csv"}
        };

        public UbrirCommonDialogOptions()
        {
            // Both contract fields start as empty strings rather than null, so the indexer can
            // call ContractDate.ToKDate() on a fresh instance.
            ContractDate = СontractNumber = "";
            // With NotSet, the indexer checks the enterprise code, contract date and contract
            // number, but not the executor fields, and the executor group box stays hidden.
            FileType = FileType.NotSet;
        }

        [XmlAttribute]
        public string СontractNumber
        {
            get { return _contractNumber; }
            set { SetProperty(ref _contractNumber, value); }
        }

        [XmlIgnore]
        public Dictionary<FileType, string> AllowedFormats
        {
            get => _allowedFormats;
            set => SetProperty(ref _allowedFormats, value);
        }
        
        [XmlAttribute]
        public string ContractDate
        {
            get { return _contractDate; }
            set { SetProperty(ref _contractDate, value); }
        }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public string AsString => SaveGenericSerializer<UbrirCommonDialogOptions>.Serialize(this);

        private string _contractDate;

        [XmlAttribute]
        public string EnterpriseCode
        {
            get => _enterpriseCode;
            set => SetProperty(ref _enterpriseCode, value);
        }

        [XmlAttribute]
        public string ExecutorFio
        {
            get => _executorFio;
            set => SetProperty(ref _executorFio, value);
        }

        [XmlAttribute]
        public string ExecutorPhoneNumber
        {
            get => _executorPhoneNumber;
            set => SetProperty(ref _executorPhoneNumber, value);
        }

        [XmlAttribute]
        public string ExecutorEmail
        {
            get => _executorEmail;
            set => SetProperty(ref _executorEmail, value);
        }


        private string _enterpriseCode;
        private string _executorFio;
        private string _executorPhoneNumber;
        private string _executorEmail;
        private FileType _fileType;
        [XmlIgnore]
        public FileType FileType
        {
            get => _fileType;
            set
            {
                SetProperty(ref _fileType, value);
                // A change notification with an empty property name tells WPF bindings that all
                // properties changed. Bound views then re-read the derived visibility flags and
                // re-run validation, which both depend on FileType.
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// The executor group box is shown only for Csv, matching the only case where the indexer
        /// demands executor data.
        /// </summary>
        public bool ExecutorGroupBoxVisibility => FileType != FileType.Csv ? false : true;
        /// <summary>
        /// Additional settings are hidden only for Dbf, the type that skips every check after the
        /// enterprise code.
        /// </summary>
        public bool AdditionalSettingVisibility => FileType != FileType.Dbf;
        
        /// <summary>
        /// True when any one of the three executor fields is null, empty or whitespace.
        /// </summary>
        public bool ExecutorDataIsNullOrWhiteSpace => string.IsNullOrWhiteSpace(ExecutorFio) || string.IsNullOrWhiteSpace(ExecutorPhoneNumber) || string.IsNullOrWhiteSpace(ExecutorEmail);
        /// <summary>
        /// Passing null makes the indexer run every rule in order and return the first failing
        /// message, or null when nothing fails.
        /// </summary>
        public string Error => this[null];
        
        /// <summary>
        /// A null or empty column name means "check all". Checks run in a fixed order and the first
        /// failure wins. For example, with Csv and every field filled except ExecutorEmail, Error
        /// returns the e-mail message.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var all = string.IsNullOrEmpty(columnName);
                if (all || (columnName == nameof(EnterpriseCode)))
                    if (string.IsNullOrWhiteSpace(EnterpriseCode))
                        return "Не указан код организации";
                // For Dbf the indexer returns null for every column past the enterprise code,
                // including the base class's own columns. A Dbf export therefore needs only the
                // enterprise code.
                if (FileType == FileType.Dbf)
                    return null;
                if (all || (columnName == nameof(ContractDate)))
                    if (!DateTimeHelpers.IsValid(ContractDate.ToKDate()))
                        return "Неверно указана дата договора";
                if (all || (columnName == nameof(СontractNumber)))
                    if (string.IsNullOrWhiteSpace(СontractNumber))
                        return "Не указан номер договора";
                // Executor contact data is required only for Csv, the same case in which
                // ExecutorGroupBoxVisibility shows it.
                if (FileType == FileType.Csv)
                {
                    if (all || (columnName == nameof(ExecutorFio)))
                        if (string.IsNullOrWhiteSpace(ExecutorFio))
                            return "Не указан исполнитель";
                    if (all || (columnName == nameof(ExecutorPhoneNumber)))
                        if (string.IsNullOrWhiteSpace(ExecutorPhoneNumber))
                            return "Не указан телефон исполнителя";
                    if (all || (columnName == nameof(ExecutorEmail)))
                        if (string.IsNullOrWhiteSpace(ExecutorEmail))
                            return "Не указана эл.почта исполнителя";
                }
                // The base indexer receives the same column name, so base rules are reached only
                // for non-Dbf types once every check above has passed.
                return base[columnName];
            }
        }
    }
}
