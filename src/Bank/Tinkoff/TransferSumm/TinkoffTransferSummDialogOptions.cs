/*
 * Holds the per-run settings of the Tinkoff transfer dialog: the registry counter inherited from
 * BaseDialogOptionsWithCounter, a registry date and a GUID string. The date and GUID persist as
 * XML attributes, while the serializer ignores State, DialogType and AsString. The IDataErrorInfo
 * members validate the registry date after the base class's own checks have passed.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSumm
{
    public class TinkoffTransferSummDialogOptions : BaseDialogOptionsWithCounter, IBankDialogOptions, IBankOptions, IDataErrorInfo
    {
        private DateTime _reestrDate;
        private string _guideAsString;
        public TinkoffTransferSummDialogOptions()
        {
           InitializeDefaultValues();
        }

        private void InitializeDefaultValues()
        {
            // The counter starts at 0 with the registry-number caption; the manager sets this
            // caption again each time options load.
            FileNumberVm = new CounterWithSettingsVm(0, "Номер реестра", true, 3, 14) { UseContinuousNumerationVisibility = true };
        }

        [XmlIgnore]
        public string AsString { get { return SaveGenericSerializer<TinkoffTransferSummDialogOptions>.Serialize(this); } }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public DialogType DialogType { get { return DialogType.TransferSumm; } }

        /// <summary>
        /// DataType date makes XmlSerializer write only the date part, so any time of day is
        /// dropped when the options are saved.
        /// </summary>
        [XmlAttribute(DataType = "date")]
        public DateTime ReestrDate
        {
            get { return _reestrDate; }
            [PersistentCall] set { SetProperty(ref _reestrDate, value); }
        }

        [XmlAttribute]
        public string GuideAsString
        {
            get { return _guideAsString; }
            [PersistentCall] set { SetProperty(ref _guideAsString, value); }
        }

        public string this[string columnName]
        {
            get
            {
                if (base[columnName] != null)
                    return base[columnName];

                if ((string.IsNullOrEmpty(columnName) || columnName == "ReestrDate") && !DateTimeHelpers.IsValid(ReestrDate))
                    return "Неверно указана дата реестра";

                return null;
            }
        }

        /// <summary>
        /// Checks the whole object by passing null to the indexer, which returns the first error or
        /// null.
        /// </summary>
        public string Error
        {
            get { return this[null]; }
        }
    }
}
