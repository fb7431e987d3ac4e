/*
 * Lists the Alfa card-import columns in order, ending with card number.
 */
namespace TelnoVik.KZ.COM.Bank.Alfa.ImportCard
{
  enum AlfaColumn
  {
    IdKlient,
    Surname,
    Name,
    Patronymic,
    BirthDate,
    PasportSer,
    PasportNumber,
    CardNumber
  }
}
