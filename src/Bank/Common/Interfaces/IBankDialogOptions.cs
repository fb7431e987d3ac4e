namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
  /// <summary>
  /// Интерфейс для параметров диалогового окна
  /// </summary>
  public interface IBankDialogOptions : IBankOptions
  {
    /// <summary>
    /// Тип диалога. Необходим для получения параметров, которые хотелось бы автоматически подхватить из КЧ
    /// </summary>
    DialogType DialogType { get; }
  }
}
