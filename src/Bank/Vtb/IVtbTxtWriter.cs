/*
 * Disposable text writer that writes raw lines or one person's record.
 */
using System;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Vtb
{
  public interface IVtbTxtWriter: IDisposable
  {
    void WriteLine(string value);

    void WriteOnePerson(IPersonData person);
  }
}
