/*
 * Tests that the Ubrir business managers write the transfer register (kind 97) and the open-card
 * register (kind 98) as DBF, 1C XML or CSV, and import a bank reply (kind 99). The jobs save and
 * reload the options through the table manager and copy the dialog's FileType into the common
 * options before GenerateFile. The output is then read as XML, as text lines in code page 1251, or
 * through a small dBASE reader. The file-name and validation tests build the options directly. The
 * import tests read a DBF made from a table, or the 1C reply that TinkoffTests.OpenAccountsReply
 * writes in this namespace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Ubrir;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using Xunit;
using Ts = TelnoVik.KZ.COM.Bank.Ubrir.TransferSumm;
using Oc = TelnoVik.KZ.COM.Bank.Ubrir.OpenCard;
using Ic = TelnoVik.KZ.COM.Bank.Ubrir.ImportCard;

namespace TelnoVik.KZ.COM.Tests.Bank
{
    /// <summary>
    /// Ubrir: 97 transfer, 98 open cards (each as DBF, 1C XML or CSV), 99 import (DBF or 1C XML). The Manager copies the
    /// dialog's file type into the common options when they are loaded (its OptionsLoaded); the jobs here do the same.
    /// </summary>
    public class UbrirTests
    {
        /// <summary>
        /// Unlike the Tinkoff transfer register, the Ubrir XML register's root and elements are
        /// checked in this namespace.
        /// </summary>
        private static readonly XNamespace Ns = "http://v8.1c.ru/edi/edi_stnd/109";

        /// <summary>
        /// The ":N:12.2" suffix gives SBK_SUM a type; the DBF output writes it with two decimals
        /// (1000.50), while the CSV keeps "1000.5".
        /// </summary>
        private const string TransferTable =
            "Order;SBK_NUM;SBK_FIO;SBK_SUM:N:12.2;IncomeType;PenaltySum\n" +
            "1;40817810000000000001;Иванов Иван Иванович;1000.5;1;\n" +
            "2;40817810000000000002;Петрова Анна;2000;1;150.25\n";

        /// <summary>
        /// EnterpriseCode 123 starts every file name and the second CSV header line. The string
        /// ContractDate "01.02.2020" comes out as "2020-02-01" in XML.
        /// </summary>
        private static UbrirCommonDialogOptions Global() => new UbrirCommonDialogOptions
        {
            EnterpriseCode = "123", OrganizationName = "ООО Ромашка", OrganizationInn = "6658000001", OrganizationAccount = "40702810900000000001",
            OrganizationBik = "046577001", СontractNumber = "Д-5", ContractDate = "01.02.2020",
            ExecutorFio = "Сидорова С.С.", ExecutorPhoneNumber = "+7 343 000-00-00", ExecutorEmail = "buh@example.ru"
        };

        /// <summary>
        /// Runs the save and reload round trip for kind 97 and returns a manager whose options are
        /// set.
        /// </summary>
        private static Ts.UbrirTransferSummBusinessManager TransferJob(BankHome home, string table, FileType fileType, out Ts.UbrirTransferSummTableManager tableManager)
        {
            var bankCommon = new BankCommon(home.Table(table), 97, "1");
            Assert.Equal(TelnoVik.KZ.COM.Bank.Common.Bank.Ubrir, bankCommon.Bank);
            Assert.Equal(DialogType.TransferSumm, bankCommon.DialogType);
            tableManager = new Ts.UbrirTransferSummTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
            // The register date is a string here; the XML writes it as "2025-03-07" and the CSV
            // header keeps "07.03.2025".
            var dialog = new Ts.UbrirTransferSummDialogOptions { ReestrDate = "07.03.2025", FileType = fileType, GuideAsString = "guid-1" };
            dialog.FileNumberVm.Value = 7;
            tableManager.SaveGlobalOptions(Global().AsString);
            tableManager.SaveGlobalOptions(dialog.AsString, bankCommon.DialogType);
            var businessManager = new Ts.UbrirTransferSummBusinessManager(bankCommon, home.Common);
            BankHome.LoadOptions(home.Common, bankCommon, tableManager, out UbrirCommonDialogOptions global, out Ts.UbrirTransferSummDialogOptions loaded);
            // GenerateFile and GenerateFileName take the format from the common options;
            // FileNamesFollowTheFileType changes only global.FileType and gets different names.
            // Without this copy the dialog's choice would not reach the writer.
            global.FileType = loaded.FileType;
            businessManager.GlobalOptions = global;
            businessManager.DialogOptions = loaded;
            return businessManager;
        }

        [Fact]
        public void TransferXmlListsThePersonsWithTheRegisterAndControlSums()
        {
            using (var home = new BankHome())
            {
                var businessManager = TransferJob(home, TransferTable, FileType.Xml, out var tableManager);

                businessManager.GenerateFile(home.TransferFile, tableManager.GetRecords());

                // The raw text must begin with the declaration naming windows-1251.
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"windows-1251\"", File.ReadAllText(home.TransferFile, Encoding.GetEncoding(1251)));
                var root = XDocument.Load(home.TransferFile).Root;
                Assert.Equal(Ns + "СчетаПК", root.Name);
                Assert.Equal(new[] { "Д-5", "2020-02-01", "ООО Ромашка", "6658000001", "40702810900000000001", "046577001", "guid-1", "7", "2025-03-07" },
                    new[] { "НомерДоговора", "ДатаДоговора", "НаименованиеОрганизации", "ИНН", "РасчетныйСчетОрганизации", "БИК", "ИдПервичногоДокумента", "НомерРеестра", "ДатаРеестра" }
                        .Select(a => (string)root.Attribute(a)));
                var persons = root.Element(Ns + "ЗачислениеЗарплаты").Elements(Ns + "Сотрудник").ToList();
                // The first person has no penalty element and ends with currency code "643". The
                // second has an empty Отчество element (""), then the penalty 150.25.
                Assert.Equal(new[] { "1", "Иванов", "Иван", "Иванович", "40817810000000000001", "1000.50", "643" }, Children(persons[0]));
                Assert.Equal(new[] { "2", "Петрова", "Анна", "", "40817810000000000002", "2000.00", "150.25", "643" }, Children(persons[1]));
                // ВидЗачисления is written as "01".
                Assert.Equal(new[] { "1", "01" }, new[] { "КодВидаДохода", "ВидЗачисления" }.Select(n => (string)root.Element(Ns + n)));
                // Two persons, 1000.50 + 2000.00 = 3000.50; the penalty is not added.
                Assert.Equal(new[] { "2", "3000.50" }, root.Element(Ns + "КонтрольныеСуммы").Elements().Select(e => e.Value));
            }
        }

        /// <summary>
        /// The Нпп attribute followed by the text of every child element in document order.
        /// </summary>
        private static string[] Children(XElement person) => new[] { (string)person.Attribute("Нпп") }.Concat(person.Elements().Select(e => e.Value)).ToArray();

        [Theory]
        // A table without the penalty columns gives rows of the plain type; its penalty field is written as 0.
        [InlineData(TransferTable, "150.25")]
        [InlineData("Order;SBK_NUM;SBK_FIO;SBK_SUM\n1;40817810000000000001;Иванов Иван Иванович;1000.5\n2;40817810000000000002;Петрова Анна;2000\n", "0")]
        public void TransferCsvHasTheHeaderLinesAndARowPerPerson(string table, string secondPenalty)
        {
            using (var home = new BankHome())
            {
                var businessManager = TransferJob(home, table, FileType.Csv, out var tableManager);

                businessManager.GenerateFile(home.TransferFile, tableManager.GetRecords());

                // Seven header lines, each ending in ";": "M", the enterprise code, the register
                // date, the unpadded counter and the executor's name, phone and e-mail. A column
                // line follows, then one row per person. The first row writes penalty 0 in both
                // cases, since its penalty cell is empty.
                Assert.Equal(new[]
                {
                    "M;", "123;", "07.03.2025;", "7;", "Сидорова С.С.;", "+7 343 000-00-00;", "buh@example.ru;",
                    "Account;Sum;Surname;Name;Patronymic;VZS;",
                    "40817810000000000001;1000.5;Иванов;Иван;Иванович;0;",
                    "40817810000000000002;2000;Петрова;Анна;;" + secondPenalty + ";"
                }, BankHome.Lines(home.TransferFile, Encoding.GetEncoding(1251)));
            }
        }

        [Fact]
        public void TransferDbfIsTheTableInTheDosCodePage()
        {
            using (var home = new BankHome())
            {
                var businessManager = TransferJob(home, TransferTable, FileType.Dbf, out var tableManager);

                businessManager.GenerateFile(home.TransferFile, tableManager.GetRecords());

                // Field names come out in upper case (Order → ORDER, IncomeType → INCOMETYPE), and
                // code page 866 is asked for by the driver byte 0x65.
                Assert.Equal(new[]
                {
                    "ORDER|SBK_NUM|SBK_FIO|SBK_SUM|INCOMETYPE|PENALTYSUM",
                    "1|40817810000000000001|Иванов Иван Иванович|1000.50|1|",
                    "2|40817810000000000002|Петрова Анна|2000.00|1|150.25"
                }, Dbf(home.TransferFile, 0x65));
            }
        }

        /// <summary>The field names and records of a dBASE III file whose header names the language driver (0x65: 866, 0xC9: 1251).</summary>
        private static IEnumerable<string> Dbf(string path, byte languageDriver)
        {
            // Byte 29 of a dBASE header is the language driver; 0x65 selects code page 866 and
            // anything else 1251.
            var data = File.ReadAllBytes(path);
            Assert.Equal(languageDriver, data[29]);
            var encoding = Encoding.GetEncoding(languageDriver == 0x65 ? 866 : 1251);
            // The header keeps the record count as a 32-bit integer at offset 4, the header length
            // at 8 and the record length at 10, all little-endian.
            int count = BitConverter.ToInt32(data, 4), headerLength = BitConverter.ToUInt16(data, 8), recordLength = BitConverter.ToUInt16(data, 10);
            var fields = new List<Tuple<string, int>>();
            // Field descriptors are 32 bytes each from offset 32 until the 0x0D terminator; each
            // holds an 11-byte zero-padded name and, at byte 16, the field length.
            for (var pos = 32; data[pos] != 0x0D; pos += 32)
                fields.Add(Tuple.Create(Encoding.ASCII.GetString(data, pos, 11).TrimEnd('\0'), (int)data[pos + 16]));
            yield return string.Join("|", fields.Select(f => f.Item1));
            for (var r = 0; r < count; r++)
            {
                // Each record starts with a one-byte deletion flag, hence the +1.
                var offset = headerLength + r * recordLength + 1;
                // offset is moved past each field and the field is read from where it stood
                // before, so fields are cut off in descriptor order. For example, with lengths 10
                // then 20, the fields are read at offset and offset+10. Trim drops the padding.
                yield return string.Join("|", fields.Select(f => encoding.GetString(data, (offset += f.Item2) - f.Item2, f.Item2).Trim()));
            }
        }

        [Fact]
        public void FileNamesFollowTheFileType()
        {
            using (var home = new BankHome())
            {
                // Every generated name has this prefix cut off, so only the bare file names are
                // compared.
                var folder = BankHome.Normalize(home.PathOf("ZPL/BankFiles/Ubrir/2025_01")) + "/";
                var table = home.Table(TransferTable);
                var global = Global();
                var transferDialog = new Ts.UbrirTransferSummDialogOptions { ReestrDate = "07.03.2025" };
                var openCardDialog = new Oc.UbrirOpenCardDialogOptions { ReestrDate = "07.03.2025" };
                transferDialog.FileNumberVm.Value = openCardDialog.FileNumberVm.Value = 7;
                // Both managers get their options through the constructor; no table round trip is
                // needed for names.
                var transfer = new Ts.UbrirTransferSummBusinessManager(new BankCommon(table, 97, "1"), home.Common, global, transferDialog, null);
                var openCard = new Oc.UbrirOpenCardBusinessManager(new BankCommon(table, 98, "1"), home.Common, global, openCardDialog, null);
                string Names()
                {
                    // The open-card dialog's type is kept in step with the common options before
                    // each pair of names is built.
                    openCardDialog.FileType = global.FileType;
                    return BankHome.Normalize(transfer.GenerateFileName()).Replace(folder, "") + " " + BankHome.Normalize(openCard.GenerateFileName()).Replace(folder, "");
                }

                global.FileType = FileType.Dbf;
                // DBF: the enterprise code 123, M for transfer or C for open card, 07 and 03 from
                // the date 07.03.2025, then the counter 7.
                Assert.Equal("123M07037.dbf 123C07037.dbf", Names());
                global.FileType = FileType.Xml;
                // XML: the code 123, the counter padded to "007", then Z for transfer or O for
                // open card.
                Assert.Equal("123007Z.xml 123007O.xml", Names());
                global.FileType = FileType.Csv;
                // CSV: the code, the full register date and a word for the kind.
                Assert.Equal("123-07.03.2025-зачисление.csv 123-07.03.2025-выпуск.csv", Names());
            }
        }

        [Theory]
        // The enterprise code always; contract for XML and CSV; the executor for CSV only.
        [InlineData(FileType.Dbf, "", "", null)]
        [InlineData(FileType.Xml, "", "", "Не указан номер договора")]
        [InlineData(FileType.Xml, "Д-5", "", null)]
        [InlineData(FileType.Csv, "Д-5", "", "Не указан исполнитель")]
        [InlineData(FileType.Csv, "Д-5", "Сидорова С.С.", null)]
        public void CommonOptionsAskWhatTheFileTypeNeeds(FileType fileType, string contract, string executor, string error)
        {
            var options = new UbrirCommonDialogOptions
            {
                FileType = fileType, EnterpriseCode = "123", OrganizationName = "ООО Ромашка", ContractDate = "01.02.2020", СontractNumber = contract,
                ExecutorFio = executor, ExecutorPhoneNumber = "1", ExecutorEmail = "a@b"
            };
            // Error is null when nothing the type needs is missing.
            Assert.Equal(error, options.Error);
            // A blank code is reported even where the contract or executor is also missing, as in
            // the XML row without a contract, so this check's message wins.
            options.EnterpriseCode = " ";
            Assert.Equal("Не указан код организации", options.Error);
        }

        /// <summary>
        /// The first row's RESIDENT is "*", which comes out as Resident=1; the second's is empty
        /// and gives 0. FCcitizen holds the numeric country code, FCdata_rb the start of work and
        /// FCstrah_n the SNILS.
        /// </summary>
        private const string OpenCardTable =
            "Order;TABNOM;FIO;PASP;BIRTHDAY;SEX;JOB;RESADDRESS;adr_f;LATFIO;RESIDENT;FCphone;Phone2;FCe_mail;FCcitizen;FCstrana_r;BirthPlace;FCdata_rb;FCstrah_n\n" +
            "1;1001;Иванов Иван Иванович;21|65 08|123456|15.03.2010|ОВД Кировского р-на|660-001|;05.04.1980;М;Бухгалтер;" +
            "643 Россия,620014,66 Свердловская обл,,Екатеринбург г,,Ленина ул,5,2,10;;IVAN IVANOV;*;9123456789;;ivanov@example.ru;643;Россия;" +
            "Екатеринбург,,Свердловская обл,Россия;01.02.2015;112-233-445 95\n" +
            "2;1002;Петрова Анна;;01.12.1990;Ж;Кассир;643 Россия,620000,66 Свердловская обл,,Екатеринбург г,,Мира ул,1,,;" +
            "643 Россия,620100,66 Свердловская обл,,Екатеринбург г,,Луначарского ул,7,,3;ANNA;;9120000000;;;398;Казахстан;Алматы;;\n";

        private static Oc.UbrirOpenCardBusinessManager OpenCardJob(BankHome home, FileType fileType, out List<Oc.UbrirOpenCardPersonData> persons)
        {
            // The country table maps codes and names to the two-letter codes in the CSV: 643 and
            // Россия to RU, 398 and Казахстан to KZ.
            home.Write("ZPL/T_GUIDE/COUNTRY.TAB", "KOD;ALFA2;NAME\n643;RU;Россия\n398;KZ;Казахстан\n");
            var bankCommon = new BankCommon(home.Table(OpenCardTable), 98, "1");
            Assert.Equal(DialogType.OpenCard, bankCommon.DialogType);
            var tableManager = new Oc.UbrirOpenCardTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
            // Counter 4 and office "15", which comes out as GetCard.
            var dialog = new Oc.UbrirOpenCardDialogOptions { ReestrDate = "07.03.2025", FileType = fileType, GuideAsString = "guid-2", OfficeCode = "15" };
            dialog.FileNumberVm.Value = 4;
            tableManager.SaveGlobalOptions(Global().AsString);
            tableManager.SaveGlobalOptions(dialog.AsString, bankCommon.DialogType);
            var businessManager = new Oc.UbrirOpenCardBusinessManager(bankCommon, home.Common);
            BankHome.LoadOptions(home.Common, bankCommon, tableManager, out UbrirCommonDialogOptions global, out Oc.UbrirOpenCardDialogOptions loaded);
            global.FileType = loaded.FileType;
            businessManager.GlobalOptions = global;
            businessManager.DialogOptions = loaded;
            persons = tableManager.GetRecords();
            // Part of what the Manager's ProcessAfterReceivedData (WPF class) adds to each row: passport, dates, office.
            foreach (var person in persons)
            {
                // The pipe-separated PASP gives type 21, series "65 08" and number "123456"; an
                // empty PASP gives type 0, which the CSV shows as FaceIDType=0.
                var passport = new Passport(home.Common.References) { StringValue = person.Pasport };
                person.PassportDocCode = passport.TypeDoc.ToString();
                person.PassportSeries = passport.Ser;
                person.PassportNumber = passport.Num;
                // XML wants yyyy-MM-dd birth dates; DBF and CSV keep dd.MM.yyyy.
                person.BirthDayAsString = fileType == FileType.Xml ? person.BirthDay.ToString("yyyy-MM-dd") : person.BirthDay.ToString("dd.MM.yyyy");
                // The first person's 01.02.2015 becomes JobExp; the second has none, so that CSV
                // column stays empty.
                person.WorkBeginDate = person.JobExp.ToKDate();
                person.GetCard = loaded.OfficeCode;
            }
            return businessManager;
        }

        [Fact]
        public void OpenCardCsvHasTheHeaderAndTheColumnsOfEachPerson()
        {
            using (var home = new BankHome())
            {
                var businessManager = OpenCardJob(home, FileType.Csv, out var persons);

                businessManager.GenerateFile(home.TransferFile, persons);

                var lines = BankHome.Lines(home.TransferFile, Encoding.GetEncoding(1251));
                Assert.Equal(new[] { "C;", "123;", "07.03.2025;", "4;", "Сидорова С.С.;", "+7 343 000-00-00;", "buh@example.ru;" }, lines.Take(7));
                var columns = lines[7].Split(';');
                // The column line has 44 names.
                Assert.Equal(44, columns.Length);
                // Pairs each column name with the row's value and drops empty pairs, so only the
                // filled columns are compared.
                string[] Person(string line) => columns.Zip(line.Split(';'), (c, v) => c + "=" + v).Where(p => !p.EndsWith("=")).ToArray();
                // AddressType 1 for the first person, who has no actual address, and 2 for the
                // second, who has one.
                Assert.Equal(new[]
                {
                    "Surname=Иванов", "Name=Иван", "Patronymic=Иванович", "Phone=9123456789", "Email=ivanov@example.ru", "Gender=М", "Citizenship=RU",
                    "Resident=1", "FaceIDType=21", "FaceIDSeries=65 08", "FaceIDNumber=123456", "BirthDate=05.04.1980", "BirthCountry=RU",
                    "BirthPlace=Екатеринбург,,Свердловская обл,Россия", "AddressType=1", "JobExp=01.02.2015", "JobPosition=Бухгалтер", "JobTab=1001",
                    "SNILS=112-233-445 95", "GetCard=15"
                }, Person(lines[8]));
                Assert.Equal(new[]
                {
                    "Surname=Петрова", "Name=Анна", "Phone=9120000000", "Gender=Ж", "Citizenship=KZ", "Resident=0", "FaceIDType=0", "BirthDate=01.12.1990", "BirthCountry=KZ",
                    "BirthPlace=Алматы", "AddressType=2", "JobPosition=Кассир", "JobTab=1002", "GetCard=15"
                }, Person(lines[9]));
            }
        }

        [Fact]
        public void OpenCardXmlDescribesEachPersonWithAddressesAndEmbossedName()
        {
            // The workplace address comes from the АДРПФ line: postcode 620075, Мира street, house
            // 1.
            using (var home = new BankHome(enterprise: "АДРПФ=643 Россия,620075,66 Свердловская обл,,Екатеринбург г,,Мира ул,1,,\n"))
            {
                var businessManager = OpenCardJob(home, FileType.Xml, out var persons);

                businessManager.GenerateFile(home.TransferFile, persons);

                var root = XDocument.Load(home.TransferFile).Root;
                Assert.Equal(new[] { "Д-5", "2020-02-01", "ООО Ромашка", "guid-2", "4", "2025-03-07" },
                    new[] { "НомерДоговора", "ДатаДоговора", "НаименованиеОрганизации", "ИдПервичногоДокумента", "НомерРеестра", "ДатаРеестра" }.Select(a => (string)root.Attribute(a)));
                var persons2 = root.Element(Ns + "ОткрытиеСчетов").Elements(Ns + "Сотрудник").ToList();
                Assert.Equal(2, persons2.Count);
                var first = persons2[0];
                string Value(XElement e, string path) => path.Split('/').Aggregate(e, (x, n) => x?.Element(Ns + n))?.Value;
                Assert.Equal(new[] { "Иванов", "Иван", "Иванович", "65 08", "123456", "21", "1980-04-05", "Мужской", "Бухгалтер", "true", "1001", "2015-02-01", "112-233-445 95" },
                    new[] { "Фамилия", "Имя", "Отчество", "УдостоверениеЛичности/Серия", "УдостоверениеЛичности/Номер", "УдостоверениеЛичности/КодВидаДокумента",
                            "ДатаРождения", "Пол", "Должность", "Резидент", "ТабельныйНомер", "ДатаОформления", "СНИЛС" }.Select(p => Value(first, p)));
                Assert.Equal(new[] { "620075", "Мира", "1" }, new[] { "Индекс", "Улица/УлицаНазвание", "Дом" }.Select(p => Value(first.Element(Ns + "АдресМестаРаботы"), p)));
                // Parts come out without their suffixes, e.g. "Свердловская" for "Свердловская
                // обл". House 5, building 2 and flat 10 are read from the last three comma fields.
                Assert.Equal(new[] { "620014", "Свердловская", "Екатеринбург", "Ленина", "5", "2", "10" },
                    new[] { "Индекс", "Регион/РегионНазвание", "Город/ГородНазвание", "Улица/УлицаНазвание", "Дом", "Корпус", "Квартира" }
                        .Select(p => Value(first.Element(Ns + "АдресПрописки"), p)));
                Assert.Equal(new[] { "IVAN", "IVANOV" }, new[] { "Поле1", "Поле2" }.Select(a => (string)first.Element(Ns + "ЭмбоссированныйТекст").Attribute(a)));
                // The second person lives elsewhere than registered; that address is also the one for notices.
                var second = persons2[1];
                // The embossed text's attributes are "ANNA" and an empty one, joined as "ANNA|".
                Assert.Equal(new[] { "Женский", "false", "Мира", "Луначарского", "3", "Луначарского", "ANNA|" },
                    new[] { "Пол", "Резидент", "АдресПрописки/Улица/УлицаНазвание", "АдресПроживания/Улица/УлицаНазвание", "АдресПроживания/Квартира",
                            "АдресИнформирования/Улица/УлицаНазвание" }.Select(p => Value(second, p))
                        .Concat(new[] { string.Join("|", second.Element(Ns + "ЭмбоссированныйТекст").Attributes().Select(a => a.Value)) }));
                Assert.Equal("2", Value(root, "КонтрольныеСуммы/КоличествоЗаписей"));
            }
        }

        [Fact]
        public void OpenCardDbfIsTheTableInTheDosCodePage()
        {
            using (var home = new BankHome())
            {
                var businessManager = OpenCardJob(home, FileType.Dbf, out var persons);

                businessManager.GenerateFile(home.TransferFile, persons);

                // A field-name line plus two records, in code page 866.
                var dbf = Dbf(home.TransferFile, 0x65).ToList();
                Assert.Equal(3, dbf.Count);
                Assert.StartsWith("ORDER|TABNOM|FIO|PASP|BIRTHDAY|SEX|JOB|RESADDRESS|ADR_F|LATFIO|RESIDENT|", dbf[0]);
                // PASP holds the pipe-separated passport text as it stands, so its pipes mix with
                // those the reader puts between fields; the empty piece after 660-001 is that
                // text's own trailing pipe.
                Assert.StartsWith("1|1001|Иванов Иван Иванович|21|65 08|123456|15.03.2010|ОВД Кировского р-на|660-001||05.04.1980|М|Бухгалтер|", dbf[1]);
                Assert.StartsWith("2|1002|Петрова Анна||01.12.1990|Ж|Кассир|", dbf[2]);
            }
        }

        private static Ic.UbrirImportCardBusinessManager ImportJob(BankHome home, FileType fileType, string reply, out Ic.UbrirImportCardTableManager tableManager)
        {
            // The table starts with one old row (ACCOUNT "старая"), which the import must replace.
            var bankCommon = new BankCommon(home.Table("TABNOM;ACCOUNT;FIO;Date;NOMPASP\n0;старая;;;\n"), 99, "1");
            Assert.Equal(DialogType.ImportCard, bankCommon.DialogType);
            tableManager = new Ic.UbrirImportCardTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
            // Only the dialog options are saved; the format is stored as the FileType's number.
            tableManager.SaveGlobalOptions(new Ic.UbrirImportCardDialogOptions { SelectedFormatType = (int)fileType, FilePath = reply, AbsMonth = 421 }.AsString, bankCommon.DialogType);
            var businessManager = new Ic.UbrirImportCardBusinessManager(bankCommon, home.Common);
            BankHome.LoadOptions(home.Common, bankCommon, tableManager, out UbrirCommonDialogOptions global, out Ic.UbrirImportCardDialogOptions dialog);
            businessManager.GlobalOptions = global;
            businessManager.DialogOptions = dialog;
            // The file is chosen in the window (a saved DBF format clears the saved path as it is read).
            dialog.FilePath = reply;
            return businessManager;
        }

        [Fact]
        public void ImportOfTheBanksDbfReplacesTheTableRows()
        {
            using (var home = new BankHome())
            {
                var reply = home.PathOf("reply.dbf");
                // The typed table is written to reply.txt and turned into a DBF at the reply path,
                // standing in for the bank's reply.
                home.Table("TABNOM:N:6;ACCOUNT:C:20;FIO:C:40;NOMPASP:C:12\n1001;40817810000000000001;ИВАНОВ ИВАН ИВАНОВИЧ;6508123456\n" +
                           "0;40817810000000000002;ПЕТРОВА АННА;\n", "reply.txt").Reform_To_Dbf(reply);
                var businessManager = ImportJob(home, FileType.Dbf, reply, out var tableManager);

                // The test expects null from ImportData when the import goes through.
                Assert.Null(businessManager.ImportData());

                // The old row is gone; both bank rows are kept as read, with Date left empty.
                Assert.Equal(new[] { "1001 40817810000000000001 ИВАНОВ ИВАН ИВАНОВИЧ  6508123456", "0 40817810000000000002 ПЕТРОВА АННА  " },
                    tableManager.GetRecords().Select(p => string.Join(" ", p.Tn, p.CardNumber, p.Fio, p.Date, p.PasportSeriesAndNumber)));
                // The table file's second line is the first imported row.
                Assert.Equal("1001;40817810000000000001;ИВАНОВ ИВАН ИВАНОВИЧ;;6508123456", BankHome.Lines(home.PathOf("table.txt"), Encoding.UTF8)[1]);
            }
        }

        [Fact]
        public void ImportOfTheBanksXmlKeepsTheOpenedAccountsAndWritesThemBack()
        {
            using (var home = new BankHome())
            {
                var reply = TinkoffTests.OpenAccountsReply(home, Ns.NamespaceName);
                var businessManager = ImportJob(home, FileType.Xml, reply, out var tableManager);

                // LoadData is private and is reached through BankHome.Call; the reply has the 1C
                // namespace, and only the two persons with result "счетОткрыт" are kept.
                var persons = (List<Ic.UbrirImportCardPersonData>)BankHome.Call(businessManager, "LoadData", reply);
                // The import helper (behind WPF message boxes) gives each row the delivery date of the chosen month.
                persons.ForEach(p => p.Date = "01.01.2025");
                tableManager.SetRecords(persons);

                // A missing personnel number becomes 0, a name without a patronymic keeps a
                // trailing space ("Петрова Анна "), and NOMPASP joins series and number.
                Assert.Equal(new[]
                {
                    "TABNOM;ACCOUNT;FIO;Date;NOMPASP",
                    "1001;40817810000000000001;Иванов Иван Иванович;01.01.2025;65 08123456",
                    "0;40817810000000000002;Петрова Анна ;01.01.2025;"
                }, BankHome.Lines(home.PathOf("table.txt"), Encoding.UTF8));
                // A root without the namespace yields null, the reverse of the Tinkoff import,
                // which rejects the namespaced root.
                Assert.Null(BankHome.Call(businessManager, "LoadData", home.Write("bad.xml", "<СчетаПК/>")));
            }
        }
    }
}
