/*
 * Maps one import table record to UbrirImportCardPersonData and back, using the column names held
 * in the constants. Reading trims trailing spaces from the text columns and converts the TABNOM
 * column to int. Writing stores Tn as its decimal string and copies the other fields unchanged.
 * BirthDate has no column here, so it is neither read nor written.
 */
namespace TelnoVik.KZ.COM.Bank.Ubrir.ImportCard
{
    using TelnoVik.KZ.Common;
    using TelnoVik.KZ.Core;

    [RegisterService]
    public class SerializerImportCards : IKTableRecordSerializer<UbrirImportCardPersonData>
    {
        private const string Tn = "TABNOM";
        private const string CardNumber = "ACCOUNT";
        private const string Fio = "FIO";
        private const string Date = "Date";
        private const string PasportSeriesAndNumber = "NOMPASP";


        public UbrirImportCardPersonData Deserialize(IKTableRecord rec)
        {
            return new UbrirImportCardPersonData
            {
                Tn = rec[Tn].ToInt(),
                Fio = rec[Fio].TrimEnd(),
                PasportSeriesAndNumber = rec[PasportSeriesAndNumber].TrimEnd(),
                Date = rec[Date].TrimEnd(),
                CardNumber = rec[CardNumber].TrimEnd()
            };
        }

        public void Serialize(UbrirImportCardPersonData obj, IKTableRecord rec)
        {
            rec[Tn] = obj.Tn.ToString();
            rec[CardNumber] = obj.CardNumber;
            rec[Fio] = obj.Fio;
            rec[Date] = obj.Date;
            rec[PasportSeriesAndNumber] = obj.PasportSeriesAndNumber;
        }
    }
}
