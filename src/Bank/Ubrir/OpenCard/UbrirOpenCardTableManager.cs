/*
 * Binds the open-card person data to the table manager base, forwarding the table, key helper and
 * main id unchanged.
 */
namespace TelnoVik.KZ.COM.Bank.Ubrir.OpenCard
{
    using TelnoVik.KZ.COM.Bank.Common;

    public class UbrirOpenCardTableManager : TableManagerBase<KeysHelper, UbrirOpenCardPersonData>
    {
        public UbrirOpenCardTableManager(usefulLib.IPrnTable table, KeysHelper keysHelper, string mainId)
            : base(table, keysHelper, mainId)
        {
        }
    }
}
