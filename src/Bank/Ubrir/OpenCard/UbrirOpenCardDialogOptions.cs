/*
 * Holds the per-dialog settings for card issuing: registry date, document GUID, office code, file
 * format and the inherited registry-number counter. Properties marked XmlAttribute are persisted,
 * and XmlIgnore keeps the computed ones out. Validation runs through IDataErrorInfo, and the
 * office code is checked only when the CSV format is chosen.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.COM.Bank.Ubrir.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Ubrir.OpenCard
{
    public class UbrirOpenCardDialogOptions : BaseDialogOptionsWithCounter, IBankDialogOptions, IDataErrorInfo
    {
        private string _reestrDate;
        private string _guideAsString;
        private string _officeCode;
        private FileType _fileType;

        public UbrirOpenCardDialogOptions()
        {
            InitializeDefaultValues();
        }

        private void InitializeDefaultValues()
        {
            // Defaults to today as a K-date string; the manager overwrites it with today again
            // whenever options were not filled from table data.
            ReestrDate = DateTimeHelpers.ToKDateString(System.DateTime.Now);
            // This counter supplies the registry number used in the XML НомерРеестра attribute,
            // the CSV header and the DBF and XML file names.
            FileNumberVm = new CounterWithSettingsVm(0, "Номер реестра", true, 3, 14);
            FileNumberVm.UseContinuousNumerationVisibility = true;
        }

        [XmlIgnore]
        public string AsString
        {
            // Serialises the whole object, so only XmlAttribute properties and the inherited
            // serialisable state end up in the string.
            get { return SaveGenericSerializer<UbrirOpenCardDialogOptions>.Serialize(this); }
        }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public DialogType DialogType
        {
            // Fixed value; this options type always reports TransferSumm.
            get { return DialogType.TransferSumm; }
        }

        [XmlAttribute]
        public string ReestrDate { get { return _reestrDate; } set { SetProperty(ref _reestrDate, value); } }

        [XmlAttribute]
        public string GuideAsString { get { return _guideAsString; } set { SetProperty(ref _guideAsString, value); } }

        [XmlAttribute]
        public string OfficeCode { get { return _officeCode; } set { SetProperty(ref _officeCode, value); } }

        public string Error
        {
            // A null column name makes the indexer run every check and return the first failing
            // message.
            get { return this[null]; }
        }
        /// <summary>
        /// The checks run in order, date first, then office code (CSV only), then the base checks,
        /// and the first failure wins, so a bad date hides an empty office code.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (string.IsNullOrEmpty(columnName) || columnName == "ReestrDate")
                {

                    if (!ReestrDate.ToKDate().IsValid())
                        return "Неверно указана дата реестра";
                }

                if (FileType == FileType.Csv)
                {
                    if (string.IsNullOrEmpty(columnName) || columnName == "OfficeCode")
                    {
                        if (string.IsNullOrWhiteSpace(OfficeCode))
                            return "Неверно указан код офиса";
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
                // A second notification follows SetProperty's own, because the office-code error
                // depends on FileType and must be re-evaluated when the format changes.
                OnPropertyChanged("");
            }
        }
    }
}
