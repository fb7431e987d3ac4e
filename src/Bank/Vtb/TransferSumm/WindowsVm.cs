/*
 * A view model that forwards its options to the base window model. The parameterless subclass
 * pre-fills a Txt transfer dialog and organization options with fixed sample values, including a
 * very long organization name.
 */
using System;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Vtb.TransferSumm
{
    public class WindowsVm : WindowsVmBase<DialogOptions, GlobalOptions, VtbReferences>
    {
        public WindowsVm(DialogOptions dialogOptions, GlobalOptions globalOptions, VtbReferences references) : base(dialogOptions, globalOptions, references)
        {}
    }

    public class WindowsVmMock : WindowsVm
    {
        public WindowsVmMock() : base(new DialogOptions(), new GlobalOptions(), new VtbReferences())
        {
            DialogOptions.FileType = FileType.Txt;
            DialogOptions.IsCheckedEdoBankClient = true;
            DialogOptions.UseDoubleNumeration = false;
            DialogOptions.IsCheckedOperationTypeCredit = true;
            DialogOptions.SelectedCurrencyType = "1";

            // Indexes the first payment type, so a freshly constructed VtbReferences must already
            // hold at least one entry.
            DialogOptions.SmsCode = References.PaymentTypes[0].Code;

            DialogOptions.ReestrNumber = "1";
            DialogOptions.IsCheckedSendSmsCode = true;

            DialogOptions.SelectedDate = DateTime.Now.ToKDateString();
            // The two counters are replaced with new instances built from fixed arguments before
            // the sample organization data is set.
            DialogOptions.FileNumberVm = new CounterWithSettingsVm(11, "Порядковый номер файла", false, 4, 14);
            DialogOptions.FileNumberSecondVm = new CounterWithSettingsVm(12, "Номер файла к платежному поручению", false, 2, 14);
            Options.OrganizationName = "ООО Предприятие, Длинное, очень длинное, очень длинное, очень длинное, очень длинное название организации";
            Options.OrganizationAccount = "325442343454687";
            Options.OrganizationBik = "123253425";
            Options.ContractDate = "01.01.2021";
            Options.ContractNumber = "1255";
        }
    }
}
