/*
 * Binds the card-import person data to the table manager base, passing the table, key helper and
 * main id through unchanged.
 */
namespace TelnoVik.KZ.COM.Bank.Ubrir.ImportCard
{
    using TelnoVik.KZ.COM.Bank.Common;
    using usefulLib;

    public class UbrirImportCardTableManager : TableManagerBase<KeysHelper, UbrirImportCardPersonData>
    {
        public UbrirImportCardTableManager(IPrnTable table, KeysHelper keysHelper, string mainId)
            : base(table, keysHelper, mainId)
        {
        }
    }
}
