/*
 * Ties the card-import table manager and business manager to the base bank manager and opens the
 * dialog window. The window's view model receives the dialog options, common options, references
 * and the system month from the business manager's shared options.
 */
using TelnoVik.KZ.COM.Bank.Common;

namespace TelnoVik.KZ.COM.Bank.Ubrir.ImportCard
{
    using System.Windows;

    public class UbrirImportCardManager : BankManagerBase<UbrirImportCardPersonData, UbrirImportCardTableManager,
        UbrirImportCardBusinessManager, KeysHelper, UbrirImportCardDialogOptions, UbrirCommonDialogOptions,
        References>
    {
        public UbrirImportCardManager(UbrirImportCardTableManager tablManager, UbrirImportCardBusinessManager busManager) : base(tablManager, busManager)
        {
        }

        public override Window CreateWindow()
        {
            return new UbrirImportCardWindow(new UbrirImportCardWindowsVm(DialogOptions, CommonDialogOptions, References, BusinessMgr.ManagersCommon.Options.SystemMonth){WindowTitle = "Импорт карт"});
        }
    }
}
