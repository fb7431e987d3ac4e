namespace TelnoVik.KZ.COM.Checks.Interfaces
{
  /// <summary>
  /// EndPrint finishes output after all Print calls.
  /// </summary>
  internal interface IPrintHelper
  {
    /// <summary>
    /// Метод печати чека
    /// </summary>
    void Print();

    /// <summary>
    /// Метод, неободимый в случае, когда все страницы должны быть на одном листе
    /// </summary>
    void EndPrint();
  }
}
