/*
 * Supplies the dialog view model, which only forwards its option objects and references to the
 * shared base. It also adds a subclass with a parameterless constructor.
 */
using System;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Forms;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCard
{
    public class TinkoffOpenCardWindowsVm : WindowsVmBase<TinkoffOpenCardDialogOptions, TinkoffCommonDialogOptions, References>
    {
        public TinkoffOpenCardWindowsVm(TinkoffOpenCardDialogOptions dialogOptions, TinkoffCommonDialogOptions globalOptions, References references)
            : base(dialogOptions, globalOptions, references)
        {
        }
    }

    /// <summary>
    /// Builds everything from new instances, then fills in a fixed organization name, БИК, ИНН and
    /// contract number, with the current date as the contract date.
    /// </summary>
    public class WindowsVmMock : TinkoffOpenCardWindowsVm
    {
        public WindowsVmMock() : base(new TinkoffOpenCardDialogOptions(), new TinkoffCommonDialogOptions(), new References())
        {
            Options.OrganizationName = "ООО Предприятие";
            Options.OrganizationBik = "123253425";
            Options.OrganizationInn = "1111111";
            Options.ContractDate = DateTime.Now;
            Options.СontractNumber = "2222";
        }
    }
}
