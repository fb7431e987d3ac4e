/*
 * View models for the transfer dialog. The real one adds a validity check over the global and
 * dialog options, and the mock fills in sample values without needing any arguments.
 */
using System;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSumm
{
    public class WindowsVm : WindowsVmBase<DialogOptions, GlobalOptions, GpbReferences>
    {
        public WindowsVm(DialogOptions dialogOptions, GlobalOptions globalOptions, GpbReferences references)
            : base(dialogOptions, globalOptions, references)
        {
        }

        /// <summary>
        /// Valid only when the organization number is above zero and the date text converts to a
        /// valid date.
        /// </summary>
        public override bool AllValuesIsValid()
        {
            return Options.OrganizationNumber > 0
                    && DialogOptions.SelectedDate.ToKDate().IsValid();
        }
    }

    public class WindowsVmMock : WindowsVm
    {
        public WindowsVmMock()
            : base(new DialogOptions(), new GlobalOptions(), new GpbReferences())
        {
            Options.OrganizationNumber = 1;
            DialogOptions.SelectedDate = DateTimeHelpers.ToKDateString(DateTime.Now);
            DialogOptions.FileNumberVm = new CounterVm();
        }
    }
}
