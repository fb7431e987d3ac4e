/*
 * Reads one table record into a TinkoffOpenCardSpecPersonData; writing back throws. Column names
 * are private constants, and each field is read by name, trimmed at the end and, for some fields,
 * converted or set to null when blank.
 */
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.COM.Bank.Common;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCardSpec
{
    /// <summary>
    ///     Сериализатор записей реестра
    /// </summary>
    [RegisterService]
    public class TinkoffOpenCardSpecSerializer : IKTableRecordSerializer<TinkoffOpenCardSpecPersonData>
    {
        #region Constants

        /// <summary>
        /// Tn shares the Order column with Npp, so both fields receive the same number.
        /// </summary>
        private const string
            Npp = "Order",
            Tn = "Order",
            Surname = "FCf",
            Name = "FCi",
            Patronymic = "FCo",
            Pasport = "FCpasport",
            BirthDay = "FCdata_r",
            Sex = "FCpol",
            Dolgnost = "FCdolgnost",
            BirthPlaceCountry = "FCstrana_r",
            BirthPlaceRegion = "FCoblast_r",
            BirthPlaceDistrict = "FCrajon_r",
            BirthPlaceCity = "FCgorod_r",
            AdressRegistration = "FCadres",
            AdressFact = "FCadres_f",
            FioLat = "fioLat",
            CurrencyCode = "moneyCode",
            Resident = "RESIDENT",
            Citizen = "citizen",
            MobilePhone = "MobilePhon",
            Email = "FCe_mail",
            DestinationBankBik = "DestBik",
            DestinationBankAccount = "DestAccoun";
        #endregion

        #region IKTableRecordSerializer<TinkoffOpenCardSpecRecord> Members

        public TinkoffOpenCardSpecPersonData Deserialize(IKTableRecord rec)
        {
            // Sex is upper-cased and tested for М, e.g. "м " gives Мужской, while a value without
            // М, blank included, gives Женский. Birth place, phone, e-mail, BIK and account become
            // null when blank; other text fields keep an empty string. Resident is true for any
            // non-blank cell, such as "1" or "X". CurrencyCode is parsed with Atoi and BirthDay
            // with ToKDate after trimming.
            return new TinkoffOpenCardSpecPersonData
                {
                    Npp = rec[Npp].ToInt(),
                    Tn = rec[Npp].ToInt(),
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
                    MobilePhone = string.IsNullOrWhiteSpace(rec[MobilePhone]) ? null :  rec[MobilePhone].TrimEnd(),
                    Email = string.IsNullOrWhiteSpace(rec[Email]) ? null : rec[Email].TrimEnd(),
                    DestinationBankBik = !string.IsNullOrWhiteSpace(rec[DestinationBankBik]) ? rec[DestinationBankBik].TrimEnd() : null ,
                    DestinationBankAccount = !string.IsNullOrWhiteSpace(rec[DestinationBankAccount]) ? rec[DestinationBankAccount].TrimEnd() : null,
                };
        }

        public void Serialize(TinkoffOpenCardSpecPersonData obj, IKTableRecord rec)
        {
            // Records are only read from the table; any call here throws NotSupportedException.
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
