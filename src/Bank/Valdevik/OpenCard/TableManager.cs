/*
 * Binds account-opening PersonData rows to an IPrnTable, with all behaviour inherited from
 * TableManagerBase.
 */
using usefulLib;
using TelnoVik.KZ.COM.Bank.Common;

namespace TelnoVik.KZ.COM.Bank.Valdevik.OpenCard
{
    public class TableManager : TableManagerBase<KeysHelper, PersonData>
    {
        public TableManager(IPrnTable table, KeysHelper keysHelper, string mainId)
            : base(table, keysHelper, mainId)
        {
        }
    }
}
