/*
 * Holds the account-opening dialog choices that are saved as XML attributes: format type, file
 * type and card type.
 */
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Valdevik.OpenCard
{
    public class DialogOptions : BaseNotifyPropertyChanged, IBankDialogOptions
    {
        /// <summary>
        /// Kept as an int for XML; readers convert it with ToEnum, falling back to
        /// FormatType.NotDefined.
        /// </summary>
        private int _selectedFormatType;
        public const int FormatTypeNone = (int)FormatType.NotDefined;
        private string _selectedFileType;
        private string _selectedCardType;
        
        [XmlAttribute]
        public int SelectedFormatType
        {
            get { return _selectedFormatType; }
            // SetProperty raises PropertyChanged, and Manager watches this property to refill its
            // reference lists.
            set { SetProperty(ref _selectedFormatType, value); }
        }

        [XmlAttribute]
        public string SelectedFileType
        {
            get { return _selectedFileType; }
            set { SetProperty(ref _selectedFileType, value); }
        }
        
        [XmlAttribute]
        public string SelectedCardType
        {
            get { return _selectedCardType; }
            set { SetProperty(ref _selectedCardType, value); }
        }

        /// <summary>
        /// Serializes the current choices; State is left out because of XmlIgnore.
        /// </summary>
        public string AsString => SaveGenericSerializer<DialogOptions>.Serialize(this);

        /// <summary>
        /// State is runtime-only. NotInitialized tells the manager to fill in defaults on load.
        /// </summary>
        [XmlIgnore]
        public BankOptionsState State { get; set; }

        public DialogType DialogType => DialogType.OpenCard;
    }
}
