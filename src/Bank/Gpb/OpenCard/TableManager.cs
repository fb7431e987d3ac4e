/*
 * Binds the open-card PersonData to the shared table manager base with no added behaviour.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Gpb.OpenCard;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Gpb.OpenCard
{
    public class TableManager : TableManagerBase<KeysHelper, PersonData>
    {
        public TableManager(IPrnTable table, KeysHelper keysHelper, string mainId) : base(table, keysHelper, mainId)
        {
        }
    }
}
