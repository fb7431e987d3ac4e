/*
 * Describes one person for a card-opening export, filled from a table record by
 * SerializerOpenCard. Each DisplayName gives the caption for its property. Three properties carry
 * a CharText data format instead of a caption.
 */
using System.ComponentModel;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Gpb.OpenCard
{
    public class PersonData : IPersonData
    {

        [DisplayName("Номер п/п")]
        public string OrderNumber { get; set; }

        [DisplayName("Код организации")]
        public string OrganizationNumber { get; set; }

        [DisplayName("Фамилия")]
        public string Surname { get; set; }

        [DisplayName("Имя")]
        public string Name { get; set; }

        [DisplayName("Отчество")]
        public string Patronymic { get; set; }

        [DisplayName("Пол")]
        public string Sex { get; set; }

        /// <summary>
        /// Whole address as one string, read from the ADRES field and marked as character text.
        /// </summary>
        [ExcelDataFormat(DataType = DataType.CharText)]
        public string Adres { get; set; }

        [DisplayName("Страна")]
        public string AdresCountryName { get; set; }

        [DisplayName("Индекс")]
        public string AdresIndex { get; set; }

        [DisplayName("Регион")]
        public string AdresRegion { get; set; }

        [DisplayName("Район")]
        public string AdresDistrict { get; set; }

        [DisplayName("Город")]
        public string AdresCity { get; set; }

        [DisplayName("Пункт")]
        public string AdresColony { get; set; }

        [DisplayName("Улица")]
        public string AdresStreet { get; set; }

        [DisplayName("Дом")]
        public string AdresHouse { get; set; }

        [DisplayName("Корпус")]
        public string AdresKorpus { get; set; }

        [DisplayName("Квартира")]
        public string AdresFlat { get; set; }

        /// <summary>
        /// Numeric document code from the KODDOC field, marked as character text for export.
        /// </summary>
        [ExcelDataFormat(DataType = DataType.CharText)]
        public int DocCode { get; set; }

        [DisplayName("Тип паспорта")]
        public string DocType { get; set; }

        [DisplayName("Серия паспорта")]
        public string DocSeries { get; set; }

        [DisplayName("Номер паспорта")]
        public string DocNumber { get; set; }

        [DisplayName("Код подразделения")]
        public string DocDepartmentCode { get; set; }

        /// <summary>
        /// Holds the issue date after DateToGpbFormat has converted it.
        /// </summary>
        [DisplayName("Когда выдан")]
        public string DocWhen { get; set; }

        [DisplayName("Кем выдан")]
        public string DocWho { get; set; }

        /// <summary>
        /// Converted by DateToGpbFormat, like DocWhen.
        /// </summary>
        [DisplayName("Дата рождения")]
        public string BirthDay { get; set; }

        /// <summary>
        /// Country, region, district and city of birth, joined by BirthPlace into one string.
        /// </summary>
        [DisplayName("Место рождения")]
        public string BirthPlace { get; set; }

        /// <summary>
        /// Numeric citizenship country code from the StrGr field, marked as character text.
        /// </summary>
        [ExcelDataFormat(DataType = DataType.CharText)]
        public int CitizenCountryCode { get; set; }

        [DisplayName("Гражданство")]
        public string CitizenType { get; set; }

        [DisplayName("Телефон домашний")]
        public string HomePhone { get; set; }

        [DisplayName("Телефон служебный")]
        public string WorkPhone { get; set; }

        /// <summary>
        /// Keeps only the digits of the record's mobile phone.
        /// </summary>
        [DisplayName("Телефон мобильный")]
        public string MobilePhone { get; set; }

        [DisplayName("Адрес электронной почты")]
        public string Email { get; set; }

        [DisplayName("Контрольная информация")]
        public string SecretWord { get; set; }

        /// <summary>
        /// Transliterated with the GOST 52535 setting from the record's trimmed name, not from the
        /// formatted Name.
        /// </summary>
        [DisplayName("Имя в латинской транскрипции")]
        public string NameLat { get; set; }

        [DisplayName("Фамилия в латинской транскрипции")]
        public string SurnameLat { get; set; }

        /// <summary>
        /// Inn, Snils and Remark are empty strings when the record's table lacks the FCinn_fl
        /// column.
        /// </summary>
        [DisplayName("ИНН")]
        public string Inn { get; set; }

        [DisplayName("СНИЛС")]
        public string Snils { get; set; }

        [DisplayName("ПРИМЕЧАНИЕ")]
        public string Remark { get; set; }

    }
}
