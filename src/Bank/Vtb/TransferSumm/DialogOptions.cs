/*
 * Holds the transfer dialog's settings, serializes them through XML attributes and elements, and
 * raises change notifications for the bound UI. The constructor seeds defaults, and
 * ProcessAfterDeserialize sets up the second file counter again once a saved copy is loaded.
 * Setters push extra notifications for computed properties such as IsSecondNumerationFieldVisible
 * and the FileType-dependent visibility flags. The string indexer returns a validation message for
 * a property name, or runs all checks when the name is empty, with the set of checks depending on
 * FileType. BusinessManager reads these values to build file content and file names.
 */
using System;
using System.Collections.Generic;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core;
using System.Xml.Serialization;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;

namespace TelnoVik.KZ.COM.Bank.Vtb.TransferSumm
{
    public class DialogOptions : BaseDialogOptionsWithCounter, IBankDialogOptions, IRequreAfterDeserializeProcessing
    {
        public DialogOptions()
        {
            InitializeDefaultValues();
        }

        private void InitializeDefaultValues()
        {
            // Empty strings rather than null for these two text fields.
            IspolnDolgn = IspolnFio = "";
            IsCheckedEdoBankClient = true;
            IsCheckedOperationTypeCredit = true;
            var vtbReferences = new VtbReferences();
            // A fresh reference list is created only to read its first currency code, "1" (RUR),
            // as the default.
            SelectedCurrencyType = vtbReferences.CurrencyType.First().Code;
            // The date is kept as a string and converted with ToKDate wherever it is used.
            SelectedDate = DateTimeHelpers.ToKDateString(DateTime.Now);
            UseDoubleNumeration = false;
            EncodingName = "windows-1251";
            // IsCheckedEdoBankClient was set true just above, so the conditional argument here is
            // 3.
            FileNumberVm = new CounterWithSettingsVm(1, "Порядковый номер файла", false, IsCheckedEdoBankClient ? 3 : 2, 14);
            // The second counter hides the continuous numeration option; ProcessAfterDeserialize
            // sets the same caption and flag again after loading.
            FileNumberSecondVm = new CounterWithSettingsVm(1, "Номер файла к платежному поручению", false, 2, 14) { UseContinuousNumerationVisibility = false };
        }

        [XmlIgnore]
        public string AsString
        {
            get
            {
                // Serialized form of the whole object, recomputed on each read.
                return SaveGenericSerializer<DialogOptions>.Serialize(this);
            }
        }

        [XmlIgnore]
        public string SelectedOperationType
        {
            get
            {
                // Value written into the text header; the two strings equal the codes in
                // VtbReferences.OperationType.
                if (!IsCheckedOperationTypeCredit)
                    return "DEBIT";
                return "CREDIT";
            }
        }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public DialogType DialogType { get { return DialogType.TransferSumm; } }

        [XmlIgnore]
        public bool IsSecondNumerationFieldVisible
        {
            get
            {
                // True only for non-EDO files with double numeration, which is also the only case
                // in which GenerateFileName appends the second file number; the setters of both
                // inputs notify this property.
                return !IsCheckedEdoBankClient && UseDoubleNumeration;
            }
        }

        #region Имеются в файле настроек

        private bool _bPrintFileName;
        /// <summary>
        /// Печатать имя файла
        /// </summary>
        [XmlAttribute]
        public bool BPrintFileName
        {
            get { return _bPrintFileName; }
            set { this.SetProperty(ref _bPrintFileName, value); }
        }

        private string _fileName;
        /// <summary>
        /// Полное имя файла
        /// </summary>
        [XmlAttribute]
        public string FileName
        {
            get { return _fileName; }
            set { this.SetProperty(ref _fileName, value); }
        }

        private string _ispolnDolgn;
        [XmlAttribute]
        public string IspolnDolgn
        {
            get { return _ispolnDolgn; }
            set { this.SetProperty(ref _ispolnDolgn, value); }
        }

        private string _ispolnFio;
        [XmlAttribute]
        public string IspolnFio
        {
            get { return _ispolnFio; }
            set { this.SetProperty(ref _ispolnFio, value); }
        }

        private string _encodingName;
        [XmlAttribute]
        public string EncodingName
        {
            get { return _encodingName; }
            set { this.SetProperty(ref _encodingName, value); }
        }

        private bool _isCheckedEdoBankClient;
        [XmlAttribute]
        public bool IsCheckedEdoBankClient
        {
            get { return _isCheckedEdoBankClient; }
            set
            {
                // The computed visibility is notified only when SetProperty reports an actual
                // change.
                if (SetProperty(ref _isCheckedEdoBankClient, value))
                {
                    OnPropertyChanged("IsSecondNumerationFieldVisible");
                }
            }
        }

        private bool _isCheckedSendSmsCode;
        [XmlAttribute]
        public bool IsCheckedSendSmsCode
        {
            get { return _isCheckedSendSmsCode; }
            set
            {
                if (SetProperty(ref _isCheckedSendSmsCode, value))
                {
                    OnPropertyChanged("IsCheckedSendSmsCode");
                }
            }
        }

        private bool _isCheckedOperationTypeCredit;
        [XmlAttribute]
        public bool IsCheckedOperationTypeCredit
        {
            get { return _isCheckedOperationTypeCredit; }

            set { SetProperty(ref _isCheckedOperationTypeCredit, value); }
        }

        /// <summary>
        /// Holds a currency code from VtbReferences.CurrencyType, not its display text.
        /// </summary>
        private string _selectedCurrencyType;
        [XmlAttribute]
        public string SelectedCurrencyType
        {
            get { return _selectedCurrencyType; }
            set { this.SetProperty(ref _selectedCurrencyType, value); }
        }

