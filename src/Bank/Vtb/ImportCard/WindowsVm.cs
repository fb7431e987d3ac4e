/*
 * A view model that forwards its options to the import base. The parameterless subclass builds it
 * from fresh option objects and passes 350 as mtek.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Forms;

namespace TelnoVik.KZ.COM.Bank.Vtb.ImportCard
{
    public class WindowsVm : ImportWindowVmBase<DialogOptions, GlobalOptions, VtbReferences>
    {
        public WindowsVm(DialogOptions dialogOptions, GlobalOptions globalOptions, VtbReferences references, int mtek) : base(dialogOptions, globalOptions, references, mtek) { }
    }

    public class WindowsVmMock : WindowsVm
    {
        public WindowsVmMock() : base(new DialogOptions(), new GlobalOptions(), new VtbReferences(), 350)
        {}
    }
}
