/*
 * Tests the Alfa bank jobs: code 128 (transfer) builds the register workbook and its print, and
 * code 130 (import) writes cards back into the table. TransferJob turns a semicolon table held by
 * a BankHome into a BankCommon, saves the global and dialog options as strings through the table
 * manager, reads them back with BankHome.LoadOptions and gives them to the business manager. Each
 * test then runs the print, the sheet fillers, the file naming or SetRecords, and checks cell
 * texts, a path or the table's lines. Each test owns its BankHome in a using block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TelnoVik.KZ.COM.Bank.Alfa;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.OfficeInterop;
using Xunit;
using Ts = TelnoVik.KZ.COM.Bank.Alfa.TransferSumm;
using Ic = TelnoVik.KZ.COM.Bank.Alfa.ImportCard;

namespace TelnoVik.KZ.COM.Tests.Bank
{
    /// <summary>Alfa: 128 transfer (the register workbook from alf_ved_PenaltyInfo.xlt, and its print), 130 import.</summary>
    public class AlfaTests
    {
        /// <summary>
        /// The header row names the columns, and two records follow. Петрова has an empty NAM2 and
        /// a penalty of 150.25, while Иванов has no penalty. The sums 1000.5 + 2000 give the
        /// 3000.50 total checked in the print, and year 2025 with month январь gives "за январь
        /// 2025".
        /// </summary>
        private const string TransferTable =
            "NAM3;NAM1;NAM2;P002;ITRA;IncomeType;PenaltySum;year;month\n" +
            "Иванов;Иван;Иванович;40817810000000000001;1000.5;1;;2025;январь\n" +
            "Петрова;Анна;;40817810000000000002;2000;1;150.25;2025;январь\n";

        /// <summary>
        /// Code 128 with "1" must select the Alfa transfer dialog, which is asserted before use.
        /// checkFio goes to the dialog's CheckFio and additionalContract goes to
        /// BHaveAdditionalContractNumber.
        /// </summary>
        private static Ts.AlfaTransferSummBusinessManager TransferJob(BankHome home, bool checkFio, bool additionalContract, out Ts.AlfaTransferSummTableManager tableManager)
        {
            var bankCommon = new BankCommon(home.Table(TransferTable), 128, "1");
            Assert.Equal(TelnoVik.KZ.COM.Bank.Common.Bank.Alfa, bankCommon.Bank);
            Assert.Equal(DialogType.TransferSumm, bankCommon.DialogType);
            tableManager = new Ts.AlfaTransferSummTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
            var global = new AlfaCommonDialogOptions
            {
                OrganizationName = "ООО Ромашка", OrganizationInn = "6658000001", OrganizationAccount = "40702810900000000001", OrganizationId = "A77",
                СontractNumber = "17", ContractDate = new DateTime(2020, 2, 1),
                BHaveAdditionalContractNumber = additionalContract, AdditionalContractNumber = "5", AdditionalContractDate = new DateTime(2025, 3, 1)
            };
            var dialog = new Ts.AlfaTransferSummDialogOptions
            {
                PayNumber = "77", PayDate = new DateTime(2025, 3, 7), ReestrDate = new DateTime(2025, 3, 6), PaymentCode = "1", CheckFio = checkFio
            };
            // Register number 5 appears zero-padded to three digits, as "Реестр № 005" in the
            // print and "№005" in the file name.
            dialog.FileNumberVm.Value = 5;
            // Global options are saved without a dialog type and the dialog's are saved under it.
            // Loading them back means the manager sees the options after a string round trip, not
            // the objects built here.
            tableManager.SaveGlobalOptions(global.AsString);
            tableManager.SaveGlobalOptions(dialog.AsString, bankCommon.DialogType);
            var businessManager = new Ts.AlfaTransferSummBusinessManager(bankCommon, home.Common);
            BankHome.LoadOptions(home.Common, bankCommon, tableManager, out AlfaCommonDialogOptions loadedGlobal, out Ts.AlfaTransferSummDialogOptions loadedDialog);
            businessManager.GlobalOptions = loadedGlobal;
            businessManager.DialogOptions = loadedDialog;
            // An empty AlfaReferences is set, since no reference data is loaded in these tests.
            businessManager.References = new AlfaReferences();
            return businessManager;
        }

        /// <summary>
        /// Reads a cell's text by row number and column letter.
        /// </summary>
        private static string Text(IWorksheet sheet, int row, string column) => sheet.Cell(row, column).StringValue;

        [Fact]
        public void PrintFillsTheRegisterSheetOfTheTemplate()
        {
            using (var home = new BankHome())
            {
                var businessManager = TransferJob(home, false, true, out var tableManager);
                var xlt = new PathHelper(home.Common.Options).GetXltPath(businessManager.BankCommon.GetXltFileName());
                var records = tableManager.GetRecords();

                // PrintReport gets null as its first argument. The test then expects exactly one
                // file in "out", because Single throws on none or several.
                businessManager.PrintReport(null, records, records.Count, xlt);

                var shown = Directory.GetFiles(home.PathOf("out")).Single();
                using (var workbook = home.Common.OfficeService.OpenWorkbook(shown))
                {
                    var sheet = workbook.GetWorksheet("Реестр");
                    Assert.False(workbook.GetWorksheet("Info").Visible);
                    // Here additionalContract is true, so row 2 names agreement 5 of 01.03.2025.
                    // The contract date 01.02.2020 is printed with the month as the word
                    // "февраля".
                    Assert.Equal("к Дополнительному соглашению №5 от 01.03.2025", Text(sheet, 2, "G"));
                    Assert.Equal("от «01» февраля 2020 г. № 17", Text(sheet, 4, "G"));
                    Assert.Equal("Реестр № 005", Text(sheet, 6, "D"));
                    Assert.Equal("ООО Ромашка", Text(sheet, 9, "B"));
                    Assert.Equal("за январь 2025", Text(sheet, 12, "B"));
                    Assert.Equal("согласно платежному поручению № 77 от «07» марта 2025 года", Text(sheet, 13, "B"));
                    // Sums are shown with two decimals, so 1000.5 becomes "1000.50". Петрова has
                    // no NAM2, so her name is "Петрова Анна" with no trailing space.
                    Assert.Equal(new[] { "1", "Иванов Иван Иванович", "40817810000000000001", "1000.50" }, new[] { "B", "C", "D", "E" }.Select(c => Text(sheet, 17, c)));
                    Assert.Equal(new[] { "2", "Петрова Анна", "40817810000000000002", "2000.00" }, new[] { "B", "C", "D", "E" }.Select(c => Text(sheet, 18, c)));
                    Assert.Equal("Итого: 2 количество перечислений", Text(sheet, 20, "B"));
                    Assert.Equal("2 количество Работников", Text(sheet, 21, "B"));
                    // The trailing space is part of the expected text.
                    Assert.Equal("3000.50 общая сумма перечислений ", Text(sheet, 22, "B"));
                    // The signers' names are not among the options TransferJob sets.
                    Assert.Equal(new[] { "Руководитель", "Петров П.П." }, new[] { "D", "E" }.Select(c => Text(sheet, 28, c)));
                    Assert.Equal(new[] { "Главный бухгалтер", "Сидорова С.С." }, new[] { "D", "E" }.Select(c => Text(sheet, 30, c)));
                }
            }
        }

        [Theory]
        // With CheckFio three name columns come first and the card, sum and penalty columns move right.
        [InlineData(false, "A", "B", "G")]
        [InlineData(true, "D", "E", "J")]
        public void TransferWorkbookInfoAndPaymentsSheets(bool checkFio, string cardColumn, string sumColumn, string penaltyColumn)
        {
            using (var home = new BankHome())
            {
                // additionalContract is false here, so the agreement row on Реестр is expected to
                // have height 0.
                var businessManager = TransferJob(home, checkFio, false, out var tableManager);
                var records = tableManager.GetRecords();
                // GenerateFile, whose missing-template branch shows a WPF message box, fills the sheets with these methods.
                using (var workbook = home.Common.OfficeService.OpenWorkbook(new PathHelper(home.Common.Options).GetXltPath(businessManager.BankCommon.GetXltFileName())))
                {
                    // The three fillers are called by name in this order on a workbook opened from
                    // the template, so the test needs no print or dialog.
                    BankHome.Call(businessManager, "FillWshInfo", workbook.GetWorksheet("Info"), records);
                    BankHome.Call(businessManager, "FillWshPayments", workbook.GetWorksheet("Payments"), records);
                    BankHome.Call(businessManager, "FillWshReestr", workbook.GetWorksheet("Реестр"), records);

                    var info = workbook.GetWorksheet("Info");
                    // Rows 1 to 8 of column 2 hold the name, INN, account and id, then the
                    // register date (06.03) before the payment date (07.03), the payment code and
                    // "RUR", which TransferJob does not set.
                    Assert.Equal(new[] { "ООО Ромашка", "6658000001", "40702810900000000001", "A77", "06.03.2025", "07.03.2025", "1", "RUR" },
                        Enumerable.Range(1, 8).Select(r => info.Cell(r, 2).StringValue));
                    Assert.Equal("за январь 2025", info.Cell(12, 2).StringValue);
                    var payments = workbook.GetWorksheet("Payments");
                    // Row 2 is Иванов, whose empty PenaltySum leaves the penalty cell empty. Row 3
                    // is Петрова, whose penalty is 150.25.
                    Assert.Equal(new[] { "40817810000000000001", "1000.50", "" }, new[] { cardColumn, sumColumn, penaltyColumn }.Select(c => Text(payments, 2, c)));
                    Assert.Equal(new[] { "40817810000000000002", "2000.00", "150.25" }, new[] { cardColumn, sumColumn, penaltyColumn }.Select(c => Text(payments, 3, c)));
                    // Column A holds the surname when CheckFio is on, else the card number.
                    Assert.Equal(checkFio ? "Петрова" : "40817810000000000002", Text(payments, 3, "A"));
                    // Without an additional agreement its line is hidden.
                    Assert.Equal(0, workbook.GetWorksheet("Реестр").Row(2).RowHeight);
                }
            }
        }

        [Fact]
        public void FileNameCarriesTheRegisterNumber()
        {
            using (var home = new BankHome())
            {
                var businessManager = TransferJob(home, false, false, out _);

                // The folder 2025_01 comes from the table's year 2025 and the month январь as 01.
                // Both paths go through BankHome.Normalize so that they are compared in the same
                // form.
                Assert.Equal(BankHome.Normalize(home.PathOf("ZPL/BankFiles/Alfa/2025_01")) + "/ЗачислениеЗарплаты_№005.xls",
                    BankHome.Normalize(businessManager.GenerateFileName()));
            }
        }

        [Fact]
        public void ImportedCardsAreWrittenBackToTheTable()
        {
            using (var home = new BankHome())
            {
                // The table has a header and no rows, and code 130 must select the card import
                // dialog.
                var bankCommon = new BankCommon(home.Table("C_FIO;BANKCARD;FIO;DATE;NOMPASP;FCdata_r;id\n"), 130, "1");
                Assert.Equal(DialogType.ImportCard, bankCommon.DialogType);
                var tableManager = new Ic.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);

                // Each PersonData becomes one table row. Tn goes to C_FIO, CardNumber to BANKCARD,
                // PasportSeriesAndNumber to NOMPASP, BirthDate to FCdata_r and IdKlient to id. Tn
                // 0 is kept as "0".
                tableManager.SetRecords(new List<Ic.PersonData>
                {
                    new Ic.PersonData { Tn = 1001, CardNumber = "40817810000000000001", Fio = "Иванов Иван Иванович", Date = "01.01.2025",
                                        PasportSeriesAndNumber = "6508123456", BirthDate = "05.04.1980", IdKlient = "K1" },
                    new Ic.PersonData { Tn = 0, CardNumber = "40817810000000000002", Fio = "Петрова Анна ", Date = "01.01.2025",
                                        PasportSeriesAndNumber = "4509654321", BirthDate = "01.12.1990", IdKlient = "K2" }
                });

                // The file is read as UTF-8 with the header line first. The trailing space of
                // "Петрова Анна " is expected to survive unchanged.
                Assert.Equal(new[]
                {
                    "C_FIO;BANKCARD;FIO;DATE;NOMPASP;FCdata_r;id",
                    "1001;40817810000000000001;Иванов Иван Иванович;01.01.2025;6508123456;05.04.1980;K1",
                    "0;40817810000000000002;Петрова Анна ;01.01.2025;4509654321;01.12.1990;K2"
                }, BankHome.Lines(home.PathOf("table.txt"), Encoding.UTF8));
            }
        }
    }
}
