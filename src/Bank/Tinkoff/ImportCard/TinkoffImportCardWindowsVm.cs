/*
 * View models for the card-import dialog; all behaviour lives in ImportWindowVmBase, to which the
 * constructor passes the dialog options, shared Tinkoff options, references and the mtek integer
 * unchanged. The mock subclass builds fresh default objects and a fixed mtek of 350.
 */
#region Usings

using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.Core.Forms;
using TelnoVik.KZ.Forms;
using MessageBox = System.Windows.MessageBox;


#endregion

namespace TelnoVik.KZ.COM.Bank.Tinkoff.ImportCard
{
    public class TinkoffImportCardWindowsVm : ImportWindowVmBase<TinkoffImportCardDialogOptions, TinkoffCommonDialogOptions, References>
    {
        public TinkoffImportCardWindowsVm(TinkoffImportCardDialogOptions dialogOptions,TinkoffCommonDialogOptions commonDialogOptions, References references
            , int mtek)
            : base(dialogOptions, commonDialogOptions, references, mtek)
        {
        }
    }

    public class TinkoffImportCardWindowsVmMock : TinkoffImportCardWindowsVm
    {
        /// <summary>
        /// Parameterless, so an instance can be created without any manager supplying options.
        /// </summary>
        public TinkoffImportCardWindowsVmMock()
            : base(new TinkoffImportCardDialogOptions(), new TinkoffCommonDialogOptions(), new References(), 350)
        {
        }
    }
}
