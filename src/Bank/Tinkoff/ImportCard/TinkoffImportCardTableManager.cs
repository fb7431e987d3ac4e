/*
 * Passes the table, keys helper and main id to TableManagerBase for Tinkoff import rows, with no
 * logic of its own.
 */
using TelnoVik.KZ.COM.Bank.Common;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.ImportCard
{
    public class TinkoffImportCardTableManager : TableManagerBase<KeysHelper, TinkoffImportCardPersonData>
    {
        public TinkoffImportCardTableManager(IPrnTable table, KeysHelper keysHelper, string mainId)
            : base(table, keysHelper, mainId)
        {
        }
    }
}
