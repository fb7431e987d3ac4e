/*
 * Maps import-card PersonData to named table record fields. Serialize copies five properties,
 * writing Tn as its decimal text. Deserialize returns a new PersonData without reading any field.
 */
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Gpb.ImportCard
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
            rec[Tn] = obj.Tn.ToString();
            rec[CardNumber] = obj.CardNumber;
            rec[Fio] = obj.Fio;
            rec[Date] = obj.Date;
            rec[PasportSeriesAndNumber] = obj.PasportSeriesAndNumber;
        }
    }
}
