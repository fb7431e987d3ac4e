/*
 * One person read from the card workbook. SerializerImportCards writes its Tn, CardNumber, Fio,
 * Date and passport field to a table record.
 */
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Gpb.ImportCard
{
    public class PersonData : IHaveImportPersonData
    {
        public int Tn { get; set; }
        public string CardNumber { get; set; }
        public string Fio { get; set; }
        public string Date { get; set; }
        public string PasportSeriesAndNumber { get; set; }
        public string BirthDate { get; set; }
    }
}
