/*
 * Dialog view models for another bank's transfer. The real one only passes its options and common
 * references to the base, and the mock creates fresh options and fills in a date and sample
 * organization details.
 */
using System;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.Core;
using References = TelnoVik.KZ.COM.Bank.Common.References;

namespace TelnoVik.KZ.COM.Bank.RosSelHoz.TransferSumm
{
    public class WindowsVm : WindowsVmBase<DialogOptions, GlobalOptions, References>
    {
        public WindowsVm(DialogOptions dialogOptions, GlobalOptions globalOptions, References references)
            : base(dialogOptions, globalOptions, references)
        {
        }
    }

    public class WindowsVmMock : WindowsVm
    {
        public WindowsVmMock()
            : base(new DialogOptions(), new GlobalOptions(), new References())
        {
            // The date is set to today through ToKDateString, matching the text form the dialog
            // options store.
            DialogOptions.SelectedDate = DateTime.Now.ToKDateString();
            Options.OrganizationName = "ООО Предприятие";
            Options.OrganizationAccount = "325442343454687";
            Options.OrganizationBik = "123253425";
            Options.OrganizationInn = "ИНН";
        }
    }
}
