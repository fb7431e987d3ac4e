/*
 * One row of imported card data, holding both a full name string and separate name parts.
 */
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.ImportCard
{
    public class TinkoffImportCardPersonData : IHaveImportPersonData, IPersonData
    {
        public int Npp { get; set; }
        public int Tn { get; set; }
        public string Fio { get; set; }

        public string CardNumber { get; set; }
        public string PasportSeriesAndNumber { get; set; }
        public string Date { get; set; }
        public string BirthDate { get; set; }

        public string Surname { get; set; }
        public string Name { get; set; }
        public string Patronymic { get; set; }
        
        /// <summary>
        /// Copies Tn, Fio, passport, card number, date and birth date from ImportPersonData. Npp
        /// stays 0, and Surname, Name and Patronymic stay null.
        /// </summary>
        public static explicit operator TinkoffImportCardPersonData(ImportPersonData obj)
        {
            return new TinkoffImportCardPersonData()
            {
                Tn = obj.Tn,
                Fio = obj.Fio,
                PasportSeriesAndNumber = obj.PasportSeriesAndNumber,
                CardNumber = obj.CardNumber,
                Date = obj.Date,
                BirthDate = obj.BirthDate
            };
        }
    }
}
