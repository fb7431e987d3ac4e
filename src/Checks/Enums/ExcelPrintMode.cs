namespace TelnoVik.KZ.COM.Checks.Enums
{
  /// <summary>
  /// Указывает, как печатать в случае excel-файла. 
  /// </summary>
  public enum ExcelPrintMode
  {
    /// <summary>
    /// Печатать все чеки на один excel-лист.
    /// </summary>
    AllChecksOneWsh,

    /// <summary>Печатать каждый чек на отдельном excel-листе</summary>
    OneCheckOneWsh,

    /// <summary>
    /// Печатать каждый чек в отдельный excel-файл
    /// </summary>
    OneCheckOneWb
  }
}
