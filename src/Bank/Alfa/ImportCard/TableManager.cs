/*
 * Alfa card-import table manager; it only passes the table, keys helper and main id to
 * TableManagerBase.
 */
using TelnoVik.KZ.COM.Bank.Common;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Alfa.ImportCard
{
  using Common;

  public class TableManager : TableManagerBase<KeysHelper, PersonData>
  {
    #region Constructors

    public TableManager(IPrnTable table, KeysHelper keysHelper, string mainId) : base(table, keysHelper, mainId)
    {
    }

    #endregion
  }
}
