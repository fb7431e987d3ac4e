/*
 * Passes the table, keys helper and main id to TableManagerBase for PersonData and adds no
 * behaviour of its own.
 */
using TelnoVik.KZ.COM.Bank.Common;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.RosSelHoz.TransferSumm
{
    public class TableManager : TableManagerBase<KeysHelper, PersonData>
    {
        public TableManager(IPrnTable table, KeysHelper keysHelper, string mainId)
            : base(table, keysHelper, mainId)
        {
        }
    }
}
