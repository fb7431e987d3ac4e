/*
 * View model of the open-card dialog that passes dialog options, shared Tinkoff options and
 * references to WindowsVmBase with no logic of its own. WindowsVmMock fills the shared options
 * with fixed organization and contract values and sets the register date, so the window can be
 * shown with sample data.
 */
#region Usings

using System;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.Common;

#endregion

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCardSpec
{
    public class TinkoffOpenCardSpecWindowsVm : WindowsVmBase<TinkoffOpenCardSpecDialogOptions, TinkoffCommonDialogOptions, References>
    {
        public TinkoffOpenCardSpecWindowsVm(TinkoffOpenCardSpecDialogOptions dialogOptions, TinkoffCommonDialogOptions globalOptions, References references)
            : base(dialogOptions, globalOptions, references)
        {
        }
    }

    public class WindowsVmMock : TinkoffOpenCardSpecWindowsVm
    {
        /// <summary>
        /// Parameterless, so an instance can be created with no manager behind it.
        /// </summary>
        public WindowsVmMock()
            : base(new TinkoffOpenCardSpecDialogOptions(), new TinkoffCommonDialogOptions(), new References())
        {
            Options.OrganizationName = "ООО Предприятие";
            Options.OrganizationBik = "123253425";
            Options.OrganizationInn = "1111111";
            Options.ContractDate = new DateTime(2019,1,1);
            Options.СontractNumber = "2222";
            // Only the register date is set on the dialog options; GuideAsString stays unset in
            // the mock.
            DialogOptions.ReestrDate = DateTime.Now;
        }
    }
}
