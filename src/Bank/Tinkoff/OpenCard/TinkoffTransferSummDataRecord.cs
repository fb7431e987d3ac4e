/*
 * Describes one employee row for the account-opening registry and reads it from a table record.
 * The serializer below maps named record fields to the person properties: it trims trailing spaces
 * and normalises sex, residency and blank optional fields. It only reads, because Serialize
 * throws.
 */
using System;
using System.Linq;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCard
{
    /// <summary>
    /// Holds the values read by Deserialize and consumed by the business manager when it builds
    /// employee elements. Pasport and the address fields stay raw text and are parsed only at that
    /// stage.
    /// </summary>
    public class TinkoffOpenCardPersonData : IPersonData
    {
        public int Npp { get; set; }
        /// <summary>
        /// Written out as text into ТабельныйНомер.
        /// </summary>
        public int Tn { get; set; }
        public string Surname { get; set; }
        public string Name { get; set; }
        public string Patronymic { get; set; }
        public string Pasport { get; set; }
        public DateTime BirthDay { get; set; }
		public string Sex { get; set; }
    	
		/// <summary>
		/// True only for the exact text Мужской, which Deserialize stores for any sex field
		/// containing М. It feeds the embossed-text element.
		/// </summary>
		public bool isMan
		{
			get { return Sex == "Мужской"; }
		}

		public string Dolgnost { get; set; }
        public string BirthPlaceCountry { get; set; }
        public string BirthPlaceRegion { get; set; }
        public string BirthPlaceDistrict { get; set; }
        public string BirthPlaceCity { get; set; }
        public string AdressRegistration { get; set; }
        public string AdressFact { get; set; }
        public string FioLat { get; set; }
        public int CurrencyCode { get; set; }
        public bool Resident { get; set; }
        public string Citizen { get; set; }
        public string MobilePhone { get; set; }
    }

    /// <summary>
    /// The constants give the record field names that Deserialize reads; Order names the field for
    /// both Npp and Tn.
    /// </summary>
    [RegisterService]
    public class TinkoffOpenCardSerializer : IKTableRecordSerializer<TinkoffOpenCardPersonData>
    {
        private const string Order = "Order"; //Номер п/п
        private const string Tn = "Order"; //Номер п/п

        private const string Surname = "FCf"; //Фамилия
        private const string Name = "FCi"; //Имя
        private const string Patronymic = "FCo"; //Отчество
        private const string Pasport = "FCpasport"; //Серия и номер паспорта, код подразделения, дата выдачи
        private const string BirthDay = "FCdata_r"; //Дата рождения
        private const string Sex = "FCpol"; //Пол
        private const string Dolgnost = "FCdolgnost"; //Должность
        private const string BirthPlaceCountry = "FCstrana_r"; //Страна рождения
        private const string BirthPlaceRegion = "FCoblast_r"; //Область, респ., округ рождения
        private const string BirthPlaceDistrict = "FCrajon_r"; //Район рождения
        private const string BirthPlaceCity = "FCgorod_r"; //Город,нп рождения
        private const string AdressRegistration = "FCadres"; //Адрес регистрации (прописки и/или места пребывания)
        private const string AdressFact = "FCadres_f"; //Адрес места фактического проживания
        private const string FioLat = "fioLat"; //ФИО при зачислении в валюте
        private const string CurrencyCode = "moneyCode"; //Код валюты
        private const string Resident = "RESIDENT"; //Признак резидент/нерезидент
        private const string Citizen = "citizen"; //Гражданство
        private const string MobilePhone = "MobilePhon"; //Мобильный телефон для 115ФЗ

        #region Implementation of IKTableRecordSerializer<TinkoffOpenCardPersonData>

        /// <summary>
        /// Text fields lose trailing whitespace. Birth-place parts and the mobile phone become null
        /// when blank, and AllDataValid rejects a null phone. Sex is uppercased and tested for М:
        /// "м " gives Мужской, while "ж" or an empty value gives Женский. Resident is true for any
        /// non-blank value, CurrencyCode is converted with Atoi and BirthDay with ToKDate.
        /// </summary>
        public TinkoffOpenCardPersonData Deserialize(IKTableRecord rec)
        {
            return new TinkoffOpenCardPersonData
                       {
                           Npp = rec[Order].ToInt(),
                           Tn = rec[Order].ToInt(),
                           Surname = rec[Surname].TrimEnd(),
                           Name = rec[Name].TrimEnd(),
                           Patronymic = rec[Patronymic].TrimEnd(),
                           Pasport = rec[Pasport].TrimEnd(),
                           BirthDay = rec[BirthDay].TrimEnd().ToKDate(),
                           Sex = rec[Sex].TrimEnd().ToUpperInvariant().Contains("М") ? "Мужской" : "Женский",
                           Dolgnost = rec[Dolgnost].TrimEnd(),
                           BirthPlaceCountry = string.IsNullOrWhiteSpace(rec[BirthPlaceCountry]) ? null : rec[BirthPlaceCountry].TrimEnd(),
                           BirthPlaceRegion = string.IsNullOrWhiteSpace(rec[BirthPlaceRegion]) ? null : rec[BirthPlaceRegion].TrimEnd(),
                           BirthPlaceDistrict = string.IsNullOrWhiteSpace(rec[BirthPlaceDistrict]) ? null : rec[BirthPlaceDistrict].TrimEnd(),
                           BirthPlaceCity = string.IsNullOrWhiteSpace(rec[BirthPlaceCity]) ? null : rec[BirthPlaceCity].TrimEnd(),
                           AdressRegistration = rec[AdressRegistration].TrimEnd(),
                           AdressFact = rec[AdressFact].TrimEnd(),
                           FioLat = rec[FioLat].TrimEnd(),
                           CurrencyCode = rec[CurrencyCode].Atoi(),
                           Resident = !string.IsNullOrWhiteSpace(rec[Resident]),
                           Citizen = rec[Citizen].TrimEnd(),
                           MobilePhone = string.IsNullOrWhiteSpace(rec[MobilePhone]) ? null : rec[MobilePhone].TrimEnd()
                       };
        }

        /// <summary>
        /// Writing back to a record is not supported; every call throws NotSupportedException.
        /// </summary>
        public void Serialize(TinkoffOpenCardPersonData obj, IKTableRecord rec)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
