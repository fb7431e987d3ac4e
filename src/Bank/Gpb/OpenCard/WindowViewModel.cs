/*
 * View model for the open-card options dialog, plus a mock subclass that fills sample values
 * (organization 1, today's date, register 1) for design-time use.
 */
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Gpb.OpenCard
{
    public class WindowsVm : WindowsVmBase<DialogOptions, GlobalOptions, GpbReferences>
    {
        public WindowsVm(DialogOptions dialogOptions, GlobalOptions options, GpbReferences references)
            : base(dialogOptions, options, references)
        {
        }

        /// <summary>
        /// The file-type choice is enabled only when more than one file type exists; with zero or
        /// one there is nothing to pick.
        /// </summary>
        public bool CmbFileTypesIsEnabled => References.FileTypes.Count > 1;
    }

    public class WindowsVmMock : WindowsVm
    {
        public WindowsVmMock()
            : base(new DialogOptions(), new GlobalOptions(), new GpbReferences())
        {
            Options.OrganizationNumber = 1;
            DialogOptions.SelectedDate = System.DateTime.Now.ToKDateString();
            DialogOptions.ReestrNumber = 1;
        }
    }
}
