/*
 * Carries one person's card-import fields. The explicit operator copies six fields from a parsed
 * ImportPersonData, and UbrirImportCardBusinessManager.LoadData applies it to each entry.
 * BirthDate is filled only this way, since SerializerImportCards has no column for it.
 */
namespace TelnoVik.KZ.COM.Bank.Ubrir.ImportCard
{
    using TelnoVik.KZ.COM.Bank.Common.Interfaces;
    using TelnoVik.KZ.Core.Reporting;

    public class UbrirImportCardPersonData : IHaveImportPersonData , IPersonData
    {
        public int Tn { get; set; }
        public string CardNumber { get; set; }
        public string Fio { get; set; }
        public string Date { get; set; }
        public string PasportSeriesAndNumber { get; set; }
        public string BirthDate { get; set; }

        public static explicit operator UbrirImportCardPersonData(ImportPersonData obj)
        {
            return new UbrirImportCardPersonData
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
