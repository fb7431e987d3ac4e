/*
 * Tests the RosSelHoz transfer job for kind form 146. TransferJob saves global and dialog options
 * into the print table and loads them back through LoadOptions, as a job does before running. The
 * tests then check the windows-1251 XML register that GenerateFile writes to the transfer file,
 * and what changes when the penalty and income columns are absent. They also check the register's
 * file name, and the statement that PrintReport fills from the template into the out folder.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.RosSelHoz;
using TelnoVik.KZ.COM.Bank.RosSelHoz.TransferSumm;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Bank
{
    /// <summary>RosSelHoz: 146 transfer (1C XML register) and its statement printed into ross_sum.xlt.</summary>
    public class RosSelHozTests
    {
        /// <summary>
        /// Two persons. The first has no PenaltySum and the second has 150.25; both carry
        /// IncomeType 1, which becomes the register's income code.
        /// </summary>
        private const string Table =
            "Order;FCBankCard;FCf;FCi;FCo;CASHSUM;IncomeType;PenaltySum\n" +
            "1;40817810000000000001;Иванов;Иван;Иванович;1000.5;1;\n" +
            "2;40817810000000000002;Петрова;Анна;;2000;1;150.25\n";

        private static BusinessManager TransferJob(BankHome home, string table, out TableManager tableManager)
        {
            var bankCommon = new BankCommon(home.Table(table), 146, "1");
            // These checks guard the setup: kind form 146 must resolve to RosSelHoz and to the
            // transfer dialog before anything else runs.
            Assert.Equal(TelnoVik.KZ.COM.Bank.Common.Bank.RosSelHoz, bankCommon.Bank);
            Assert.Equal(DialogType.TransferSumm, bankCommon.DialogType);
            tableManager = new TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
            tableManager.SaveGlobalOptions(new GlobalOptions
            {
                OrganizationName = "ООО Ромашка", OrganizationInn = "6658000001", OrganizationAccount = "40702810900000000001",
                OrganizationBik = "046577001", СontractNumber = "Д-17", BankDepartment = "3349/7/12"
            }.AsString);
            // Dialog options are saved under the dialog type. SelectedDate 07.03.2025 becomes the
            // register's ISO date and the file name's date, and GuideAsString becomes
            // ИдПервичногоДокумента.
            tableManager.SaveGlobalOptions(new DialogOptions { SelectedDate = "07.03.2025", GuideAsString = "guid-1" }.AsString, bankCommon.DialogType);
            var businessManager = new BusinessManager(bankCommon, home.Common);
            BankHome.LoadOptions(home.Common, bankCommon, tableManager, out GlobalOptions global, out DialogOptions dialog);
            businessManager.GlobalOptions = global;
            businessManager.DialogOptions = dialog;
            return businessManager;
        }

        [Fact]
        public void TransferRegisterListsThePersonsWithTheOrganisationAndControlSums()
        {
            using (var home = new BankHome())
            {
                var businessManager = TransferJob(home, Table, out var tableManager);

                businessManager.GenerateFile(home.TransferFile, tableManager.GetRecords());

                // The declaration is read as raw text with code page 1251 to check the encoding
                // the register names, then the file is parsed as XML.
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"windows-1251\"", File.ReadAllText(home.TransferFile, Encoding.GetEncoding(1251)));
                var root = XDocument.Load(home.TransferFile).Root;
                Assert.Equal("СчетаПК", root.Name.LocalName);
                // The schema location sits in the xsi namespace. The date is reformatted from
                // 07.03.2025 to 2025-03-07, and the rest come from the saved global options and
                // the dialog's guide string.
                Assert.Equal(new[] { "Wages.xsd", "2025-03-07", "Д-17", "ООО Ромашка", "6658000001", "40702810900000000001", "046577001", "guid-1" },
                    new[] { root.Attribute(XName.Get("noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance")) }
                        .Concat(new[] { "ДатаФормирования", "НомерДоговора", "НаименованиеОрганизации", "ИНН", "РасчетныйСчетОрганизации", "БИК", "ИдПервичногоДокумента" }
                                    .Select(a => root.Attribute(a))).Select(a => (string)a));
                var persons = root.Element("ЗачислениеЗарплаты").Elements("Сотрудник").ToList();
                // With no penalty, ОбщаяСуммаУдержаний is left out and reads as null. An empty
                // patronymic still gives an element, read as "". BankDepartment is repeated in
                // every person.
                Assert.Equal(new[] { "1", "Иванов", "Иван", "Иванович", "3349/7/12", "40817810000000000001", "1000.50", null },
                    Person(persons[0]));
                Assert.Equal(new[] { "2", "Петрова", "Анна", "", "3349/7/12", "40817810000000000002", "2000.00", "150.25" },
                    Person(persons[1]));
                Assert.Equal("1", (string)root.Element("КодВидаДохода"));
                // The control sums hold the person count 2 and the total 1000.5 + 2000 = 3000.50.
                Assert.Equal(new[] { "2", "3000.50" }, root.Element("КонтрольныеСуммы").Elements().Select(e => e.Value));
            }
        }

        /// <summary>
        /// Нпп is an attribute and the rest are child elements. A missing child reads as null
        /// through the string cast.
        /// </summary>
        private static string[] Person(XElement person)
        {
            return new[] { (string)person.Attribute("Нпп") }
                .Concat(new[] { "Фамилия", "Имя", "Отчество", "ОтделениеБанка", "ЛицевойСчет", "Сумма", "ОбщаяСуммаУдержаний" }.Select(n => (string)person.Element(n)))
                .ToArray();
        }

        [Fact]
        public void ATableWithoutPenaltyColumnsGivesNoIncomeCode()
        {
            using (var home = new BankHome())
            {
                // Without IncomeType and PenaltySum columns, no income code or withholding
                // elements are written. The control total is 10 + 20.1 = 30.10.
                var businessManager = TransferJob(home, "Order;FCBankCard;FCf;FCi;FCo;CASHSUM\n1;408;Иванов;Иван;;10\n2;409;Петров;Пётр;;20.1\n",
                    out var tableManager);

                businessManager.GenerateFile(home.TransferFile, tableManager.GetRecords());

                var root = XDocument.Load(home.TransferFile).Root;
                Assert.Null(root.Element("КодВидаДохода"));
                Assert.Empty(root.Descendants("ОбщаяСуммаУдержаний"));
                Assert.Equal(new[] { "2", "30.10" }, root.Element("КонтрольныеСуммы").Elements().Select(e => e.Value));
            }
        }

        [Fact]
        public void FileNameCarriesTheRegisterDate()
        {
            using (var home = new BankHome())
            {
                var businessManager = TransferJob(home, Table, out _);

                // The name is ImpZpXML.xml_ followed by yyyyMMdd of the dialog's date, inside the
                // 2025_01 month folder.
                Assert.Equal(BankHome.Normalize(home.PathOf("ZPL/BankFiles/RosSelHoz/2025_01/ImpZpXML.xml_20250307.xml")),
                    BankHome.Normalize(businessManager.GenerateFileName()));
            }
        }

        [Fact]
        public void PrintFillsTheStatementTemplate()
        {
            // The enterprise lines add the two job titles, which print beside the head and chief
            // accountant names BankHome already puts into enterprises.ini.
            using (var home = new BankHome(enterprise: "ДОЛЖ=Директор\nДОЛЖБУХ=Главный бухгалтер\n"))
            {
                // The expected row 20 holds this text, and the total it answers for is 3000.5, the
                // sum of the two persons.
                home.Write("scripts.xml", "<scripts><answer name=\"R_MAKE_SCRIPT\" args=\"3000.5\"><string>Три тысячи рублей 50 копеек</string></answer></scripts>");
                var businessManager = TransferJob(home, Table, out var tableManager);
                var records = tableManager.GetRecords();
                // The template is ross_sum.xlt per the class summary, resolved through PathHelper
                // from the home's options.
                var xlt = new PathHelper(home.Common.Options).GetXltPath(businessManager.BankCommon.GetXltFileName());

                businessManager.PrintReport(null, records, records.Count, xlt);

                // Single fails unless PrintReport left exactly one file in out.
                using (var workbook = home.Common.OfficeService.OpenWorkbook(Directory.GetFiles(home.PathOf("out")).Single()))
                {
                    var sheet = workbook.ActiveWorksheet;
                    string[] Row(int row) => Enumerable.Range(1, 6).Select(c => sheet.Cell(row, c).StringValue).ToArray();
                    // The organisation name comes from enterprises.ini (ИМЯП, with quotes), not
                    // from the saved global OrganizationName.
                    Assert.Equal("ООО \"Ромашка\"", sheet.Cell(6, 1).StringValue);
                    Assert.Equal(new[] { "№ п/п", "Фамилия", "Имя", "Отчество", "Номер счета", "Сумма" }, Row(14));
                    Assert.Equal(new[] { "1", "Иванов", "Иван", "Иванович", "40817810000000000001", "1000.50" }, Row(15));
                    Assert.Equal(new[] { "2", "Петрова", "Анна", "", "40817810000000000002", "2000.00" }, Row(16));
                    // The template row and the blank row under it are gone; the totals follow.
                    Assert.Equal(new[] { "", "", "", "", "", "" }, Row(17));
                    // The totals sit in column B on rows 18 to 20, right after the blank row.
                    Assert.Equal("Количество сотрудников: 2", sheet.Cell(18, 2).StringValue);
                    Assert.Equal("Общая сумма перечислений: 3000.50", sheet.Cell(19, 2).StringValue);
                    Assert.Equal("Сумма прописью: Три тысячи рублей 50 копеек", sheet.Cell(20, 2).StringValue);
                    // Rows 25 and 28 pair each title from ДОЛЖ and ДОЛЖБУХ with the names from
                    // РУКП and ГЛБУХ.
                    Assert.Equal(new[] { "", "Директор", "", "", "Петров П.П.", "" }, Row(25));
                    Assert.Equal(new[] { "", "Главный бухгалтер", "", "", "Сидорова С.С.", "" }, Row(28));
                }
            }
        }
    }
}
