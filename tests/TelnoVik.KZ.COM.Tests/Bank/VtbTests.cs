/*
 * Tests for the Vtb bank jobs: a transfer (code 133) written as a text or XML register, and an
 * import (code 135) of the bank's card reply file back into the table. The transfer job saves
 * fixed global options and dialog options into the table, reloads them and sets them on a
 * BusinessManager. The tests then generate a file and check its lines, its XML nodes or the file
 * name that the options produce.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Vtb;
using Xunit;
using Ts = TelnoVik.KZ.COM.Bank.Vtb.TransferSumm;
using Ic = TelnoVik.KZ.COM.Bank.Vtb.ImportCard;

namespace TelnoVik.KZ.COM.Tests.Bank
{
    /// <summary>Vtb: 133 transfer (text or 1C XML register), 135 import of the bank's card file.</summary>
    public class VtbTests
    {
        /// <summary>
        /// The second person has no patronymic. The first has an empty PenaltySum, which tests how
        /// a missing penalty is written.
        /// </summary>
        private const string PenaltyTable =
            "Account;FCf;FCi;FCo;Summa;FCstrah_n;IncomeType;PenaltySum\n" +
            "40817810000000000001;Иванов;Иван;Иванович;1000.5;112-233-445 95;1;\n" +
            "40817810000000000002;Петрова;Анна;;2000;987-654-321 00;1;150.25\n";

        /// <summary>
        /// These fields feed the XML attributes and the file names. For example, FinInsNumber 42 is
        /// written as 00042 and Uip 123 as 0000000123.
        /// </summary>
        private static GlobalOptions Global() => new GlobalOptions
        {
            OrganizationName = "ООО Ромашка", OrganizationInn = "6658000001", OrganizationAccount = "40702810900000000001",
            OrganizationBik = "046577001", ContractNumber = "17", ContractDate = "01.02.2020", BankDepartmentNumber = "12",
            Uip = 123, Unk = "U77", FinInsNumber = 42
        };

        private static Ts.DialogOptions Dialog(FileType fileType)
        {
            // ReestrNumber and GuideAsString reach the XML attributes, and SelectedDate gives the
            // date in the START line and in the file names.
            var dialog = new Ts.DialogOptions { FileType = fileType, SelectedDate = "07.03.2025", ReestrNumber = "7", SmsCode = "1", GuideAsString = "guid-1" };
            // File number 5 is padded to "005" in the START line and in the file names.
            dialog.FileNumberVm.Value = 5;
            return dialog;
        }

        /// <summary>
        /// Same round trip as the Valdevik helper, with code 133 resolving to Vtb.
        /// </summary>
        private static Ts.BusinessManager TransferJob(BankHome home, string table, Ts.DialogOptions dialog, out Ts.TableManager tableManager)
        {
            var bankCommon = new BankCommon(home.Table(table), 133, "1");
            Assert.Equal(TelnoVik.KZ.COM.Bank.Common.Bank.Vtb, bankCommon.Bank);
            Assert.Equal(DialogType.TransferSumm, bankCommon.DialogType);
            tableManager = new Ts.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
            tableManager.SaveGlobalOptions(Global().AsString);
            tableManager.SaveGlobalOptions(dialog.AsString, bankCommon.DialogType);
            var businessManager = new Ts.BusinessManager(bankCommon, home.Common);
            BankHome.LoadOptions(home.Common, bankCommon, tableManager, out GlobalOptions global, out Ts.DialogOptions loaded);
            businessManager.GlobalOptions = global;
            businessManager.DialogOptions = loaded;
            businessManager.References = new VtbReferences();
            return businessManager;
        }

        [Fact]
        public void TextRegisterHasStartLineARowPerPersonAndEndLineWithTotals()
        {
            using (var home = new BankHome())
            {
                var businessManager = TransferJob(home, PenaltyTable, Dialog(FileType.Txt), out var tableManager);

                businessManager.GenerateFile(home.TransferFile, tableManager.GetRecords());

                // Sums use a comma decimal separator. The name parts are joined by spaces, so the
                // empty patronymic leaves a trailing space, and a missing penalty becomes 0,00.
                // The END line carries the row count, the total and the currency.
                Assert.Equal(new[]
                {
                    "START;07032025;005;CREDIT;ООО Ромашка",
                    "40817810000000000001;1000,50;Иванов Иван Иванович;112-233-445 95;1;0,00",
                    "40817810000000000002;2000,00;Петрова Анна ;987-654-321 00;1;150,25",
                    "END;2;3000,50;RUR"
                }, BankHome.Lines(home.TransferFile, Encoding.GetEncoding(1251)));
            }
        }

        /// <summary>Rows of a table with the penalty columns, and plain rows of a table without them.</summary>
        [Theory]
        [InlineData(PenaltyTable, "40817810000000000001;1000,50;Иванов Иван Иванович;112-233-445 95;1;0,00;16",
                    "40817810000000000002;2000,00;Петрова Анна ;987-654-321 00;1;150,25;16")]
        [InlineData("Account;FCf;FCi;FCo;Summa\n40817810000000000001;Иванов;Иван;Иванович;1000.5\n",
                    "40817810000000000001;1000,50;Иванов Иван Иванович;;;0,00;16")]
        public void TextRegisterWithSmsCodeGivesEachRowThePaymentType(string table, params string[] rows)
        {
            // With the SMS code checked, the code 16 becomes the last field of every row.
            using (var home = new BankHome())
            {
                var dialog = Dialog(FileType.Txt);
                dialog.IsCheckedSendSmsCode = true;
                dialog.SmsCode = "16";
                var businessManager = TransferJob(home, table, dialog, out var tableManager);

                businessManager.GenerateFile(home.TransferFile, tableManager.GetRecords());

                // Skip(1) drops the START line. For the table without penalty columns, the
                // insurance and income type fields come out empty and the penalty comes out as
                // 0,00.
                Assert.Equal(rows, BankHome.Lines(home.TransferFile, Encoding.GetEncoding(1251)).Skip(1).Take(rows.Length).ToArray());
            }
        }

        [Fact]
        public void XmlRegisterListsThePaidPersonsWithControlSums()
        {
            using (var home = new BankHome())
            {
                // A third person with a zero sum, which must not appear in the XML.
                var table = PenaltyTable + "40817810000000000003;Сидоров;Пётр;Ильич;0;;1;\n";
                var businessManager = TransferJob(home, table, Dialog(FileType.Xml), out var tableManager);

                businessManager.GenerateFile(home.TransferFile, tableManager.GetRecords());

                // The XML declaration names windows-1251, which XDocument.Load uses to decode the
                // file.
                Assert.Contains("encoding=\"windows-1251\"", File.ReadAllText(home.TransferFile, Encoding.GetEncoding(1251)));
                var root = XDocument.Load(home.TransferFile).Root;
                Assert.Equal("СчетаПК", root.Name.LocalName);
                // The contract and register dates are converted from dd.MM.yyyy to the ISO form
                // yyyy-MM-dd.
                Assert.Equal(new[] { "17", "2020-02-01", "ООО Ромашка", "6658000001", "40702810900000000001", "046577001", "guid-1", "7", "2025-03-07" },
                    new[] { "НомерДоговора", "ДатаДоговора", "НаименованиеОрганизации", "ИНН", "РасчетныйСчетОрганизации", "БИК", "ИдПервичногоДокумента", "НомерРеестра", "ДатаРеестра" }
                        .Select(a => (string)root.Attribute(a)));
                // The zero sum of the third person is left out of the register.
                var persons = root.Element("ЗачислениеЗарплаты").Elements("Сотрудник").ToList();
                // Only two persons, because the zero-sum row is dropped.
                Assert.Equal(2, persons.Count);
                // Нпп counts from 1, and the sum uses a dot with two decimals. The deductions
                // element is absent when the penalty is empty.
                Assert.Equal(new[] { "1", "Иванов", "Иван", "Иванович", "40817810000000000001", "1000.50", null },
                    new[] { (string)persons[0].Attribute("Нпп"), (string)persons[0].Element("Фамилия"), (string)persons[0].Element("Имя"), (string)persons[0].Element("Отчество"),
                            (string)persons[0].Element("ЛицевойСчет"), (string)persons[0].Element("Сумма"), (string)persons[0].Element("ОбщаяСуммаУдержаний") });
                // The Отчество element is left out when the patronymic is empty.
                Assert.Equal(new[] { "2", "Петрова", null, "2000.00", "150.25" },
                    new[] { (string)persons[1].Attribute("Нпп"), (string)persons[1].Element("Фамилия"), (string)persons[1].Element("Отчество"),
                            (string)persons[1].Element("Сумма"), (string)persons[1].Element("ОбщаяСуммаУдержаний") });
                Assert.Equal("01", (string)root.Element("ВидЗачисления"));
                Assert.Equal("1", (string)root.Element("КодВидаДохода"));
                // The control count and total cover only the listed persons: 2 rows and 1000.50 +
                // 2000.00.
                Assert.Equal("2", (string)root.Element("КонтрольныеСуммы").Element("КоличествоЗаписей"));
                Assert.Equal("3000.50", (string)root.Element("КонтрольныеСуммы").Element("СуммаИтого"));
            }
        }

        [Fact]
        public void FileNamesFollowTheFileTypeAndNumbering()
        {
            using (var home = new BankHome())
            {
                var folder = BankHome.Normalize(home.PathOf("ZPL/BankFiles/Vtb/2025_01"));
                var dialog = Dialog(FileType.Txt);
                // This constructor takes the options directly. The same dialog object is kept, so
                // the changes below show up in later names.
                var businessManager = new Ts.BusinessManager(new BankCommon(home.Table(PenaltyTable), 133, "1"), home.Common, Global(), dialog, new VtbReferences());

                // With the bank-client option left on, the name is the INN, the five-digit
                // FinInsNumber, Unk, the date as ddMMyyyy and the file number.
                Assert.Equal(folder + "/6658000001_00042_U77_07032025_005.txt", BankHome.Normalize(businessManager.GenerateFileName()));
                dialog.IsCheckedEdoBankClient = false;
                // Turning that option off gives "Z_", Uip padded to ten digits, the date as
                // yyyyMMdd and the file number.
                Assert.Equal(folder + "/Z_0000000123_20250307_005.txt", BankHome.Normalize(businessManager.GenerateFileName()));
                dialog.UseDoubleNumeration = true;
                dialog.FileNumberSecondVm.Value = 3;
                // Double numbering appends the second number padded to two digits.
                Assert.Equal(folder + "/Z_0000000123_20250307_005_03.txt", BankHome.Normalize(businessManager.GenerateFileName()));
                dialog.FileType = FileType.Xml;
                // The XML name takes another form: it starts with the department number padded to
                // four digits and ends in "z.xml".
                Assert.Equal(folder + "/0012007z.xml", BankHome.Normalize(businessManager.GenerateFileName()));
            }
        }

        [Fact]
        public void ImportReadsTheBanksCardFileAndWritesTheRowsBack()
        {
            using (var home = new BankHome())
            {
                var table = home.Table("C_FIO;BANKCARD;FIO;DATE;NOMPASP\n");
                var bankCommon = new BankCommon(table, 135, "1");
                Assert.Equal(DialogType.ImportCard, bankCommon.DialogType);
                var tableManager = new Ic.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                // The middle row has too few fields and yields no person, so only two persons come
                // back.
                var reply = home.Write("reply.txt",
                    "1001;1;65 08 123456;4272000011112222;x;Иванов;Иван;Иванович;;;;;;\n" +
                    "краткая строка;без;полей\n" +
                    "0;1;45 09 654321;4272000033334444;x;Петрова;Анна;Сергеевна;;;;;;\n", Encoding.GetEncoding(1251));
                var businessManager = new Ic.BusinessManager(bankCommon, home.Common, new GlobalOptions(),
                    new Ic.DialogOptions { FilePath = reply, AbsMonth = 421 }, new VtbReferences());

                // BankHome.Call invokes LoadData by name on the business manager.
                var persons = (System.Collections.Generic.List<Ic.PersonData>)BankHome.Call(businessManager, "LoadData", reply);
                // The import helper (behind WPF message boxes) gives each row the delivery date of the chosen month.
                persons.ForEach(p => p.Date = "01.01.2025");
                tableManager.SetRecords(persons);

                // Column 0 gives the tab number and column 3 the card. Name columns 5 to 7 are
                // joined and put in upper case, and the passport in column 2 loses its space.
                Assert.Equal(new[]
                {
                    "C_FIO;BANKCARD;FIO;DATE;NOMPASP",
                    "1001;4272000011112222;ИВАНОВ ИВАН ИВАНОВИЧ;01.01.2025;6508123456",
                    "0;4272000033334444;ПЕТРОВА АННА СЕРГЕЕВНА;01.01.2025;4509654321"
                }, BankHome.Lines(home.PathOf("table.txt"), Encoding.UTF8));
            }
        }
    }
}
