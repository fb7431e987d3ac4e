/*
 * Gpb card-import columns; CardNumber is 6, the value it would get anyway.
 */
namespace TelnoVik.KZ.COM.Bank.Gpb.ImportCard
{
  enum GpbColumn
  {
    Npp,
    PasportSeries,
    PasportNumber,
    Surname,
    Name,
    Patronymic,
    CardNumber = 6
  }
}
