/*
 * Binds the transfer payee type to the generic table manager, passing the table, key helper and
 * main id through unchanged.
 */
using System.Windows.Controls;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.COM.Bank.Ubrir.Common;

namespace TelnoVik.KZ.COM.Bank.Ubrir.TransferSumm
{
    public class UbrirTransferSummTableManager : TableManagerBase<KeysHelper, UbrirTransferSummPersonData>
    {
        public UbrirTransferSummTableManager(usefulLib.IPrnTable table, KeysHelper keysHelper, string mainId)
            : base(table, keysHelper, mainId)
        {
        }

    }
}
