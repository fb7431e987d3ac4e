/*
 * Links the import-card table and business managers and builds the dialog window. The window's
 * view model receives the dialog options, common options, references and the system month taken
 * from options.
 */
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;

namespace TelnoVik.KZ.COM.Bank.Gpb.ImportCard
{
    public class Manager : BankManagerBase<PersonData, TableManager, BusinessManager, KeysHelper, DialogOptions,
        GlobalOptions, GpbReferences>
    {
        public Manager(TableManager tablManager, BusinessManager busManager) : base(tablManager, busManager)
        {
        }

        public override System.Windows.Window CreateWindow()
        {
            return new Window(new WindowsVm(DialogOptions, CommonDialogOptions, References, BusinessMgr.ManagersCommon.Options.SystemMonth)
            {
                WindowTitle = "Импорт карт"
            });
        }
    }
}
