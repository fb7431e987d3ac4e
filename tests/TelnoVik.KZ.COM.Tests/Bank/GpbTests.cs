/*
 * Drives each Gpb job on inputs built in a BankHome: a print table, a BankCommon for the kind
 * form, and that job's table manager and business manager with global and dialog options. It then
 * checks the job's output directly. For the transfer sheets, the non-public ExportToExcelImpl
 * fills a fresh workbook through BankHome.Call. The open-card sheet is laid out by
 * ExportToExcelBank, names come from GenerateFileName, and the import table manager writes rows
 * back into the print-table file. Cells are compared as strings, so number formatting such as
 * "1000.50" is part of each check.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Gpb;
using TelnoVik.KZ.OfficeInterop;
using Xunit;
using Ts = TelnoVik.KZ.COM.Bank.Gpb.TransferSumm;
using Spec = TelnoVik.KZ.COM.Bank.Gpb.TransferSummSpec;
using Oc = TelnoVik.KZ.COM.Bank.Gpb.OpenCard;
using Ic = TelnoVik.KZ.COM.Bank.Gpb.ImportCard;

namespace TelnoVik.KZ.COM.Tests.Bank
{
    /// <summary>
    /// Gpb: 144 transfer, 155 special transfer, 143 open cards, 145 import. Each GenerateFile reports a failed save
    /// in a WPF message box, so the sheet is filled here by the method GenerateFile calls on its new workbook.
    /// </summary>
    public class GpbTests
    {
        /// <summary>
        /// Shared by several tests and never changed. OrganizationNumber 12 is what every expected
        /// file name ends with, as ".12.xls".
        /// </summary>
        private static readonly GlobalOptions Global = new GlobalOptions { OrganizationNumber = 12, FilialNumber = "3" };

        /// <summary>
        /// Columns run from 1, as the sheet's Cell takes them, and an empty cell reads back as "".
        /// </summary>
        private static string[] Row(IWorksheet sheet, int row, int columns)
        {
            return Enumerable.Range(1, columns).Select(c => sheet.Cell(row, c).StringValue).ToArray();
        }

        [Fact]
        public void TransferSheetHasACaptionRowARowPerPersonAndTheTotals()
        {
            using (var home = new BankHome())
            {
                // The header line names the print-table fields. The first person's PenaltySum is
                // empty and the second's is 150.25, which the expected sheet shows as "0.00" and
                // "150.25".
                var bankCommon = new BankCommon(home.Table(
                    "Account;F;I;O;Summa;paspDoc;PSSeria;PSNumber;PenaltySum\n" +
                    "40817810000000000001;Иванов;Пётр;Иванович;1000.5;21;65 08;123456;\n" +
                    "40817810000000000002;Ёлкина;Анна;;2000;21;45 09;654321;150.25\n"), 144, "1");
                Assert.Equal(DialogType.TransferSumm, bankCommon.DialogType);
                var tableManager = new Ts.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                // The global options go into the print table and are read back through
                // LoadOptions, the way a job loads them. The dialog options are left at their
                // defaults.
                tableManager.SaveGlobalOptions(Global.AsString);
                var businessManager = new Ts.BusinessManager(bankCommon, home.Common);
                BankHome.LoadOptions(home.Common, bankCommon, tableManager, out GlobalOptions global, out Ts.DialogOptions dialog);
                businessManager.GlobalOptions = global;
                businessManager.DialogOptions = dialog;

                using (var workbook = home.Common.OfficeService.CreateWorkbook())
                {
                    var sheet = workbook.ActiveWorksheet;
                    // Call looks the method up by reflection and rethrows the inner exception, so
                    // a failure inside the export surfaces as itself rather than as
                    // TargetInvocationException.
                    BankHome.Call(businessManager, "ExportToExcelImpl", sheet, tableManager.GetRecords());

                    Assert.Equal(new[] { "Номер п/п", "Код организации", "Тип паспорта", "Серия паспорта", "Номер паспорта", "Фамилия", "Имя", "Отчество",
                                         "Номер Счета карты Держателя", "Сумма", "Примечание", "Сумма взысканных средств" }, Row(sheet, 1, 12));
                    // Names are upper-cased with Ё turned into Е ("Пётр" becomes "ПЕТР", and row
                    // 3's "Ёлкина" becomes "ЕЛКИНА"). Sums get two decimals (1000.5 becomes
                    // "1000.50"). Columns 1 to 3 stay empty even though the passport type column
                    // holds 21.
                    Assert.Equal(new[] { "", "", "", "65 08", "123456", "ИВАНОВ", "ПЕТР", "ИВАНОВИЧ", "40817810000000000001", "1000.50", "", "0.00" }, Row(sheet, 2, 12));
                    Assert.Equal(new[] { "", "", "", "45 09", "654321", "ЕЛКИНА", "АННА", "", "40817810000000000002", "2000.00", "", "150.25" }, Row(sheet, 3, 12));
                    // The totals row counts the two persons in column B and adds 1000.5 + 2000 =
                    // 3000.50 in column C.
                    Assert.Equal(new[] { "", "ИТОГО ЗАЧИСЛЕНИЙ:2", "ИТОГО СУММА:3000.50", "", "", "", "", "", "", "", "", "" }, Row(sheet, 4, 12));
                }
            }
        }

        [Fact]
        public void SpecialTransferSheetAddsTheDestinationBankColumns()
        {
            using (var home = new BankHome())
            {
                // Same person columns as the plain transfer, plus the Dest* fields that feed the
                // destination-bank columns.
                var bankCommon = new BankCommon(home.Table(
                    "Account;F;I;O;Summa;paspDoc;PSSeria;PSNumber;PenaltySum;DestBik;DestPaymen;DestInn;DestCard;DestCardN\n" +
                    "40817810000000000001;Иванов;Иван;Иванович;1000.5;21;65 08;123456;;044525225;Зарплата;7707083893;30101810400000000225;Сводный счет\n" +
                    "40817810000000000002;Петрова;Анна;;2000;21;45 09;654321;150.25;044525593;Аванс;7728168971;30101810200000000593;Транзитный\n"), 155, "1");
                Assert.Equal(DialogType.TransferSummSpec, bankCommon.DialogType);
                var tableManager = new Spec.GpbTransferSummSpecTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                // Here the options go straight into the constructor instead of being loaded back
                // from the print table.
                var businessManager = new Spec.GpbTransferSummSpecBusinessManager(bankCommon, home.Common, Global, new Spec.GpbTransferSummSpecDialogOptions(), new GpbReferences());

                using (var workbook = home.Common.OfficeService.CreateWorkbook())
                {
                    var sheet = workbook.ActiveWorksheet;
                    BankHome.Call(businessManager, "ExportToExcelImpl", sheet, tableManager.GetRecords());

                    // Skip(8) compares only columns 9 to 17, the account, the sum and the columns
                    // added for the destination bank.
                    Assert.Equal(new[] { "Номер счета клиента", "Сумма", "БИК Банка получателя", "Назначение платежа", "ИНН Банка получателя",
                                         "Транзитный/сводный счет в Банке получателя", "Наименование транзитного/ сводного счета в Банке получателя",
                                         "Примечание", "Сумма взысканных средств" }, Row(sheet, 1, 17).Skip(8));
                    // Skip(5) starts at column 6, the surname. An empty PenaltySum again shows as
                    // "0.00".
                    Assert.Equal(new[] { "ИВАНОВ", "ИВАН", "ИВАНОВИЧ", "40817810000000000001", "1000.50", "044525225", "Зарплата", "7707083893",
                                         "30101810400000000225", "Сводный счет", "", "0.00" }, Row(sheet, 2, 17).Skip(5));
                    Assert.Equal(new[] { "40817810000000000002", "2000.00", "044525593", "Аванс", "7728168971", "30101810200000000593", "Транзитный", "", "150.25" },
                        Row(sheet, 3, 17).Skip(8));
                    Assert.Equal(new[] { "", "ИТОГО ЗАЧИСЛЕНИЙ:2", "ИТОГО СУММА:3000.50" }, Row(sheet, 4, 3));
                    // Column J is the sum column, since column 9 is the account. The totals row
                    // leaves it empty and puts the total in column C.
                    Assert.Equal("", sheet.Cell(4, "J").StringValue);
                }
            }
        }

        [Fact]
        public void OpenCardSheetHasTheCaptionedColumnsAndTheHoldersTotal()
        {
            using (var home = new BankHome())
            {
                // Rows as the Manager hands them on (its serializer and ProcessAfterReceivedData need WPF); the sheet as
                // GenerateFile lays it out.
                var persons = new List<Oc.PersonData>
                {
                    new Oc.PersonData { OrderNumber = "1", OrganizationNumber = "12", Surname = "ИВАНОВ", Name = "ИВАН", Patronymic = "ИВАНОВИЧ", Sex = "М",
                                        AdresCountryName = "РОССИЯ", AdresIndex = "620014", AdresCity = "ЕКАТЕРИНБУРГ Г", DocType = "ПАСПОРТ", DocSeries = "65 08",
                                        DocNumber = "123456", BirthDay = "05/04/1980", CitizenType = "РФ", MobilePhone = "9123456789" },
                    new Oc.PersonData { OrderNumber = "2", OrganizationNumber = "12", Surname = "ПЕТРОВА", Name = "АННА", Sex = "Ж" }
                };
                // The totals line is just one more PersonData whose OrderNumber carries the text,
                // so it lands in column A on the row after the last holder.
                persons.Add(new Oc.PersonData { OrderNumber = string.Format("ИТОГО ДЕРЖАТЕЛЕЙ:{0}", 2) });
                // With captions at row 1, the two holders take rows 2 and 3 and the totals row is
                // row 4, which is why DataLastRow is 4.
                var export = new ExportToExcelBank<Oc.PersonData>(persons, home.Common.OfficeService) { DataFirstColumn = 1, DataFirstRow = 1, DrawBorders = true };

                using (var workbook = home.Common.OfficeService.CreateWorkbook())
                {
                    var sheet = workbook.ActiveWorksheet;
                    export.WriteData(sheet, false);

                    Assert.Equal(new[] { "Номер п/п", "Код организации", "Фамилия", "Имя", "Отчество", "Пол", "Страна", "Индекс" }, Row(sheet, 1, 8));
                    Assert.Equal(new[] { "1", "12", "ИВАНОВ", "ИВАН", "ИВАНОВИЧ", "М", "РОССИЯ", "620014" }, Row(sheet, 2, 8));
                    // Fields left unset on the second holder come out as empty cells.
                    Assert.Equal(new[] { "2", "12", "ПЕТРОВА", "АННА", "", "Ж" }, Row(sheet, 3, 6));
                    Assert.Equal("ИТОГО ДЕРЖАТЕЛЕЙ:2", sheet.Cell(4, 1).StringValue);
                    Assert.Equal(4, export.DataLastRow);
                }
            }
        }

        [Fact]
        public void FileNamesCarryTheDateTheNumberSymbolAndTheOrganisation()
        {
            using (var home = new BankHome())
            {
                // The month folder "2025_01" matches the CurrentDate 15.01.2025 that BankHome
                // writes into options.ini, not the dialogs' March date.
                var folder = BankHome.Normalize(home.PathOf("ZPL/BankFiles/Gpb/2025_01"));
                var table = home.Table("Account\n1\n2\n");
                var transferDialog = new Ts.DialogOptions { SelectedDate = "07.03.2025" };
                transferDialog.FileNumberVm.Value = 11;
                var specDialog = new Spec.GpbTransferSummSpecDialogOptions { SelectedDate = "07.03.2025" };
                specDialog.FileNumberVm.Value = 9;
                var openCardDialog = new Oc.DialogOptions { SelectedDate = "07.03.2025", ReestrNumber = 35, SelectedPaySystem = "M", SelectedCardType = "Classic" };

                var transfer = new Ts.BusinessManager(new BankCommon(table, 144, "1"), home.Common, Global, transferDialog, new GpbReferences());
                var spec = new Spec.GpbTransferSummSpecBusinessManager(new BankCommon(table, 155, "1"), home.Common, Global, specDialog, new GpbReferences());
                var openCard = new Oc.BusinessManager(new BankCommon(table, 143, "1"), home.Common) { GlobalOptions = Global, DialogOptions = openCardDialog };

                // Read from the expected names: the transfer and special files both start with a
                // letter ("V", "M") followed by yyMMdd of 07.03.2025, then the file number as one
                // symbol (11 shows as "B", 9 as "9"). All three end in ".12.xls" from the
                // organisation number.
                Assert.Equal(folder + "/V250307B.12.xls", BankHome.Normalize(transfer.GenerateFileName()));
                Assert.Equal(folder + "/M2503079.12.xls", BankHome.Normalize(spec.GenerateFileName()));
                Assert.Equal(folder + "/3_O250307MCLZ.12.xls", BankHome.Normalize(openCard.GenerateFileName()));
            }
        }

        [Fact]
        public void ImportedCardsAreWrittenBackToTheTable()
        {
            using (var home = new BankHome())
            {
                // The table starts with only its header line, so every data row in the file comes
                // from SetRecords.
                var bankCommon = new BankCommon(home.Table("C_FIO;BANKCARD;FIO;DATE;NOMPASP\n"), 145, "1");
                Assert.Equal(DialogType.ImportCard, bankCommon.DialogType);
                var tableManager = new Ic.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);

                // Tn goes into C_FIO. The trailing space in "ПЕТРОВА АННА " is kept in the written
                // row.
                tableManager.SetRecords(new List<Ic.PersonData>
                {
                    new Ic.PersonData { Tn = 1001, CardNumber = "40817810000000000001", Fio = "ИВАНОВ ИВАН ИВАНОВИЧ", Date = "01.01.2025", PasportSeriesAndNumber = "6508123456" },
                    new Ic.PersonData { Tn = 1003, CardNumber = "40817810000000000002", Fio = "ПЕТРОВА АННА ", Date = "01.01.2025", PasportSeriesAndNumber = "4509654321" }
                });

                // Lines turns CRLF into LF and drops the final newline, so the comparison does not
                // depend on how the file ends its lines.
                Assert.Equal(new[]
                {
                    "C_FIO;BANKCARD;FIO;DATE;NOMPASP",
                    "1001;40817810000000000001;ИВАНОВ ИВАН ИВАНОВИЧ;01.01.2025;6508123456",
                    "1003;40817810000000000002;ПЕТРОВА АННА ;01.01.2025;4509654321"
                }, BankHome.Lines(home.PathOf("table.txt"), Encoding.UTF8));
            }
        }
    }
}
