/*
 * Per-run options of the open-card register dialog: register date, a GUID string and the register
 * counter inherited from the base. Setters go through SetProperty with a property expression, and
 * the IDataErrorInfo indexer defers to the base checks before validating the date. Only members
 * without XmlIgnore are kept when AsString serializes the options.
 */
#region Usings

using System;
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

#endregion

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCardSpec
{
    public class TinkoffOpenCardSpecDialogOptions : BaseDialogOptionsWithCounter, IBankDialogOptions, IDataErrorInfo
    {
        #region Fields

        private DateTime _reestrDate;

        private string _guideAsString;

        #endregion

        public TinkoffOpenCardSpecDialogOptions()
        {
            InitializeDefaultValues();
        }

        private void InitializeDefaultValues()
        {
            // Created in the constructor so FileNumberVm exists before GenerateFuf or
            // GenerateFileName read its value; continuous-numbering visibility is switched on.
            FileNumberVm = new CounterWithSettingsVm(0,
                                                     "Номер реестра",
                                                     true,
                                                     3,
                                                     14)
                {
                    UseContinuousNumerationVisibility = true
                };
        }


        #region Implementation of IBankDialogOptions
        [XmlIgnore]
        public string AsString
        {
            // Serializes this instance, so ReestrDate and GuideAsString are included and State and
            // DialogType are not.
            get { return SaveGenericSerializer<TinkoffOpenCardSpecDialogOptions>.Serialize(this); }
        }

        [XmlIgnore]
        public BankOptionsState State { get; set; }


        [XmlIgnore]
        public DialogType DialogType
        {
            // Fixed value regardless of instance state.
            get { return DialogType.TransferSumm; }
        }

        /// <summary>
        /// The date data type writes only the calendar date, dropping the time of day that
        /// DateTime.Now sets.
        /// </summary>
        [XmlAttribute(DataType = "date")]
        public DateTime ReestrDate
        {
            get { return _reestrDate; }
            set { this.SetProperty(ref _reestrDate, value, () => ReestrDate); }
        }

        [XmlAttribute]
        public string GuideAsString
        {
            get { return _guideAsString; }
            set { this.SetProperty(ref _guideAsString, value, () => GuideAsString); }
        }

        #endregion

        #region Implementation of IDataErrorInfo

        public string this[string columnName]
        {
            get
            {
                // A base error wins; the date is checked only when the base reports nothing for
                // this column.
                if (base[columnName] != null)
                    return base[columnName];
                // A null or empty column name means the whole object, so Error also covers the
                // date.
                if (string.IsNullOrEmpty(columnName) || columnName == this.GetPropertyName(() => ReestrDate))
                {
                    if (!ReestrDate.IsValid())
                        return "Неверно указана дата реестра";
                }
                return null;
            }
        }

        public string Error
        {
            // Passing null triggers the whole-object branch of the indexer.
            get { return this[null]; }
        }

        #endregion
    }
}
