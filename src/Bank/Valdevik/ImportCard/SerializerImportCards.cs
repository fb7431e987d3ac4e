/*
 * Registered serializer that writes an imported card row into table record columns as strings.
 * Reading a record back gives a PersonData with default values.
 */
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Valdevik.ImportCard
{
    [RegisterService]
    public class SerializerImportCards : IKTableRecordSerializer<PersonData>
    {
        /// <summary>
        /// Tn is written to the column named C_FIO.
        /// </summary>
        private const string Tn = "C_FIO";
        private const string CardNumber = "STR2";
        private const string Fio = "FIO";
        private const string Date = "DATE";
        private const string PasportSeriesAndNumber = "NOMPASP";

        public PersonData Deserialize(IKTableRecord rec)
        {
            // No columns are read, so every property keeps its default value.
            return new PersonData { };
        }

        public void Serialize(PersonData obj, IKTableRecord rec)
        {
            // Each property is converted to a string and written to its column.
            rec[Tn] = obj.Tn.ToString();
            rec[CardNumber] = obj.CardNumber.ToString();
            rec[Fio] = obj.Fio.ToString();
            rec[Date] = obj.Date.ToString();
            rec[PasportSeriesAndNumber] = obj.PasportSeriesAndNumber.ToString();
        }
    }
}
