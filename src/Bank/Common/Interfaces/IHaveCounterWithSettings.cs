/*
 * Exposes the view model of a file-number counter control.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
  using KZ.COM.Bank.Common.Controls;

  internal interface IHaveCounterWithSettings
  {
    CounterWithSettingsVm FileNumberVm { get; set; }
  }
}
