/*
 * Creates the open-card view model without arguments by passing new, empty dialog options, common
 * options and references to the base constructor. It then fills them with fixed values: file
 * number 1, today's date as the register date, organization and executor details, and the Csv file
 * type.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.Core;
using References = TelnoVik.KZ.COM.Bank.Common.References;

namespace TelnoVik.KZ.COM.Bank.Ubrir.OpenCard
{
    public class WindowsVmMock : UbrirOpenCardWindowsVm
    {
        public WindowsVmMock() : base(new UbrirOpenCardDialogOptions(), new UbrirCommonDialogOptions(), new References())
        {
            DialogOptions.FileNumberVm.Value = 1;
            DialogOptions.ReestrDate = System.DateTime.Now.ToKDateString();
            Options.OrganizationName = "ООО Предприятие";
            Options.OrganizationBik = "123253425";
            Options.OrganizationInn = "ИНН";
            Options.ContractDate = "01.01.2019";
            Options.OrganizationAccount = "40701110/111100001111";
            Options.ExecutorFio = "Иванов Иван Петрович";
            Options.ExecutorPhoneNumber = "(921)-000-111-22-33";
            Options.ExecutorEmail = "ivanov@company.example";
            Options.FileType = FileType.Csv;
        }
    }
}
