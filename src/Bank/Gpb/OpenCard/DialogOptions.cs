/*
 * Holds the open-card dialog choices, stored as XML attributes and raising change notifications
 * through SetProperty. Validation goes through IDataErrorInfo: the indexer checks one property by
 * name, and Error runs every check by passing null. AsString serializes the whole object, while
 * State is runtime-only and is read by Manager to decide which defaults to apply.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Gpb.OpenCard
{
    /// <summary>
    /// Конфигурация диалога открытия карточки
    /// </summary>
    public class DialogOptions : BaseNotifyPropertyChanged, IBankDialogOptions, IDataErrorInfo
    {
        private int _reestrNumber;
        private string _selectedPaySystem;
        private string _selectedCardType;
        private string _selectedDate;
        private string _selectedFileType;

        #region Data properties

        /// <summary>
        /// Выбранный номер реестра
        /// </summary>
        [XmlAttribute]
        public int ReestrNumber
        {
            get { return _reestrNumber; }
            // SetProperty is given the property name as a literal, so renaming the property needs
            // the string changed too or bindings will not see the change.
            set { SetProperty(ref _reestrNumber, value, "ReestrNumber"); }
        }

        /// <summary>
        /// Выбранная платежная система
        /// </summary>
        [XmlAttribute]
        public string SelectedPaySystem
        {
            get { return _selectedPaySystem; }
            set { SetProperty(ref _selectedPaySystem, value, "SelectedPaySystem"); }
        }

        /// <summary>
        /// Выбранный тип карты
        /// </summary>
        [XmlAttribute]
        public string SelectedCardType
        {
            get { return _selectedCardType; }
            set { SetProperty(ref _selectedCardType, value, "SelectedCardType"); }
        }

        /// <summary>
        /// Выбранная дата
        /// </summary>
        [XmlAttribute]
        public string SelectedDate
        {
            get { return _selectedDate; }
            set { SetProperty(ref _selectedDate, value, "SelectedDate"); }
        }

        /// <summary>
        /// Выбранный тип файла
        /// </summary>
        [XmlAttribute]
        public string SelectedFileType
        {
            get { return _selectedFileType; }
            set { SetProperty(ref _selectedFileType, value, "SelectedFileType"); }
        }

        #endregion

        #region Implementation IBankDialogOptions
        public string AsString => SaveGenericSerializer<DialogOptions>.Serialize(this);

        /// <summary>
        /// State is excluded from XML, so it reflects how the options were obtained in this
        /// session, not what was saved.
        /// </summary>
        [XmlIgnore]
        public BankOptionsState State { get; set; }

        public DialogType DialogType => DialogType.OpenCard;
        #endregion

        #region Data validation

        public string this[string columnName]
        {
            get
            {
                // A null or empty column name means "check all rules"; checks run in order and the
                // first failure is returned, so a bad date hides a bad register number.
                var values = string.IsNullOrEmpty(columnName);
                if (values || columnName == "SelectedDate")
                    if (!SelectedDate.ToKDate().IsValid())
                        return "Неверно указана дата создания файла";

                // The accepted register range is 1 to 35, the same bounds NumberGenerator.GetSim
                // enforces; a value that passes here can be turned into a file-name symbol without
                // throwing.
                if (values || columnName == "ReestrNumber")
                {
                    if (ReestrNumber < 1)
                        return @"Номер реестра должен быть больше нуля";
                    if (ReestrNumber > 35)
                        return @"Номер реестра не должен превышать 35";
                }
                return null;
            }
        }

        public string Error
        {
            // Passing null makes the indexer apply every rule, so Error is null only when the
            // whole object is valid.
            get { return this[null]; }
        }
        #endregion
    }
}
