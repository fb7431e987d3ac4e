/*
 * Binds the import-card PersonData to the shared table manager base, passing on the table, keys
 * helper and main id unchanged.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Gpb.ImportCard;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Gpb.ImportCard
{
    public class TableManager : TableManagerBase<KeysHelper, PersonData>
    {
        public TableManager(IPrnTable table, KeysHelper keysHelper, string mainId) : base(table, keysHelper, mainId)
        {
        }
    }
}
