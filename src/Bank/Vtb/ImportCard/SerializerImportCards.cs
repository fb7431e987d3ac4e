/*
 * Writes card-import rows into a table record by mapping each property to a fixed field name.
 * Deserialize returns a new PersonData without reading any field from the record.
 */
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Vtb.ImportCard
{
    [RegisterService]
    public class SerializerImportCards : IKTableRecordSerializer<PersonData>
    {
        private const string Tn = "C_FIO";
        private const string CardNumber = "BANKCARD";
        private const string Fio = "FIO";
        private const string Date = "DATE";
        private const string PasportSeriesAndNumber = "NOMPASP";

        public PersonData Deserialize(IKTableRecord rec)
        {
            return new PersonData();
        }

        public void Serialize(PersonData obj, IKTableRecord rec)
        {
            // The tab number is stored as text through int.ToString().
            rec[Tn] = obj.Tn.ToString();
            rec[CardNumber] = obj.CardNumber;
            rec[Fio] = obj.Fio;
            rec[Date] = obj.Date;
            rec[PasportSeriesAndNumber] = obj.PasportSeriesAndNumber;
        }
    }
}
