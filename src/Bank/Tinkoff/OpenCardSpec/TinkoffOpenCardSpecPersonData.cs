/*
 * Flat employee record filled by TinkoffOpenCardSpecSerializer from a table row and read by the
 * business manager to build each Сотрудник element; its only logic is the isMan check.
 */
#region

using System;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

#endregion

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCardSpec
{
    /// <summary>
    ///     Модель сотрудника
    /// </summary>
    public class TinkoffOpenCardSpecPersonData : IPersonData
    {
        public int Npp { get; set; }
        public int Tn { get; set; }
        public string Surname { get; set; }
        public string Name { get; set; }
        public string Patronymic { get; set; }
        public string Pasport { get; set; }
        public DateTime BirthDay { get; set; }
        public string Sex { get; set; }
        /// <summary>
        /// True only for the exact string Мужской, which the serializer sets for any sex value
        /// containing М.
        /// </summary>
        public bool isMan { get { return Sex == "Мужской"; } }
        public string Dolgnost { get; set; }
        public string BirthPlaceCountry { get; set; }
        public string BirthPlaceRegion { get; set; }
        public string BirthPlaceDistrict { get; set; }
        public string BirthPlaceCity { get; set; }
        public string AdressRegistration { get; set; }
        /// <summary>
        /// May be empty; the business manager then uses AdressRegistration as the residence
        /// address.
        /// </summary>
        public string AdressFact { get; set; }
        public string FioLat { get; set; }
        public int CurrencyCode { set; get; }
        public bool Resident { set; get; }
        public string Citizen { set; get; }
        public string MobilePhone { set; get; }
        public string Email { set; get; }
        /// <summary>
        /// Null when the table cell is blank, which AllDataValid rejects before export.
        /// </summary>
        public string DestinationBankBik { set; get; }
        public string DestinationBankAccount { set; get; }
    }
}
