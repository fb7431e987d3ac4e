/*
 * View model of the import dialog, limiting the file chooser to the Xls file type. WindowsVmMock
 * builds one without arguments, from fresh options and references with mtek set to 350.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.COM.Bank.Common.Helpers;

namespace TelnoVik.KZ.COM.Bank.Gpb.ImportCard
{
    public class WindowsVm :
        ImportWindowVmBase<DialogOptions, GlobalOptions, GpbReferences>

    {
        public WindowsVm(DialogOptions dialogOptions, GlobalOptions globalOptions, GpbReferences references, int mtek) : base(dialogOptions, globalOptions, references, mtek)
        {
            Filter = FileTypeHelper.GetFilter(FileType.Xls);
        }
    }

    public class WindowsVmMock : WindowsVm
    {
        public WindowsVmMock() : base(new DialogOptions(), new GlobalOptions(),new GpbReferences(), 350)
        {
        }
    }
}
