/*
 * Binds the Tinkoff transfer person type to TableManagerBase; the constructor only forwards the
 * table, keys helper and main id.
 */
using TelnoVik.KZ.COM.Bank.Common;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSumm
{
    public class TinkoffTransferSummTableManager : TableManagerBase<KeysHelper, TinkoffTransferSummPersonData>
    {
        public TinkoffTransferSummTableManager(IPrnTable table, KeysHelper keysHelper, string mainId) : base(table, keysHelper, mainId)
        {
        }
    }
}
