/*
 * View model for the Ubrir card import window, which passes the options, references and mtek
 * straight to ImportWindowVmBase. A parameterless mock supplies fresh objects and an mtek of 350.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Forms;

namespace TelnoVik.KZ.COM.Bank.Ubrir.ImportCard
{
    public class UbrirImportCardWindowsVm : ImportWindowVmBase<UbrirImportCardDialogOptions, UbrirCommonDialogOptions, References>
    {
        public UbrirImportCardWindowsVm(UbrirImportCardDialogOptions dialogOptions, UbrirCommonDialogOptions globalOptions, References references, int mtek)
            : base(dialogOptions, globalOptions, references, mtek)
        {
        }
    }

    public class UbrirImportCardWindowsVmMock : UbrirImportCardWindowsVm
    {
        public UbrirImportCardWindowsVmMock() : base(new UbrirImportCardDialogOptions(), new UbrirCommonDialogOptions(), new References(), 350)
        {
        }
    }
}
