/*
 * Reads one Sform record into a PersonData for the account-opening registry, trimming each text
 * field and reshaping dates, sex, citizenship, phone and SNILS into the forms the output file
 * uses. Latin surname and name come from GOST 52535 transliteration of the trimmed Cyrillic
 * values. The mapping runs only from record to object.
 */
using System;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Valdevik.OpenCard
{
    [RegisterService]
    public class SerializerOpenCard : IKTableRecordSerializer<PersonData>
    {
        #region Имена полей Sform
        private const string Surname = "NAM3";
        private const string Name = "NAM1";
        private const string Patronymic = "NAM2";
        private const string Sex = "Pol";
        private const string BirthDay = "DataR";
        private const string BirthCity = "GR";
        private const string BirthDistrict = "RR";
        private const string BirthRegion = "OR";
        private const string BirthCountry = "SR";
        private const string CitizenType = "Gragd";
        private const string CitizenCountryCode = "StrGr";

        private const string DocCode = "KODDOC";
        private const string DocSeries = "PSP1";
        private const string DocNumber = "PSP2";
        private const string DocWhen = "PSP3";
        private const string DocWho = "PSP4";
        private const string DocDepartmentCode = "PSP5";

        private const string Adres = "ADRES";
        private const string MobilePhone = "PHONE";
        private const string Snils = "FCstrah_n";

        private const string UnionCardNumber = "NumKart";
        #endregion

        /// <summary>
        /// One transliterator instance is reused for every record this serializer reads.
        /// </summary>
        private readonly Transliteration _transliteration = new Transliteration(Transliteration.Version.Gost52535);

        public PersonData Deserialize(IKTableRecord rec)
        {
            // Sex becomes M when the upper-cased value contains М and W otherwise, even when
            // empty; a citizenship code of 2 gives Н and any other value Р; a country code of 0
            // falls back to 643; dots in the dates are replaced by slashes; the birth place is
            // built from country, region, district and city and upper-cased; phone and SNILS keep
            // digits only.
            return new PersonData
            {
                Surname = rec[Surname].TrimEnd(),
                Name = rec[Name].TrimEnd(),
                Patronymic = rec[Patronymic].TrimEnd(),
                Sex = rec[Sex].TrimEnd().ToUpper().Contains("М") ? "M" : "W",
                BirthDay = rec[BirthDay].ToKDate().ToKDateString().Replace('.', '/'),
                BirthPlace =
                    new BirthPlace(rec[BirthCountry].TrimEnd(), rec[BirthRegion].TrimEnd(), rec[BirthDistrict].TrimEnd(),
                        rec[BirthCity].TrimEnd()).StringValue.ToUpperInvariant(),
                CitizenType = rec[CitizenType].ToInt() == 2 ? "Н" : "Р",
                CitizenCountryCode = rec[CitizenCountryCode].ToInt() == 0 ? 643 : rec[CitizenCountryCode].ToInt(),
                DocCode = rec[DocCode].TrimEnd(),
                DocSeries = rec[DocSeries].TrimEnd(),
                DocNumber = rec[DocNumber].TrimEnd(),
                DocWhen = rec[DocWhen].TrimEnd().Replace('.', '/'),
                DocWho = rec[DocWho].TrimEnd().ToUpperInvariant(),
                DocDepartmentCode = rec[DocDepartmentCode].TrimEnd(),
                SurnameLat = _transliteration.RusToTran(rec[Surname].TrimEnd()),
                NameLat = _transliteration.RusToTran(rec[Name].TrimEnd()),
                Adres = rec[Adres].TrimEnd(),
                MobilePhone =  rec[MobilePhone].TrimEnd().GetDigits(),
                Snils = rec[Snils].TrimEnd().GetDigits(),
                UnionCardNumber = rec[UnionCardNumber].TrimEnd()
            };
        }

        public void Serialize(PersonData obj, IKTableRecord rec)
        {
            // Writing a PersonData back to a record is not supported and always throws.
            throw new NotSupportedException();
        }
    }
}
