namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
  using KZ.Core.Reporting;

  /// <summary>
  /// Fields of an imported card record that are written to the payroll table.
  /// </summary>
  public interface IHaveImportPersonData : IPersonData
  {
    /// <summary>
    /// номер лицевого
    /// </summary>
    int Tn { get; set; }

    /// <summary>
    /// расчетный счет или номер карты
    /// </summary>
    string CardNumber { get; set; }

    /// <summary>
    /// фио
    /// </summary>
    string Fio { get; set; }

    /// <summary>
    /// период начисления
    /// </summary>
    string Date { get; set; }

    string PasportSeriesAndNumber { get; set; }

    string BirthDate { get; set; }
  }
}
