/*
 * Holds a bank contract number and date, plus an optional supplementary agreement, on top of the
 * organization data inherited from BankOrganizationInfo, and serializes them as XML attributes.
 * Its indexer asks the base indexer first and, only if that finds nothing, checks its own fields
 * in a fixed order, returning the first message found. Each setter goes through SetProperty so
 * bindings see changes. Turning the supplementary-agreement flag on or off re-raises change
 * notices for the two dependent fields, so their validation is queried again. AsString returns the
 * serialized form of the current instance.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Alfa
{
    public class AlfaCommonDialogOptions : BankOrganizationInfo, IBankOptions, IDataErrorInfo
    {
        /// <summary>
        /// Numbers start as empty strings rather than null, so a new instance reports "Не указан
        /// номер договора" until a contract number is entered.
        /// </summary>
        public AlfaCommonDialogOptions()
        {
            ContractDate = Consts.EmptyDate;
            СontractNumber = "";

            AdditionalContractDate = Consts.EmptyDate;
            AdditionalContractNumber = "";
        }

        /// <summary>
        /// Kept out of the XML, so State is not part of the serialized options.
        /// </summary>
        [XmlIgnore]
        public BankOptionsState State { get; set; }

        public string AsString => SaveGenericSerializer<AlfaCommonDialogOptions>.Serialize(this);

        #region IDataErrorInfo
        /// <summary>
        /// Hides the base indexer with new. Because the class lists IDataErrorInfo again, interface
        /// calls map here, while calls through a BankOrganizationInfo reference reach only the base
        /// checks.
        /// </summary>
        public new string this[string columnName]
        {
            get
            {
                #region 1.Сначала проверка данных в базовом классе BankOrganizationInfo
                // A base error wins outright. For example, if the base reports a problem for an
                // empty column name, none of the contract fields below are checked.
                if (base[columnName] != null)
                {
                    return base[columnName];
                }
                #endregion
                #region 2.Потом проверка данных в данном классе
                // A null or empty name means a whole-object check: every field below is tested in
                // order, and the first failure is returned.
                bool bColumnNameIsEmpty = string.IsNullOrEmpty(columnName);
                #region  ContractDate
                if (bColumnNameIsEmpty || (columnName == nameof(ContractDate)))
                {
                    if (!DateTimeHelpers.IsValid(ContractDate)) return "Неверно указана дата договора";
                }
                #endregion
                #region СontractNumber
                if (bColumnNameIsEmpty || (columnName == nameof(СontractNumber)))
                {
                    if (string.IsNullOrWhiteSpace(СontractNumber)) return "Не указан номер договора";
                }
                #endregion
                #region AdditionalContractDate
                // The supplementary date and number are validated only while the flag is set, so
                // their values are ignored when it is off.
                if (BHaveAdditionalContractNumber)
                {
                    if (bColumnNameIsEmpty || (columnName == nameof(AdditionalContractDate)))
                    {
                        if (!DateTimeHelpers.IsValid(AdditionalContractDate)) return "Неверно указана дата дополнительного соглашения";
                    }
                }
                #endregion
                #region AdditionalContractNumber
                if (BHaveAdditionalContractNumber)
                {
                    if (bColumnNameIsEmpty || (columnName == nameof(AdditionalContractNumber)))
                    {
                        if (string.IsNullOrWhiteSpace(AdditionalContractNumber)) return "Не указан номер дополнительного соглашения";
                    }
                }
                #endregion
                #region OrganizationId
                if (bColumnNameIsEmpty || (columnName == nameof(OrganizationId)))
                {
                    if (string.IsNullOrWhiteSpace(OrganizationId)) return "Не указан id организации";
                }
                #endregion
                #endregion
                // Null signals that no rule failed for the requested column.
                return null;
            }
        }
        #endregion

        [XmlAttribute]
        public string OrganizationId
        {
            get => _organizationId;
            set => this.SetProperty(ref _organizationId, value);
        }
        private string _organizationId;

        [XmlAttribute]
        public string СontractNumber
        {
            get => _contractNumber;
            set => this.SetProperty(ref _contractNumber, value);
        }
        private string _contractNumber;

        /// <summary>
        /// DataType "date" makes the serializer write only the date part, without time.
        /// </summary>
        [XmlAttribute(DataType = "date")]
        public DateTime ContractDate
        {
            get => _contractDate;
            set => this.SetProperty(ref _contractDate, value);
        }
        private DateTime _contractDate;

        [XmlAttribute]
        public bool BHaveAdditionalContractNumber
        {
            get => _bHaveAdditionalContractNumber;
            set
            {
                // The dependent notices are raised only when SetProperty reports a real change, so
                // bound fields refresh their error state when the flag flips.
                if (this.SetProperty(ref _bHaveAdditionalContractNumber, value))
                {
                    OnPropertyChanged(nameof(AdditionalContractDate));
                    OnPropertyChanged(nameof(AdditionalContractNumber));
                }
            }
        }
        private bool _bHaveAdditionalContractNumber;

        [XmlAttribute]
        public string AdditionalContractNumber
        {
            get => _additionalContractNumber;
            set => this.SetProperty(ref _additionalContractNumber, value);
        }
        private string _additionalContractNumber;

        [XmlAttribute(DataType = "date")]
        public DateTime AdditionalContractDate
        {
            get => _additionalContractDate;
            set => this.SetProperty(ref _additionalContractDate, value);
        }
        private DateTime _additionalContractDate;

        /// <summary>
        /// Mirrors the inherited HaveErrors and raises no change notice of its own.
        /// </summary>
        public bool ContractInfoIsExpanded => HaveErrors;
    }
}
