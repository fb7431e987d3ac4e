/*
 * Describes a person for opening a bank card and reads such records from the table.
 * UbrirOpenCardSerializer.Deserialize fills the raw fields from named columns and turns sex and
 * residency into fixed words. UbrirOpenCardPersonData then derives more values from them: name
 * parts from Fio, code lookups in COUNTRY.TAB, and flags for residency and address type. Members
 * marked TxtFile carry an index in that attribute, and the serializer only reads.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Ubrir.OpenCard
{
    public class UbrirOpenCardPersonData : IPersonData
    {
        public int Npp { get; set; }
        [TxtFile(39)] public int Tn { get; set; }
        /// <summary>
        /// Surname, Name and Patronymic are computed from Fio on each read, so only Fio needs to be
        /// set.
        /// </summary>
        [TxtFile(1)] public string Surname => FioHelper.GetFamilia(Fio);
        [TxtFile(2)] public string Name => FioHelper.GetName(Fio);
        [TxtFile(3)] public string Patronymic => FioHelper.GetPatronymic(Fio);
        public string Fio { get; set; }
        public string Pasport { get; set; }
        public DateTime BirthDay { get; set; }
        public string Sex { get; set; }
        [TxtFile(38)] public string Dolgnost { get; set; }
        public string AdressRegistration { get; set; }
        public string AdressFact { get; set; }
        public XElement BirthPlace { get; set; }
        public string EmbossedText { get; set; }
        public string Resident { get; set; }
        public XElement Nationality { get; set; }
        public DateTime WorkBeginDate { get; set; }
        [TxtFile(4)] public string MobilePhoneNumber { get; set; }
        [TxtFile(5)] public string MobilePhoneNumber2 { get; set; }
        [TxtFile(6)] public string Email { get; set; }
        /// <summary>
        /// Takes the first character of Sex; after Deserialize that is the Cyrillic М or Ж that
        /// opens Мужской or Женский.
        /// </summary>
        [TxtFile(7)] public string Gender => Sex.SafeSubstring(0, 1);
        public string CitizenCountryCode { get; set; }

        /// <summary>
        /// Each instance builds two lookups over COUNTRY.TAB: one from the KOD column to ALFA2, the
        /// other from NAME to ALFA2.
        /// </summary>
        private readonly IReference<string, string> _countryRef = TelnoVik.KZ.Core.References.ConstantReferenceFromTabFile<string>(@"T_GUIDE\COUNTRY.TAB", SharedEnums.ReferenceType.OneToOne, "KOD", "ALFA2");
        private readonly IReference<string, string> _countryNameRef = TelnoVik.KZ.Core.References.ConstantReferenceFromTabFile<string>(@"T_GUIDE\COUNTRY.TAB", SharedEnums.ReferenceType.OneToOne, "NAME", "ALFA2");

        /// <summary>
        /// A code with no entry in the KOD column gives an empty string.
        /// </summary>
        [TxtFile(8)]
        public string Citizenship => _countryRef.TryGetValue(CitizenCountryCode, out var c) ? c : "";

        /// <summary>
        /// After Deserialize, Resident holds "true" or "false", so this yields "1" only for "true".
        /// </summary>
        [TxtFile(9)]
        public string ResidentFlag => Resident == "true" ? "1" : "0";

        public string PassportDoc { get; set; }
        [TxtFile(10)] public string PassportDocCode { get; set; }

        [TxtFile(11)] public string PassportSeries { get; set; }
        [TxtFile(12)] public string PassportNumber { get; set; }
        [TxtFile(13)] public string PassportIssuedBy { get; set; }
        [TxtFile(14)] public string PassportIssuedByCode { get; set; }
        [TxtFile(15)] public string PassportBegDate { get; set; }
        [TxtFile(16)] public string PassportEndDate { get; set; }
        [TxtFile(22)] public string BirthDayAsString { get; set; }
        public string BirthCountry { get; set; }
        /// <summary>
        /// Looks up the birth country by its name in the NAME column, and no match gives an empty
        /// string.
        /// </summary>
        [TxtFile(23)]
        public string BirthCountryCode => _countryNameRef.TryGetValue(BirthCountry, out var c) ? c : "";

        [TxtFile(24)] public string BirthPlaceString { get; set; }
        /// <summary>
        /// Gives "2" when a factual address is present and "1" otherwise; Address below uses the
        /// same test to pick the factual or the registration address.
        /// </summary>
        [TxtFile(25)] public string AddressType => string.IsNullOrWhiteSpace(AdressFact) ? "1" : "2";
        public string Address => string.IsNullOrWhiteSpace(AdressFact) ? AdressRegistration : AdressFact;
        [TxtFile(26)] public string AddressPostIndex { get; set; }
        [TxtFile(27)] public string AddressCountryCode { get; set; }
        [TxtFile(28)] public string AddressRegionCode { get; set; }
        [TxtFile(29)] public string AddressDistrict { get; set; }
        [TxtFile(30)] public string AddressCity { get; set; }
        [TxtFile(31)] public string AddressLocality { get; set; }
        [TxtFile(32)] public string AddressStreet { get; set; }
        [TxtFile(33)] public string AddressHouse { get; set; }
        [TxtFile(34)] public string AddressHouseUnit { get; set; }
        [TxtFile(35)] public string AddressBuilding { get; set; }
        [TxtFile(36)] public string AddressApartment { get; set; }
        [TxtFile(37)] public string JobExp { get; set; }
        [TxtFile(41)] public string Snils { get; set; }
        [TxtFile(42)] public string GetCard { get; set; }
        [TxtFile(43)] public string SystemComment { get; set; }
    }

    [RegisterService]
    public class UbrirOpenCardSerializer : IKTableRecordSerializer<UbrirOpenCardPersonData>
    {
        /// <summary>
        /// Column names that Deserialize reads; each constant names the column for the property of
        /// the same name, except BirthPlace, whose column feeds BirthPlaceString.
        /// </summary>
        private const string Npp = "Order";
        private const string Tn = "TABNOM";
        private const string Fio = "FIO";
        private const string Pasport = "PASP";
        private const string BirthDay = "BIRTHDAY";
        private const string Sex = "SEX";
        private const string Dolgnost = "JOB";
        private const string AdressRegistration = "RESADDRESS";
        private const string AdressFact = "adr_f";
        private const string EmbossedText = "LATFIO";
        private const string Resident = "RESIDENT";
        private const string MobilePhoneNumber = "FCphone";
        private const string MobilePhoneNumber2 = "Phone2";
        private const string Email = "FCe_mail";
        private const string CitizenCountryCode = "FCcitizen";
        private const string BirthCountry = "FCstrana_r";
        private const string BirthPlace = "BirthPlace";
        private const string JobExp = "FCdata_rb";
        private const string Snils = "FCstrah_n";

        /// <summary>
        /// Fills only the raw fields listed here, trimming text at the end only. Passport parts,
        /// address parts, PassportDoc, Nationality, WorkBeginDate and the other unlisted properties
        /// keep their defaults after this call.
        /// </summary>
        public UbrirOpenCardPersonData Deserialize(IKTableRecord rec)
        {
            // Sex becomes Мужской when the upper-cased value contains the Cyrillic М, and Женский
            // otherwise: "м" gives Мужской, while "Ж" or a blank cell gives Женский. Resident
            // becomes "true" only for a cell holding just "*" after trimming; any other value,
            // blank included, becomes "false".
            return new UbrirOpenCardPersonData
            {
                Npp = rec[Npp].ToInt(),
                Tn = rec[Tn].ToInt(),
                Fio = rec[Fio].TrimEnd(),
                Pasport = rec[Pasport].TrimEnd(),
                BirthDay = rec[BirthDay].TrimEnd().ToKDate(),
                Sex = rec[Sex].TrimEnd().ToUpperInvariant().Contains("М") ? "Мужской" : "Женский",
                Dolgnost = rec[Dolgnost].TrimEnd(),
                AdressRegistration = rec[AdressRegistration].TrimEnd(),
                AdressFact = rec[AdressFact].TrimEnd(),
                EmbossedText = rec[EmbossedText].TrimEnd(),
                Resident = rec[Resident].TrimEnd() == "*" ? "true" : "false",
                MobilePhoneNumber = rec[MobilePhoneNumber].TrimEnd(),
                MobilePhoneNumber2 = rec[MobilePhoneNumber2].TrimEnd(),
                Email = rec[Email].TrimEnd(),
                CitizenCountryCode = rec[CitizenCountryCode].TrimEnd(),
                BirthCountry = rec[BirthCountry].TrimEnd(),
                BirthPlaceString = rec[BirthPlace].TrimEnd(),
                JobExp = rec[JobExp].TrimEnd(),
                Snils = rec[Snils].TrimEnd()
            };
        }

        public void Serialize(UbrirOpenCardPersonData obj, IKTableRecord rec)
        {
            // Records of this type are only read; any attempt to write one throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
