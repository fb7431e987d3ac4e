/*
 * Supplies the transfer-spec dialog view model, which forwards its options and references to the
 * shared base. It also adds a parameterless subclass that fills in fixed values.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Forms;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSummSpec
{
	public class TinkoffTransferSummSpecWindowsVm : WindowsVmBase<TinkoffTransferSummSpecDialogOptions, TinkoffCommonDialogOptions, References>
	{
		public TinkoffTransferSummSpecWindowsVm(TinkoffTransferSummSpecDialogOptions dialogOptions, TinkoffCommonDialogOptions globalOptions, References references) :
			base(dialogOptions, globalOptions, references)
		{
		}
	}

	/// <summary>
	/// Along with the fixed organization and contract values, this constructor replaces
	/// FileNumberVm with a counter labelled Номер файла and sets ReestrDate to the current time.
	/// </summary>
	public class WindowsVmMock : TinkoffTransferSummSpecWindowsVm
	{
		public WindowsVmMock() : base(new TinkoffTransferSummSpecDialogOptions(), new TinkoffCommonDialogOptions(), new References())
		{
			Options.OrganizationName = "ООО Предприятие";
			Options.OrganizationBik = "123253425";
			Options.OrganizationInn = "1111111";
			Options.ContractDate = System.DateTime.Now;
			Options.СontractNumber = "2222";
			DialogOptions.FileNumberVm = new CounterWithSettingsVm(0, "Номер файла", true, 3, 14) {UseContinuousNumerationVisibility = true};
			DialogOptions.ReestrDate = System.DateTime.Now;
		}
	}
}
