namespace TelnoVik.KZ.COM.Forms.PvsoReports
{
  /// <summary>
  /// The values do not follow declaration order.
  /// </summary>
  public enum TypeClaims
  {
    /// <summary>Заявление о возмещении расходов по погребению неработающего пенсионера</summary>
    FuneralCosts = 1,

    /// <summary>Заявление на единовременное пособие при рождении ребенка инвалидам</summary>
    DisabledChildren = 0
  }
}
