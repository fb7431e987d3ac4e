/*
 * Binds the base table manager to PersonData rows and KeysHelper keys; all behavior comes from
 * TableManagerBase.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.Core;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Valdevik.TransferSumm
{
    public class TableManager : TableManagerBase<KeysHelper, PersonData>
    {
        public TableManager(IPrnTable table, KeysHelper keysHelper, string mainId) : base(table, keysHelper, mainId)
        {
        }
    }
}
