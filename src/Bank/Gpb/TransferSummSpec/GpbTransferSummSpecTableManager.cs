/*
 * Binds transfer records to a print table through the generic table base; it adds no logic and
 * passes the table, key helper and main id straight through.
 */
using TelnoVik.KZ.COM.Bank.Common;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSummSpec
{
    public class GpbTransferSummSpecTableManager: TableManagerBase<KeysHelper, GpbTransferSummSpecPersonData>
    {
        public GpbTransferSummSpecTableManager(IPrnTable table, KeysHelper keysHelper, string mainId) : base(table, keysHelper, mainId)
        {
        }
    }
}
