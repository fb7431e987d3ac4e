/*
 * Provides the view model for the Tinkoff transfer window, which adds nothing to WindowsVmBase,
 * plus a mock filled with sample organization, contract and registry data.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Forms;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSumm
{
    public class TinkoffTransferSummWindowsVm : WindowsVmBase<TinkoffTransferSummDialogOptions, TinkoffCommonDialogOptions, References>
    {
        public TinkoffTransferSummWindowsVm(TinkoffTransferSummDialogOptions dialogOptions, TinkoffCommonDialogOptions globalOptions, References references) : base(dialogOptions, globalOptions, references)
        {
        }
    }

    public class WindowsVmMock : TinkoffTransferSummWindowsVm
    {
        /// <summary>
        /// Builds fresh options and references and fills them with sample values, so the window can
        /// show data without a manager. Its counter uses a different caption from the real dialog
        /// options.
        /// </summary>
        public WindowsVmMock()
            : base(new TinkoffTransferSummDialogOptions(), new TinkoffCommonDialogOptions(), new References())
        {
            Options.OrganizationName = "ООО Предприятие";
            Options.OrganizationBik = "123253425";
            Options.OrganizationInn = "1111111";
            Options.ContractDate = System.DateTime.Now;
            Options.СontractNumber = "2222";
            DialogOptions.FileNumberVm = new CounterWithSettingsVm(0, "Номер файла", true, 3, 14) { UseContinuousNumerationVisibility = true };
            DialogOptions.ReestrDate = System.DateTime.Now;
        }
    }
}
