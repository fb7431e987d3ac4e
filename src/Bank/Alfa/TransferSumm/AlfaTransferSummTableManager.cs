/*
 * Binds the generic table manager to KeysHelper and the Alfa transfer payee type. All behaviour
 * comes from TableManagerBase.
 */
using TelnoVik.KZ.COM.Bank.Common;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Alfa.TransferSumm {
  public class AlfaTransferSummTableManager : TableManagerBase<KeysHelper, AlfaTransferSummPersonData> {
    public AlfaTransferSummTableManager(IPrnTable table, KeysHelper keysHelper, string mainId) : base(table, keysHelper, mainId) {
    }
  }
}
