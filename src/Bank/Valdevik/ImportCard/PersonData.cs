/*
 * One imported card row, holding the personnel number, card number, full name, date and passport
 * series and number.
 */
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Valdevik.ImportCard
{
    public class PersonData : IPersonData
    {
        public int Tn { get; set; }

        public string CardNumber { get; set; }

        public string Fio { get; set; }

        public string Date { get; set; }

        public string PasportSeriesAndNumber { get; set; }
    }
}
