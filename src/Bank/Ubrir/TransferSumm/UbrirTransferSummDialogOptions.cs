/*
 * Holds the options for one transfer registry: registry date, payment date, payment order number,
 * document GUID and file type. These are stored as XML attributes and validated through the error
 * indexer. Defaults are set to today's date and payment order "1". The indexer hides the base one,
 * adds its own checks first and then defers to the base. Changing FileType announces a change of
 * every property, so file-type-dependent validation is re-evaluated.
 */
using System;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Ubrir.TransferSumm
{
    public class UbrirTransferSummDialogOptions : BaseDialogOptionsWithCounter, IBankDialogOptions
    {
        private string _reestrDate;
        private string _payDate;
        private string _payDocumentNumber;
        private string _guideAsString;
        private FileType _fileType;

        public UbrirTransferSummDialogOptions()
        {
            InitializeDefaultValues();
        }

        private void InitializeDefaultValues()
        {
            ReestrDate = DateTime.Now.ToKDateString();
            // The registry number counter read by the business manager for file names, the CSV
            // header and the XML.
            FileNumberVm = new CounterWithSettingsVm(0, "Номер реестра", true, 3, 14)
            {
                UseContinuousNumerationVisibility = true,
            };
            PayDate = DateTime.Now.ToKDateString();
            PayDocumentNumber = "1";
        }


        [XmlIgnore]
        public string AsString
        {
            // Serializes the whole object; XmlIgnore keeps this property out of its own output.
            get { return SaveGenericSerializer<UbrirTransferSummDialogOptions>.Serialize(this); }
        }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public DialogType DialogType
        {
            get { return DialogType.TransferSumm; }
        }

        [XmlAttribute]
        public string ReestrDate
        {
            get { return _reestrDate; }
            set { SetProperty(ref _reestrDate, value); }
        }

        [XmlAttribute]
        public string PayDate
        {
            get { return _payDate; }
            set { SetProperty(ref _payDate, value); }
        }

        [XmlAttribute]
        public string PayDocumentNumber
        {
            get { return _payDocumentNumber; }
            set { SetProperty(ref _payDocumentNumber, value); }
        }

        [XmlAttribute]
        public string GuideAsString
        {
            get { return _guideAsString; }
            set { SetProperty(ref _guideAsString, value); }
        }

        /// <summary>
        /// A null column name runs the global validation of all fields.
        /// </summary>
        public new string Error { get { return this[null]; } }

        public new string this[string columnName]
        {
            get
            {
                // Checks run in a fixed order, and the first failure is returned. The order is
                // registry date, then payment date and payment number, then the base checks.
                var global = string.IsNullOrEmpty(columnName);

                if (global || columnName == "ReestrDate")
                {
                    if (!ReestrDate.ToKDate().IsValid())
                        return "Неверно указана дата реестра";
                }

                // Payment date and payment number are required for every file type except Dbf.
                if (FileType != FileType.Dbf)
                {
                    if (global || columnName == "PayDate")
                    {
                        if (!PayDate.ToKDate().IsValid())
                            return "Неверно указана дата платежки";
                    }

                    if (global || columnName == "PayDocumentNumber")
                    {
                        if (string.IsNullOrWhiteSpace(PayDocumentNumber))
                            return "Не указан номер платежки";
                    }
                }
                return base[columnName];
            }
        }

        [XmlAttribute]
        public FileType FileType
        {
            get { return _fileType; }
            set
            {
                SetProperty(ref _fileType, value);
                // An empty property name signals that all properties changed, so bound error texts
                // are re-read under the new file type.
                OnPropertyChanged("");
            }
        }
    }
}
