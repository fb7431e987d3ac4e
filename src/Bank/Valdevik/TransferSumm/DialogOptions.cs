/*
 * Holds the per-dialog settings for the transfer register: payment purpose, non-resident flag,
 * format and income type. All are XML attributes that raise change notifications. Manager fills
 * their defaults from the table records, and BusinessManager reads them for the file header and
 * the printed sheet.
 */
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Valdevik.TransferSumm
{
    public class DialogOptions : BaseNotifyPropertyChanged, IBankDialogOptions, IBankOptions
    {
        #region Properties

        [XmlAttribute]
        public string PaymentName
        {
            get { return _paymentName; }
            set { SetProperty(ref _paymentName, value); }
        }
        string _paymentName;

        [XmlAttribute]
        public bool NonResidentReestr
        {
            get { return _nonResidentReestr; }
            set { SetProperty(ref _nonResidentReestr, value); }
        }
        bool _nonResidentReestr;

        /// <summary>
        /// Stores the FormatType as an int; BusinessManager converts it back with ToEnum, and
        /// Manager replaces NotDefined with Format201706.
        /// </summary>
        [XmlAttribute]
        public int SelectedFormatType
        {
            get { return _selectedFormatType; }
            set { SetProperty(ref _selectedFormatType, value); }
        }
        int _selectedFormatType;
        /// <summary>
        /// NotDefined as an int, the value Manager treats as no format chosen.
        /// </summary>
        public const int FormatTypeNone = (int)FormatType.NotDefined;

        [XmlAttribute]
        public string IncomeType
        {
            get { return _incomeType; }
            set { SetProperty(ref _incomeType, value); }
        }
        string _incomeType;

        #endregion

        #region IBankDialogOptions Members

        [XmlIgnore]
        public string AsString
        {
            get { return SaveGenericSerializer<DialogOptions>.Serialize(this); }
        }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        /// <summary>
        /// Always TransferSumm for this options type.
        /// </summary>
        [XmlIgnore]
        public DialogType DialogType { get { return DialogType.TransferSumm; } }

        #endregion
    }
}
