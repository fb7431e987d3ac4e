/*
 * Binds the shared table manager base to this module's key helper and payee record type, adding
 * nothing of its own.
 */
using TelnoVik.KZ.COM.Bank.Common;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSumm
{
    public class TableManager : TableManagerBase<KeysHelper, PersonData>
    {
        public TableManager(IPrnTable table, KeysHelper keysHelper, string mainId) : base(table, keysHelper, mainId)
        {

        }

    }
}
