/*
 * Specializes TableManagerBase for the other-banks person type; the constructor forwards its
 * arguments unchanged.
 */
using TelnoVik.KZ.COM.Bank.Common;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSummSpec
{
    public class TinkoffTransferSummSpecTableManager : TableManagerBase<KeysHelper, TinkoffTransferSummSpecPersonData>
    {
        public TinkoffTransferSummSpecTableManager(IPrnTable table, KeysHelper keysHelper, string mainId) : base(table, keysHelper, mainId)
        {
        }
    }
}
