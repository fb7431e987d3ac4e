/*
 * Builds open-card PersonData from a table record, using one field name per property. Names,
 * issuer and birthplace pass through StringToGpbFormat, and dates pass through DateToGpbFormat.
 * Latin names come from transliteration. Each call first probes for the FCinn_fl field; once that
 * probe fails, the INN, SNILS and remark values stay empty for this instance, and the warning is
 * shown only once. Writing records is not supported.
 */
using System;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Gpb.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms;

namespace TelnoVik.KZ.COM.Bank.Gpb.OpenCard
{
    [RegisterService]
    public class SerializerOpenCard : IKTableRecordSerializer<PersonData>
    {
        private const string Surname = "Fam";
        private const string Name = "Im";
        private const string Patronymic = "Otch";
        private const string Sex = "Pol";

        private const string BirthDay = "DataR";
        private const string BirthCity = "GR";
        private const string BirthDistrict = "RR";
        private const string BirthRegion = "OR";
        private const string BirthCountry = "SR";

        private const string CitizenCountryCode = "StrGr";

        private const string DocCode = "KODDOC";
        private const string DocSeries = "PSP1";
        private const string DocNumber = "PSP2";
        private const string DocWhen = "PSP3";
        private const string DocWho = "PSP4";
        private const string DocDepartmentCode = "PSP5";

        private const string Adres = "ADRES";

        private const string HomePhone = "PHONE";
        private const string WorkPhone = "workPHONE";
        private const string MobilePhone = "mobPHONE";

        private const string Email = "FCe_mail";
        private const string SecretWord = "secretWord";

        private const string Inn = "FCinn_fl";
        private const string Snils = "FCstrah_n";

        private const string Remark = "Remark";
        /// <summary>
        /// GOST 52535 transliteration, shared by every call for the Latin surname and name.
        /// </summary>
        private readonly Transliteration _transliteration = new Transliteration(Transliteration.Version.Gost52535);


        /// <summary>
        /// bFindInnColumn starts true and is never set back to true once a probe fails.
        /// bShowWarning limits the message box to the first failure.
        /// </summary>
        private bool bFindInnColumn = true, bShowWarning;

        public PersonData Deserialize(IKTableRecord rec)
        {
            try
            {
                // FieldIndex is called only to test whether the column exists. Any thrown
                // exception counts as absent, and the returned index is discarded.
                rec.FieldIndex(Inn);
            }
            catch (Exception)
            {
                bFindInnColumn = false;
                if (!bShowWarning)
                {
                    bShowWarning = true;
                    MsgBox.Show("Не найден столбец FCinn_fl.\r\nВозможно, ваша таблица устарела - установите обновление.", @"Норд-Зарплата. Внимание!",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }

            // Every text value is trimmed at the end; Sex is also upper-cased and MobilePhone is
            // reduced to digits. The Latin names use the raw trimmed Surname and Name, not the
            // formatted ones. Snils and Remark depend on the same FCinn_fl probe as Inn.
            PersonData persData = new PersonData
            {
                Surname = rec[Surname].StringToGpbFormat().TrimEnd(),
                Name = rec[Name].StringToGpbFormat().TrimEnd(),
                Patronymic = rec[Patronymic].StringToGpbFormat().TrimEnd(),
                Sex = rec[Sex].TrimEnd().ToUpper(),

                Adres = rec[Adres].TrimEnd(),

                DocCode = rec[DocCode].ToInt(),
                DocSeries = rec[DocSeries].TrimEnd(),
                DocNumber = rec[DocNumber].TrimEnd(),
                DocDepartmentCode = rec[DocDepartmentCode].TrimEnd(),

                DocWhen = rec[DocWhen].DateToGpbFormat().TrimEnd(),
                DocWho = rec[DocWho].StringToGpbFormat().TrimEnd(),
                BirthDay = rec[BirthDay].DateToGpbFormat().TrimEnd(),

                BirthPlace = new BirthPlace(rec[BirthCountry].TrimEnd(), rec[BirthRegion].TrimEnd(),
                    rec[BirthDistrict].TrimEnd(), rec[BirthCity].TrimEnd()).StringValue.StringToGpbFormat(),

                CitizenCountryCode = rec[CitizenCountryCode].ToInt(),

                HomePhone = rec[HomePhone].TrimEnd(),
                WorkPhone = rec[WorkPhone].TrimEnd(),
                MobilePhone = rec[MobilePhone].TrimEnd().GetDigits(),

                Email = rec[Email].TrimEnd(),
                SecretWord = rec[SecretWord].TrimEnd(),

                SurnameLat = _transliteration.RusToTran(rec[Surname].TrimEnd()),
                NameLat = _transliteration.RusToTran(rec[Name].TrimEnd()),

                Inn = bFindInnColumn ? rec[Inn].TrimEnd() : "",
                Snils = bFindInnColumn ? rec[Snils].TrimEnd() : "",
                Remark = bFindInnColumn ? rec[Remark].TrimEnd() : ""
            };
            return persData;
        }

        public void Serialize(PersonData obj, IKTableRecord rec)
        {
            // Only reading is supported, so any attempt to write a PersonData back throws.
            throw new NotSupportedException();
        }
    }
}
