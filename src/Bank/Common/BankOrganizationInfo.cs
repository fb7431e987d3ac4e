/*
 * Holds an organization's name, tax number, bank code, account and correspondent account as XML
 * attributes with change notification. It validates them through IDataErrorInfo. The name is
 * required, while the four numeric fields may be empty but otherwise must contain only digits. A
 * null or empty column name checks every field and reports the first error, in a fixed order.
 */
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Common
{
    public class BankOrganizationInfo : TelnoVik.KZ.Core.BaseNotifyPropertyChanged, IHaveBankOrganizationInfo, IDataErrorInfo
    {
        private string _organizationName;
        private string _organizationInn;
        private string _organizationBik;
        private string _organizationAccount;
        private string _organizationCorrespondentAccount;

        [XmlAttribute]
        public string OrganizationName
        {
            get { return _organizationName; }
            set { SetProperty(ref _organizationName, value); }
        }

        [XmlAttribute]
        public string OrganizationInn
        {
            get { return _organizationInn; }
            set { SetProperty(ref _organizationInn, value); }
        }

        [XmlAttribute]
        public string OrganizationBik
        {
            get { return _organizationBik; }
            set { SetProperty(ref _organizationBik, value); }
        }

        [XmlAttribute]
        public string OrganizationAccount
        {
            get { return _organizationAccount; }
            set { SetProperty(ref _organizationAccount, value); }
        }

        [XmlAttribute]
        public string OrganizationCorrespondentAccount
        {
            get { return _organizationCorrespondentAccount; }
            set { SetProperty(ref _organizationCorrespondentAccount, value); }
        }

        /// <summary>
        /// Checks run in the order name, account, INN, BIK, correspondent account, and the first
        /// failure is returned; null means valid.
        /// </summary>
        public string this[string columnName]
        {
            get 
            {
                // A null or empty column name is what Error passes, and it turns on every check
                // below.
                var all = string.IsNullOrEmpty(columnName);
                if (all || columnName == nameof(OrganizationName))
                    if (string.IsNullOrWhiteSpace(OrganizationName))
                        return "Не указано наименование организации";
                if (all || columnName == nameof(OrganizationAccount))
                    if (!(string.IsNullOrWhiteSpace(OrganizationAccount) || OrganizationAccount.All(char.IsDigit)))
                        return "Недопустимые символы";
                if (all || columnName == nameof(OrganizationInn))
                    if (!(string.IsNullOrWhiteSpace(OrganizationInn) || OrganizationInn.All(char.IsDigit)))
                        return "Недопустимые символы";
                if (all || columnName == nameof(OrganizationBik))
                    if (!(string.IsNullOrWhiteSpace(OrganizationBik) || OrganizationBik.All(char.IsDigit)))
                        return "Недопустимые символы";
                if (all || columnName == nameof(OrganizationCorrespondentAccount))
                    if (!(string.IsNullOrWhiteSpace(OrganizationCorrespondentAccount) || OrganizationCorrespondentAccount.All(char.IsDigit)))
                        return "Недопустимые символы";
                return null;
            }
        }

        /// <summary>
        /// True as soon as any field fails, because Error checks them all.
        /// </summary>
        public bool HaveErrors => Error != null;

        public string Error => this[null];
    }
}
