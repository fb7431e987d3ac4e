/*
 * A view model that needs no arguments. It is built from fresh default options and references,
 * then filled with fixed sample organization, contract and executor values, with registry number
 * 1, today's date and CSV as the file type.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Ubrir.Common;
using TelnoVik.KZ.Core;
using References = TelnoVik.KZ.COM.Bank.Common.References;

namespace TelnoVik.KZ.COM.Bank.Ubrir.TransferSumm
{
    public class WindowsVmMock : UbrirTransferSummWindowsVm
    {
        public WindowsVmMock()
            : base(new UbrirTransferSummDialogOptions(), new UbrirCommonDialogOptions(), new References())
        {
            DialogOptions.FileNumberVm.Value = 1;
            DialogOptions.ReestrDate = System.DateTime.Now.ToKDateString();
            Options.OrganizationName = "ООО Предприятие";
            Options.OrganizationBik = "123253425";
            Options.OrganizationInn = "ИНН";
            Options.ContractDate = "01.01.2019";
            Options.СontractNumber = "2222";
            Options.ExecutorFio = "Иванов Иван Петрович";
            Options.ExecutorPhoneNumber = "89001234567";
            Options.ExecutorEmail = "ivanov@mail.example";
            // This is set last, after the executor fields are filled, and selects the CSV branch
            // of the expansion rule.
            Options.FileType = FileType.Csv;
        }
    }
}
