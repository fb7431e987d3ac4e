/*
 * Binds the base table manager to the transfer keys and row type without adding behaviour.
 */
using TelnoVik.KZ.COM.Bank.Common;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Vtb.TransferSumm
{
    public class TableManager : TableManagerBase<KeysHelper, PersonData>
    {
        public TableManager(IPrnTable table, KeysHelper keysHelper, string mainId) : base(table, keysHelper, mainId) {}
    }
}
