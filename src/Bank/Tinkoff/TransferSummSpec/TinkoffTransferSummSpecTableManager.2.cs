/*
 * Specializes the generic table manager for transfer-spec person records, handing the table, key
 * helper and main id straight to the base.
 */
using TelnoVik.KZ.COM.Bank.Common;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSummSpec
{
    public class TinkoffTransferSummSpecTableManager : TableManagerBase<KeysHelper, TinkoffTransferSummSpecPersonData>
    {
        public TinkoffTransferSummSpecTableManager(IPrnTable table, KeysHelper keysHelper, string mainId)
            : base(table, keysHelper, mainId)
        {
        }
    }
}
