/*
 * Holds the per-run dialog settings for the registry: a registry-number counter, the registry date
 * and a guide string. The data-error indexer validates the date. ReestrDate and GuideAsString are
 * stored as XML attributes, while the computed properties are excluded from serialization.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCard
{
    public class TinkoffOpenCardDialogOptions : BaseDialogOptionsWithCounter, IBankDialogOptions
    {
        public TinkoffOpenCardDialogOptions()
        {
            InitializeDefaultValues();
        }

        private void InitializeDefaultValues()
        {
            // Every instance gets its registry-number counter here, so FileNumberVm is set as soon
            // as construction ends.
            FileNumberVm = new CounterWithSettingsVm(0, "Номер реестра", true, 3, 14) {UseContinuousNumerationVisibility = true};
        }

        [XmlIgnore]
        public string AsString
        {
            get { return SaveGenericSerializer<TinkoffOpenCardDialogOptions>.Serialize(this); }
        }

        [XmlIgnore]
        public BankOptionsState State { get; set; }

        [XmlIgnore]
        public DialogType DialogType
        {
            get { return DialogType.TransferSumm; }
        }

        private DateTime _reestrDate;

        /// <summary>
        /// DataType date writes only the date part, so the time of day in ReestrDate is not kept in
        /// saved XML.
        /// </summary>
        [XmlAttribute(DataType = "date")]
        public DateTime ReestrDate
        {
            get { return _reestrDate; }
            set { SetProperty(ref _reestrDate, value); }
        }

        private string _guideAsString;

        [XmlAttribute]
        public string GuideAsString
        {
            get { return _guideAsString; }
            set { SetProperty(ref _guideAsString, value); }
        }

        #region Implementation of IDataErrorInfo

        /// <summary>
        /// Errors from the base take priority. The date rule runs for a null or empty column name,
        /// which is the whole-object check, and for ReestrDate. It returns null when nothing fails.
        /// The member is declared with new, so this rule applies only to calls made through this
        /// type.
        /// </summary>
        public new string this[string columnName]
        {
            get
            {
                var error = base[columnName];
                if (error != null)
                    return error;

                if (string.IsNullOrEmpty(columnName) || columnName == nameof(ReestrDate))
                {
                    if (!ReestrDate.IsValid())
                    {
                        return "Неверно указана дата реестра";
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Asks the indexer with a null column, which runs both the base checks and the date check.
        /// </summary>
        public string Error
        {
            get { return this[null]; }
        }

        #endregion
    }
}
