/*
 * One imported card row. LoadData fills the tab number, card number, full name and passport
 * digits, while Date and BirthDate are left unset there.
 */
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Vtb.ImportCard
{
    public class PersonData : IHaveImportPersonData, IPersonData
    {
        public int Tn { get; set; }

        public string CardNumber { get; set; }

        public string Fio { get; set; }

        public string Date { get; set; }

        public string PasportSeriesAndNumber { get; set; }

        public string BirthDate { get; set; }
    }
}
