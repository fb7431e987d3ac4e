/*
 * COM-visible entry point returning a bank manager for a table and form kind, plus Kch field
 * names.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
  using System.Runtime.InteropServices;

  [ComVisible(true)]
  public interface IBankMainManagerS
  {
    IBankManagerS GetManager(object table, string mainId, int kindForm);

    string GetCardNumberKchField(int kindForm);

    string GetMobilePhoneKchField(int kindForm);
  }
}
