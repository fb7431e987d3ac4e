/*
 * Tests for the Valdevik bank jobs, which turn a semicolon-separated table into a register file or
 * a printed statement, and which write imported card data back into that table. Each test builds a
 * temporary BankHome and a BankCommon from a dialog code: 91 is a transfer, 92 is open cards and
 * 93 is card import. The helper jobs save the global options and the dialog options into the
 * table, load them back with BankHome.LoadOptions, and set the loaded values on a BusinessManager
 * before any file is generated. The assertions read the output back in the code page that the
 * options select.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Valdevik;
using Xunit;
using Ts = TelnoVik.KZ.COM.Bank.Valdevik.TransferSumm;
using Oc = TelnoVik.KZ.COM.Bank.Valdevik.OpenCard;
using Ic = TelnoVik.KZ.COM.Bank.Valdevik.ImportCard;

namespace TelnoVik.KZ.COM.Tests.Bank
{
    /// <summary>Valdevik: 91 transfer, 92 open cards, 93 import cards (as BankMainManager.GetManager joins them).</summary>
    public class ValdevikTests
    {
        /// <summary>
        /// Two persons. The first has an empty PenaltySum and the second has 150.25. Their sums,
        /// 1000.5 and 2000, give the total of 3000.50 that the register header must show.
        /// </summary>
        private const string TransferTable =
            "P002;NAM3;NAM1;NAM2;ITRA;NAZN;MONTH;FCstatus;IncomeType;PenaltySum\n" +
            "40817810000000000001;Иванов;Иван;Иванович;1000.5;Заработная плата;январь;1;1;\n" +
            "40817810000000000002;Петрова;Анна;Сергеевна;2000;Заработная плата;январь;1;1;150.25\n";

        /// <summary>
        /// Saves the options and reloads them, so the business manager works with what survives a
        /// round trip through the table, not with the objects passed in. The table manager is
        /// handed back so that the test reads its records from the same table.
        /// </summary>
        private static Ts.BusinessManager TransferJob(BankHome home, string table, GlobalOptions global, Ts.DialogOptions dialog, out Ts.TableManager tableManager)
        {
            // Code 91 must resolve to the Valdevik bank and the transfer dialog, as the next two
            // asserts check.
            var bankCommon = new BankCommon(home.Table(table), 91, "1");
            Assert.Equal(TelnoVik.KZ.COM.Bank.Common.Bank.Valdevik, bankCommon.Bank);
            Assert.Equal(DialogType.TransferSumm, bankCommon.DialogType);
            tableManager = new Ts.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
            // The options as the dialog's OK leaves them in the table.
            tableManager.SaveGlobalOptions(global.AsString);
            // Dialog options are stored under the dialog type, separately from the global options
            // saved just before.
            tableManager.SaveGlobalOptions(dialog.AsString, bankCommon.DialogType);
            var businessManager = new Ts.BusinessManager(bankCommon, home.Common);
            // Replaces the passed-in options with the versions parsed back from the table.
            BankHome.LoadOptions(home.Common, bankCommon, tableManager, out GlobalOptions loadedGlobal, out Ts.DialogOptions loadedDialog);
            businessManager.GlobalOptions = loadedGlobal;
            businessManager.DialogOptions = loadedDialog;
            businessManager.References = new ValdevikReferences();
            return businessManager;
        }

        [Fact]
        public void TransferRegisterIsWrittenFromTheTableRowsAndOptions()
        {
            using (var home = new BankHome())
            {
                // 15 is the register number: it appears as "Номер реестра;15" in the header and as
                // z15 in the file name. false means the register is not in the Windows encoding,
                // so the file is read back as code page 866.
                var businessManager = TransferJob(home, TransferTable,
                    new GlobalOptions(15, false, new DateTime(2025, 3, 7)),
                    new Ts.DialogOptions { PaymentName = "Заработная плата за январь", IncomeType = "1", SelectedFormatType = (int)FormatType.Format201706 },
                    out var tableManager);

                // The path from PathHelper and home.TransferFile must name the same file, because
                // the assert reads home.TransferFile.
                businessManager.GenerateFile(new PathHelper(home.Common.Options).TransferPath(), tableManager.GetRecords());

                // The purpose line gets "/КВД" followed by the income type "1", and the total is
                // written with two decimals. The 47-dash line separates the header from the rows.
                // Each row joins its fields with '^' and ends with '^', so the empty penalty of
                // the first person produces "^^" at the end.
                Assert.Equal(new[]
                {
                    "IRBAL01",
                    "Номер реестра;15",
                    "Название организации;ООО \"Ромашка\"",
                    "Назначение платежа;Заработная плата за январь/КВД1",
                    "Итоговая сумма;3000.50",
                    new string('-', 47),
                    "40817810000000000001^Иванов^Иван^Иванович^1000.50^^",
                    "40817810000000000002^Петрова^Анна^Сергеевна^2000.00^150.25^"
                }, BankHome.Lines(home.TransferFile, Encoding.GetEncoding(866)));
            }
        }

        [Theory]
        // "encoding" of the register: WinEncoding (1251) or DOS (866); howWrite=1 leaves out the empty penalty field.
        [InlineData(true, "0", 1251, "40817810000000000001^Иванов^Иван^Иванович^1000.50^^")]
        [InlineData(false, "1", 866, "40817810000000000001^Иванов^Иван^Иванович^1000.50^")]
        public void TransferRegisterEncodingAndPenaltyField(bool winEncoding, string howWrite, int codePage, string firstRow)
        {
            // BankHome takes settings text here, and the [valdevik_bank] section sets howWrite for
            // each case.
            using (var home = new BankHome("[valdevik_bank]\nhowWrite=" + howWrite + "\n"))
            {
                // NonResidentReestr adds "н" to the register number and "{VO70060}" to the front
                // of the purpose. With no IncomeType set, the purpose gets no "/КВД" suffix.
                var businessManager = TransferJob(home, TransferTable, new GlobalOptions(15, winEncoding, new DateTime(2025, 3, 7)),
                    new Ts.DialogOptions { PaymentName = "Аванс", NonResidentReestr = true }, out var tableManager);

                businessManager.GenerateFile(home.TransferFile, tableManager.GetRecords());

                // The code page follows winEncoding: true reads as 1251 and false reads as 866.
                var lines = BankHome.Lines(home.TransferFile, Encoding.GetEncoding(codePage));
                Assert.Equal("Номер реестра;15н", lines[1]);
                Assert.Equal("Назначение платежа;{VO70060}Аванс", lines[3]);
                // Only the first row differs between the cases. The second row has a penalty, so
                // it keeps the same form whether or not howWrite drops empty penalty fields.
                Assert.Equal(firstRow, lines[6]);
                Assert.Equal("40817810000000000002^Петрова^Анна^Сергеевна^2000.00^150.25^", lines[7]);
            }
        }

        [Fact]
        public void PrintFillsTheStatementTemplate()
        {
            using (var home = new BankHome())
            {
                var businessManager = TransferJob(home, TransferTable, new GlobalOptions(15, true, new DateTime(2025, 3, 7)),
                    new Ts.DialogOptions { SelectedFormatType = (int)FormatType.Format201706 }, out var tableManager);
                // The template path comes from the file name that BankCommon gives for this job.
                var xlt = new PathHelper(home.Common.Options).GetXltPath(businessManager.BankCommon.GetXltFileName());
                var records = tableManager.GetRecords();

                // The report goes into the home's "out" folder, which is opened below.
                businessManager.PrintReport(null, records, records.Count, xlt);

                // Single throws unless the print produced exactly one file in "out".
                using (var workbook = home.Common.OfficeService.OpenWorkbook(Directory.GetFiles(home.PathOf("out")).Single()))
                {
                    var sheet = workbook.ActiveWorksheet;
                    Assert.Equal("ООО \"Ромашка\"", sheet.Cell(1, "AC").StringValue);
                    // The title is built from the register number and the options date, with the
                    // month name written in words.
                    Assert.Equal("Реестр №15 от 07 марта 2025 г.", sheet.Cell(2, "A").StringValue);
                    Assert.Equal("по зачислению денежных средств на банковские счета", sheet.Cell(3, "A").StringValue);
                    Assert.Equal("Номер счета", sheet.Cell(7, "H").StringValue);
                    // Row 8 is the first person. It holds the running number as a double in A, the
                    // account in H, the full name joined by spaces in AI, and the numeric sum in
                    // CP.
                    Assert.Equal(new object[] { 1.0, "40817810000000000001", "Иванов Иван Иванович", 1000.5 },
                        new[] { "A", "H", "AI", "CP" }.Select(c => sheet.Cell(8, c).Value));
                    Assert.Equal(new object[] { 2.0, "40817810000000000002", "Петрова Анна Сергеевна", 2000.0 },
                        new[] { "A", "H", "AI", "CP" }.Select(c => sheet.Cell(9, c).Value));
                    // The total row comes directly after the last person and holds 1000.5 plus
                    // 2000.
                    Assert.Equal(new object[] { "Итого:", 3000.5 }, new[] { "AI", "CP" }.Select(c => sheet.Cell(10, c).Value));
                    // The signer rows have the title in column A and the name in column BA, with
                    // one empty row between them.
                    Assert.Equal(new[] { "Руководитель", "Петров П.П." }, new[] { "A", "BA" }.Select(c => sheet.Cell(12, c).StringValue));
                    Assert.Equal(new[] { "Главный бухгалтер", "Сидорова С.С." }, new[] { "A", "BA" }.Select(c => sheet.Cell(14, c).StringValue));
                }
            }
        }

        [Fact]
        public void FileNamesCarryTheRegisterNumberAndDateInTheBanksFolderOfTheSystemMonth()
        {
            using (var home = new BankHome())
            {
                var global = new GlobalOptions(15, true, new DateTime(2025, 3, 7));
                // The options are set directly, with no round trip through the table, because only
                // GlobalOptions feeds the file names.
                var transfer = new Ts.BusinessManager(new BankCommon(home.Table(TransferTable), 91, "1"), home.Common) { GlobalOptions = global };
                var openCard = new Oc.BusinessManager(new BankCommon(home.Table(TransferTable), 92, "1"), home.Common) { GlobalOptions = global };
                // The year_month folder is the home's system month, which differs from the month
                // of the options date.
                var folder = BankHome.Normalize(home.PathOf("ZPL/BankFiles/Valdevik/2025_01"));

                // The transfer name is "z", the register number, "_", then the day and month of
                // the options date, with ".op". Normalize makes the path separators comparable.
                Assert.Equal(folder + "/z15_0703.op", BankHome.Normalize(transfer.GenerateFileName()));
                // The open-card name keeps the register number but ends with "_001.ncf" and takes
                // nothing from the date.
                Assert.Equal(folder + "/n15_001.ncf", BankHome.Normalize(openCard.GenerateFileName()));
            }
        }

        /// <summary>
        /// The first person is a citizen (Gragd 1) with a full birthplace and contact data. The
        /// second has Gragd 2 with country code 398, no passport series, and empty region, country,
        /// phone and insurance number.
        /// </summary>
        private const string OpenCardTable =
            "NAM3;NAM1;NAM2;Pol;DataR;GR;RR;OR;SR;Gragd;StrGr;KODDOC;PSP1;PSP2;PSP3;PSP4;PSP5;ADRES;PHONE;FCstrah_n;NumKart\n" +
            "Иванов;Иван;Иванович;М;05.04.1980;Екатеринбург;;Свердловская обл;Россия;1;;21;65 08;123456;15.03.2010;ОВД Кировского р-на;660-001;;912 345-67-89;112-233-445 95;1234567\n" +
            "Петрова;Анна;Сергеевна;Ж;01.12.1990;Омск;;;;2;398;10;;N77;01.02.2015;Посольство;;;;;7654321\n";

        /// <summary>
        /// The format type goes both into the saved dialog options and into ValdevikReferences, so
        /// the two agree. The register number is 27, the card type is MIR and the file type is "1".
        /// </summary>
        private static Oc.BusinessManager OpenCardJob(BankHome home, int formatType, out Oc.TableManager tableManager)
        {
            var bankCommon = new BankCommon(home.Table(OpenCardTable), 92, "1");
            Assert.Equal(DialogType.OpenCard, bankCommon.DialogType);
            tableManager = new Oc.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
            tableManager.SaveGlobalOptions(new GlobalOptions(27, true, new DateTime(2025, 3, 7)).AsString);
            tableManager.SaveGlobalOptions(new Oc.DialogOptions { SelectedFormatType = formatType, SelectedCardType = "MIR", SelectedFileType = "1" }.AsString, bankCommon.DialogType);
            var businessManager = new Oc.BusinessManager(bankCommon, home.Common);
            BankHome.LoadOptions(home.Common, bankCommon, tableManager, out GlobalOptions global, out Oc.DialogOptions dialog);
            businessManager.GlobalOptions = global;
            businessManager.DialogOptions = dialog;
            businessManager.References = new ValdevikReferences((FormatType)formatType);
            return businessManager;
        }

        [Fact]
        public void OpenCardRegisterHasTheHeaderAndThirtyFieldsPerPerson()
        {
            using (var home = new BankHome())
            {
                var businessManager = OpenCardJob(home, (int)FormatType.Format201706, out var tableManager);

                businessManager.GenerateFile(home.TransferFile, tableManager.GetRecords());

                // The options set the Windows encoding, so the file is read as 1251.
                var lines = BankHome.Lines(home.TransferFile, Encoding.GetEncoding(1251));
                // This header differs from the transfer header: it has no purpose line and no
                // total line.
                Assert.Equal(new[] { "CUS0001EK", "Номер реестра;27", "Название организации;ООО \"Ромашка\"", new string('-', 47) }, lines.Take(4));
                // Four header lines plus one line per person, 4 + 2 = 6.
                Assert.Equal(6, lines.Length);
                var first = lines[4].Split('^');
                // 30 fields each closed by '^': the layout the card import counts (30 separators).
                Assert.Equal(31, first.Length);
                // Each line starts with an empty field. Sex М becomes Latin M, and dates become
                // dd/MM/yyyy. The birthplace is country, region and city in upper case. The
                // citizen gets "Р" and country code 643.
                Assert.Equal(new[] { "", "Иванов", "Иван", "Иванович", "M", "05/04/1980", "РОССИЯ,СВЕРДЛОВСКАЯ ОБЛ,ЕКАТЕРИНБУРГ", "Р", "643" }, first.Take(9));
                // After another empty field come the passport series and number, the issue date
                // with slashes, and the issuer in upper case.
                Assert.Equal(new[] { "", "65 08", "123456", "15/03/2010", "ОВД КИРОВСКОГО Р-НА" }, first.Skip(9).Take(5));
                // The first name and the surname are transliterated to upper-case Latin, first
                // name first.
                Assert.Equal(new[] { "IVAN", "IVANOV" }, first.Skip(14).Take(2));
                // The phone keeps its digits only.
                Assert.Equal("9123456789", first[26]);
                // The insurance number keeps its digits only. It is followed by the PSP5 value as
                // written, an empty field, and the empty piece after the closing '^'.
                Assert.Equal(new[] { "11223344595", "660-001", "", "" }, first.Skip(27));
                var second = lines[5].Split('^');
                // With an empty region and country, the birthplace is the city alone. Gragd 2
                // gives "Н", and StrGr 398 is used as the country code.
                Assert.Equal(new[] { "", "Петрова", "Анна", "Сергеевна", "W", "01/12/1990", "ОМСК", "Н", "398" }, second.Take(9));
            }
        }

        [Fact]
        public void OldFormatEndsEachPersonWithTheCardBlock()
        {
            using (var home = new BankHome())
            {
                var businessManager = OpenCardJob(home, (int)FormatType.Old, out var tableManager);

                businessManager.GenerateFile(home.TransferFile, tableManager.GetRecords());

                var lines = BankHome.Lines(home.TransferFile, Encoding.GetEncoding(1251));
                // The old format ends each person with "Y", the NumKart value and four empty
                // fields. The newer format carries no card number.
                Assert.EndsWith("^^Y^1234567^^^^", lines[4]);
                Assert.EndsWith("^^Y^7654321^^^^", lines[5]);
                // The person fields at the start are the same as in the newer format.
                Assert.StartsWith("^Иванов^Иван^Иванович^M^05/04/1980^", lines[4]);
            }
        }

        [Fact]
        public void ImportedCardsAreWrittenBackToTheTable()
        {
            using (var home = new BankHome())
            {
                // The table starts with one row, so the test can check that SetRecords replaces it
                // rather than appending to it.
                var table = home.Table("C_FIO;STR2;FIO;DATE;NOMPASP\n0;старый;;;\n");
                var bankCommon = new BankCommon(table, 93, "1");
                Assert.Equal(DialogType.ImportCard, bankCommon.DialogType);
                var tableManager = new Ic.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);

                // A Tn of 0 is written as "0", and an empty passport leaves an empty last field.
                tableManager.SetRecords(new[]
                {
                    new Ic.PersonData { Tn = 1001, CardNumber = "4276000011112222", Fio = "ИВАНОВ ИВАН ИВАНОВИЧ", Date = "01.01.2025", PasportSeriesAndNumber = "6508123456" },
                    new Ic.PersonData { Tn = 0, CardNumber = "4276000033334444", Fio = "ПЕТРОВА АННА СЕРГЕЕВНА", Date = "01.01.2025", PasportSeriesAndNumber = "" }
                }.ToList());

                // The table is written back to table.txt as UTF-8, with the header kept and the
                // old row gone.
                Assert.Equal(new[]
                {
                    "C_FIO;STR2;FIO;DATE;NOMPASP",
                    "1001;4276000011112222;ИВАНОВ ИВАН ИВАНОВИЧ;01.01.2025;6508123456",
                    "0;4276000033334444;ПЕТРОВА АННА СЕРГЕЕВНА;01.01.2025;"
                }, BankHome.Lines(home.PathOf("table.txt"), Encoding.UTF8));
            }
        }
    }
}
