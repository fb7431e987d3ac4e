using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Alfa.ImportCard
{
  /// <summary>
  /// One imported card record. It is written to the table by SerializerImportCards.
  /// </summary>
  public class PersonData : IHaveImportPersonData
  {
    /// <summary>
    /// номер лицевого
    /// </summary>
    public int Tn { get; set; }

    /// <summary>
    /// расчетный счет или номер карты
    /// </summary>
    public string CardNumber { get; set; }

    /// <summary>
    /// фио
    /// </summary>
    public string Fio { get; set; }

    /// <summary>
    /// период начисления
    /// </summary>
    public string Date { get; set; }

    /// <summary>
    /// Taken from the first Номер element in XML input.
    /// </summary>
    public string PasportSeriesAndNumber { get; set; }

    public string BirthDate { get; set; }

    public string IdKlient { get; set; }
  }
}
