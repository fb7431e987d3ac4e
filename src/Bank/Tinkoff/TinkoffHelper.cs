/*
 * Holds the settings shared by the Tinkoff registry dialogs: a contract number and date, added to
 * the organization details inherited from BankOrganizationInfo. It also provides a year-month-day
 * date formatter. The contract fields persist as XML attributes and can be dumped through
 * AsString, while State stays out of the XML. Validation goes through the IDataErrorInfo indexer,
 * which consults the base class before its own checks.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Tinkoff
{
    public static class TinkoffHelper
    {
        /// <summary>
        /// Formats as zero-padded year-month-day, the same form XML date values use.
        /// </summary>
        public static string ToTinkoffDateString(this DateTime date)
        {
            return date.ToString("yyyy-MM-dd");
        }
    }

    public class TinkoffCommonDialogOptions : BankOrganizationInfo, IBankOptions, IDataErrorInfo
    {
        private string _contractNumber;
        private DateTime _contractDate;

        public TinkoffCommonDialogOptions()
        {
            ContractDate = Consts.EmptyDate;
            // The number starts as an empty string, so the indexer reports it as missing until the
            // user types one.
            СontractNumber = "";
        }

        [XmlAttribute]
        public string СontractNumber
        {
            get { return _contractNumber; }
            [PersistentCall] set { SetProperty(ref _contractNumber, value); }
        }

        [XmlAttribute(DataType = "date")]
        public DateTime ContractDate
        {
            get { return _contractDate; }
            [PersistentCall] set { SetProperty(ref _contractDate, value); }
        }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public string AsString { get { return SaveGenericSerializer<TinkoffCommonDialogOptions>.Serialize(this); } }

        /// <summary>
        /// A null or empty column name runs every check and returns the first error found; errors
        /// reported by the base class take priority over the contract checks.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (base[columnName] != null)
                    return base[columnName];

                if ((string.IsNullOrEmpty(columnName) || columnName == "ContractDate") && !DateTimeHelpers.IsValid(ContractDate))
                    return "Неверно указана дата договора";
                if ((string.IsNullOrEmpty(columnName) || columnName == "СontractNumber") && string.IsNullOrWhiteSpace(СontractNumber))
                    return "Не указан номер договора";

                return null;
            }
        }
    }
}
