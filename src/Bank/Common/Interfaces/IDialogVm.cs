  /*
   * A dialog view model that reports its result as text.
   */
  namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
  {
    public interface IDialogVm
    {
      string DialogResultAsString { get; }
    }
  }
