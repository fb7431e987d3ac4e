/*
 * Writes a PersonData into a table record, putting each property into the field named by its
 * constant and turning Tn into text. Adding a property to the record needs both a new constant and
 * a line in Serialize.
 */
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Alfa.ImportCard
{
  [RegisterService]
  public class SerializerImportCards : IKTableRecordSerializer<PersonData>
  {
    // описание полей
    const string Tn = "C_FIO";
    const string CardNumber = "BANKCARD";
    const string Fio = "FIO";
    const string Date = "DATE";
    const string PasportSeriesAndNumber = "NOMPASP";
    const string BirthDate = "FCdata_r";
    const string IdKlient = "id";

    public PersonData Deserialize(IKTableRecord rec)
    {
      return new PersonData();
    }

    /// <inheritdoc />
    public void Serialize(PersonData obj, IKTableRecord rec)
    {
      rec[Tn] = obj.Tn.ToString();
      rec[CardNumber] = obj.CardNumber;
      rec[Fio] = obj.Fio;
      rec[Date] = obj.Date;
      rec[PasportSeriesAndNumber] = obj.PasportSeriesAndNumber;
      rec[BirthDate] = obj.BirthDate;
      rec[IdKlient] = obj.IdKlient;
    }
  }
}