        private string _selectedDate;
        [XmlAttribute]
        public string SelectedDate
        {
            get { return _selectedDate; }

            set { SetProperty(ref _selectedDate, value); }
        }

        /// <summary>
        /// Serialized as a child element named FileNumberSecondVm rather than an attribute.
        /// </summary>
        [XmlElement("FileNumberSecondVm")]
        public CounterWithSettingsVm FileNumberSecondVm { get; set; }

        private bool _useDoubleNumeration;
        [XmlAttribute]
        public bool UseDoubleNumeration
        {
            get { return _useDoubleNumeration; }
            set
            {
                if (SetProperty(ref _useDoubleNumeration, value))
                {
                    OnPropertyChanged("IsSecondNumerationFieldVisible");
                }
            }
        }

        private string _smsCode;
        /// <summary>
        /// Unlike its neighbours this property carries no XmlAttribute marker; BusinessManager
        /// converts it with ToInt for XML files.
        /// </summary>
        public string SmsCode
        {
            get { return _smsCode; }

            set { SetProperty(ref _smsCode, value); }
        }

        #endregion
        /// <summary>
        /// A message from the base indexer wins; otherwise the checks below run for the named
        /// property, or all of them when the name is null or empty. The first failing check's
        /// message is returned, and null means valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (base[columnName] != null)
                {
                    return base[columnName];
                }
                var isEmptyColumnName = string.IsNullOrEmpty(columnName);
                if (isEmptyColumnName || columnName == "SelectedDate")
                {
                    // The date string must convert to a valid date through ToKDate.
                    if (!DateTimeHelpers.IsValid(SelectedDate.ToKDate()))
                    {
                        return "Неверно указана дата создания файла";
                    }
                }
                // XML files need a register number, which feeds both the file name and the
                // register, and a payment type code.
                if (FileType == FileType.Xml)
                {
                    if (isEmptyColumnName || columnName == "ReestrNumber")
                    {
                        if (string.IsNullOrWhiteSpace(ReestrNumber))
                        {
                            return "Неверно указан номер реестра";
                        }
                    }
                    if ((isEmptyColumnName || columnName == "SmsCode") && string.IsNullOrEmpty(SmsCode))
                    {
                        return "Не указан тип выплаты";
                    }
                }
                else
                {
                    // For text files a payment type is needed only when sending the SMS code is
                    // checked, and the message is reported against either property.
                    if (isEmptyColumnName || columnName == "IsCheckedSendSmsCode" || columnName == "SmsCode")
                    {
                        if (IsCheckedSendSmsCode && string.IsNullOrEmpty(SmsCode))
                        {
                            return "Не указан тип выплаты";
                        }
                    }
                    if (isEmptyColumnName || columnName == "FileNumberVm")
                    {
                        // Only negative counter values are rejected; zero passes.
                        if (FileNumberVm.Value < 0)
                        {
                            return "не указан порядковый номер файла";
                        }
                    }
                    if (isEmptyColumnName || columnName == "FileNumberSecondVm")
                    {
                        // The second number is checked only when double numeration is on.
                        if (UseDoubleNumeration && FileNumberSecondVm.Value < 0)
                        {
                            return "не указан номер файла к платежному поручению";
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Hides the base member and builds a new dictionary on each read with the two formats this
        /// dialog offers.
        /// </summary>
        [XmlIgnore]
        public new static Dictionary<FileType, string> AllowedFormats
        {
            get
            {
                return new Dictionary<FileType, string>
                    {
                        { FileType.Txt, "Txt" }, 
                        { FileType.Xml, "Xml" }
                    };
            }
        }

        private FileType _fileType;
        [XmlAttribute]
        public new FileType FileType
        {
            get { return _fileType; }
            set
            {
                this.SetProperty(ref _fileType, value);
                // An empty property name tells WPF bindings that all properties changed, so the
                // visibility flags and the FileType-dependent validation are read again.
                OnPropertyChanged("");
            }
        }

        private string _guideAsString;
        [XmlAttribute]
        public string GuideAsString
        {
            get { return _guideAsString; }
            set { this.SetProperty(ref _guideAsString, value); }
        }

        private string _reestrNumber;
        public string ReestrNumber
        {
            get { return _reestrNumber; }
            set { this.SetProperty(ref _reestrNumber, value); }
        }

        public new void ProcessAfterDeserialize()
        {
            // The base step runs first, then the second counter gets the same caption and hidden
            // option the constructor gives it.
            base.ProcessAfterDeserialize();
            FileNumberSecondVm.Caption = "Номер файла к платежному поручению";
            FileNumberSecondVm.UseContinuousNumerationVisibility = false;
        }

        /// <summary>
        /// True only for XML; refreshed through the empty-name notification raised by the FileType
        /// setter.
        /// </summary>
        public bool AdditionalDataXmlVisibility
        {
            get
            {
                if (FileType != FileType.Xml)
                    return false;

                return true;
            }
        }

        public bool AdditionalDataTxtVisibility
        {
            get
            {
                if (FileType != FileType.Txt)
                    return false;

                return true;
            }
        }

        private bool _isCheckedMulti;

        [XmlAttribute]
        public bool IsCheckedMulti
        {
            get { return _isCheckedMulti; }
            set
            {
                // When set, this flag takes precedence over every other flag when
                // VtbTxtWriterHelper picks the row type.
                if (SetProperty(ref _isCheckedMulti, value))
                    OnPropertyChanged("IsCheckedMulti");
            }
        }
    }
}
