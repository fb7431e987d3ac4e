namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
  /// <summary>
  /// Bank options that move between callers as a serialized string.
  /// </summary>
  public interface IBankOptions
  {
    /// <summary>
    /// Состояние данных
    /// </summary>
    BankOptionsState State { get; set; }

    /// <summary>
    /// Как строка. Все data передается как строка.
    /// </summary>
    string AsString { get; }
  }
}
