/*
 * Stores the per-run settings of the other-banks transfer dialog: an inherited registry counter, a
 * registry date and a GUID string. The date and GUID persist as XML attributes, while the
 * serializer skips State, DialogType and AsString. DialogType reports TransferSumm, the same value
 * as the ordinary transfer options.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSummSpec
{
    public class TinkoffTransferSummSpecDialogOptions : BaseDialogOptionsWithCounter, IBankDialogOptions, IBankOptions, IDataErrorInfo
    {
        private DateTime _reestrDate;
        private string _guideAsString;
        public TinkoffTransferSummSpecDialogOptions()
        {
           InitializeDefaultValues();
        }

        private void InitializeDefaultValues()
        {
            // The counter starts at 0 and is captioned as a registry number.
            FileNumberVm = new CounterWithSettingsVm(0, "Номер реестра", true, 3, 14) { UseContinuousNumerationVisibility = true };
        }

        [XmlIgnore]
        public string AsString { get { return SaveGenericSerializer<TinkoffTransferSummSpecDialogOptions>.Serialize(this); } }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public DialogType DialogType { get { return DialogType.TransferSumm; } }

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

        /// <summary>
        /// A null or empty name runs every check; errors from the base class are returned before
        /// the registry date is checked.
        /// </summary>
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
        /// Returns the first error for the whole object, or null when all checks pass.
        /// </summary>
        public string Error
        {
            get { return this[null]; }
        }
    }
}
