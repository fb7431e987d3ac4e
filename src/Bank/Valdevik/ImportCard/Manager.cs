/*
 * Manager for the card import dialog. It captures the host's system month when it is built. After
 * the options load, it fills in global options that were never initialized from the older file
 * format and from the bank's encoding setting, and shares them with the business manager. It opens
 * the shared window with an import view model.
 */
using TelnoVik.KZ.Common;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Valdevik.Forms;

namespace TelnoVik.KZ.COM.Bank.Valdevik.ImportCard
{
    public class Manager : BankManagerBase<PersonData, TableManager, BusinessManager, KeysHelper, DialogOptions, GlobalOptions, ValdevikReferences>
    {
        private readonly int _mtek;

        public Manager(TableManager tablManager, BusinessManager busManager)
            : base(tablManager, busManager)
        {
            // Captured once so the dialog can default to the system month when no month was saved.
            _mtek = BusinessMgr.ManagersCommon.Options.SystemMonth;
            OptionsLoaded += Manager_OptionsLoaded;
        }

        private void Manager_OptionsLoaded(object sender, System.EventArgs e)
        {
            // Only options that were never initialized are rebuilt, so saved options are kept.
            if (CommonDialogOptions.State == BankOptionsState.NotInitialized)
            {
                CommonDialogOptions = GlobalOptions.LoadFromFileOldFormat();
                // Windows encoding is on only when the bank settings table has "encoding" equal to
                // 1.
                CommonDialogOptions.WinEncoding = BusinessMgr.ManagersCommon.Options.Get("encoding", BusinessMgr.BankCommon.NastrTableName).ToInt() == 1;
                // The business manager gets the same instance, so both sides see the same
                // settings.
                BusinessMgr.GlobalOptions = CommonDialogOptions;
            }
        }

        public override System.Windows.Window CreateWindow()
        {
            var vm = new ImportCardVm(CommonDialogOptions, DialogOptions, References, _mtek);
            return new Valdevik.Forms.Window(vm);
        }
    }
}
