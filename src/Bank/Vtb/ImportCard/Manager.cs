/*
 * Connects the card-import table and business managers through the base manager and builds the
 * import window.
 */
using System;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;

namespace TelnoVik.KZ.COM.Bank.Vtb.ImportCard
{
    public class Manager : BankManagerBase<PersonData, TableManager, BusinessManager, KeysHelper, DialogOptions, GlobalOptions, VtbReferences>
    {
        public Manager(TableManager tablManager, BusinessManager busManager) : base(tablManager, busManager)
        {
        }
        
        private void Manager_OptionsLoaded(object sender, EventArgs e)
        {
            var state = DialogOptions.State;
        }
        
        public override System.Windows.Window CreateWindow()
        {
            // The view model receives the dialog options, common options, references and the
            // system month from ManagersCommon.Options, and the window binds to it.
            var vm = new WindowsVm(DialogOptions, CommonDialogOptions, References, BusinessMgr.ManagersCommon.Options.SystemMonth) {WindowTitle = "Импорт карт"};
            return new Window(vm);
        }
    }
}
