/*
 * Tests that the Tinkoff business managers build their 1C XML registers, and read a reply back,
 * from a semicolon table written into a BankHome. Each register test builds a BankCommon for a
 * kind-of-form number and saves the common and dialog options through the table manager. It
 * reloads them with BankHome.LoadOptions and hands them to the business manager before
 * GenerateFile. The written XML is read back with LINQ to XML and compared field by field, and
 * GenerateFileName is checked against the expected folder and name. The import test calls the
 * private GetFileData on a reply from OpenAccountsReply, which the Ubrir tests reuse, and writes
 * the accepted rows back to the table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Tinkoff;
using Xunit;
using Ts = TelnoVik.KZ.COM.Bank.Tinkoff.TransferSumm;
using Spec = TelnoVik.KZ.COM.Bank.Tinkoff.TransferSummSpec;
using Oc = TelnoVik.KZ.COM.Bank.Tinkoff.OpenCard;
using OcSpec = TelnoVik.KZ.COM.Bank.Tinkoff.OpenCardSpec;
using Ic = TelnoVik.KZ.COM.Bank.Tinkoff.ImportCard;

namespace TelnoVik.KZ.COM.Tests.Bank
{
    /// <summary>Tinkoff: 150 transfer, 154 special transfer, 151 open cards, 153 special open cards (1C XML registers), 152 import.</summary>
    public class TinkoffTests
    {
        /// <summary>
        /// The open-card registers are read in this namespace; AssertTransferRegister uses
        /// unqualified names, so the transfer register's elements carry no namespace.
        /// </summary>
        private static readonly XNamespace Ns = "http://v8.1c.ru/edi/edi_stnd/109";

        /// <summary>
        /// Common options every job saves; the values come back as root attributes, e.g.
        /// ContractDate 1 Feb 2020 as "2020-02-01".
        /// </summary>
        private static TinkoffCommonDialogOptions Global() => new TinkoffCommonDialogOptions
        {
            OrganizationName = "ООО Ромашка", OrganizationInn = "6658000001", OrganizationAccount = "40702810900000000001", OrganizationBik = "046577001",
            СontractNumber = "Т-9", ContractDate = new DateTime(2020, 2, 1)
        };

        /// <summary>
        /// The counter 7 comes out as "007" in the transfer registers and the file names, and as
        /// "7" in the open-card register.
        /// </summary>
        private static T Dialog<T>(T dialog, string guid) where T : BaseDialogOptionsWithCounter
        {
            dialog.FileNumberVm.Value = 7;
            // ReestrDate and GuideAsString are found by reflection on the runtime type, so every
            // dialog passed in needs public settable properties with exactly these names;
            // GetProperty returns null otherwise and SetValue then throws NullReferenceException.
            dialog.GetType().GetProperty("ReestrDate").SetValue(dialog, new DateTime(2025, 3, 7));
            dialog.GetType().GetProperty("GuideAsString").SetValue(dialog, guid);
            return dialog;
        }

        /// <summary>The table manager and business manager of a kindForm as GetManager joins them, with the options saved in the table.</summary>
        private static TBusiness Job<TPers, TTable, TBusiness, TDialog>(BankHome home, string table, int kindForm, DialogType dialogType, TDialog dialog,
                                                                          Func<BankCommon, TTable> tableManager, Func<BankCommon, TBusiness> businessManager, out List<TPers> persons)
            where TPers : TelnoVik.KZ.Core.Reporting.IPersonData
            where TTable : TableManagerBase<KeysHelper, TPers>
            where TBusiness : BankBusinessManagerBase<TPers, TDialog, TinkoffCommonDialogOptions, References>
            where TDialog : TelnoVik.KZ.Core.BaseNotifyPropertyChanged, TelnoVik.KZ.COM.Bank.Common.Interfaces.IBankDialogOptions, new()
        {
            // The asserts check that the kind number maps to Tinkoff and to the expected dialog
            // type before any options are stored.
            var bankCommon = new BankCommon(home.Table(table), kindForm, "1");
            Assert.Equal(TelnoVik.KZ.COM.Bank.Common.Bank.Tinkoff, bankCommon.Bank);
            Assert.Equal(dialogType, bankCommon.DialogType);
            var tables = tableManager(bankCommon);
            // The common options are saved without a dialog type, then the dialog's under its
            // type; LoadOptions reads both back, so the business manager works with the options as
            // they round-trip through the table, not with the objects built here.
            tables.SaveGlobalOptions(Global().AsString);
            tables.SaveGlobalOptions(dialog.AsString, bankCommon.DialogType);
            var business = businessManager(bankCommon);
            BankHome.LoadOptions(home.Common, bankCommon, tables, out TinkoffCommonDialogOptions global, out TDialog loaded);
            business.GlobalOptions = global;
            business.DialogOptions = loaded;
            // The records are read from the same table manager after the options are saved.
            persons = tables.GetRecords();
            return business;
        }

        /// <summary>
        /// The third row's sum is 0 and must be left out of the register; only the second row has a
        /// PenaltySum, which becomes an extra child element.
        /// </summary>
        private const string TransferTable =
            "Order;FCBankCard;FCf;FCi;FCo;CASHSUM;IncomeType;PenaltySum\n" +
            "1;40817810000000000001;Иванов;Иван;Иванович;1000.5;1;\n" +
            "2;40817810000000000002;Петрова;Анна;;2000;1;150.25\n" +
            "3;40817810000000000003;Сидоров;Пётр;;0;1;\n";

        [Fact]
        public void TransferRegisterListsThePaidPersonsWithControlSums()
        {
            using (var home = new BankHome())
            {
                var businessManager = Job(home, TransferTable, 150, DialogType.TransferSumm, Dialog(new Ts.TinkoffTransferSummDialogOptions(), "guid-1"),
                    b => new Ts.TinkoffTransferSummTableManager(b.Table, new KeysHelper(), b.MainId), b => new Ts.TinkoffTransferSummBusinessManager(b, home.Common),
                    out List<Ts.TinkoffTransferSummPersonData> persons);

                // GenerateFile writes to the given path; GenerateFileName is checked separately
                // and does not have to match that path.
                businessManager.GenerateFile(home.TransferFile, persons);

                AssertTransferRegister(home.TransferFile, "guid-1");
                // The name joins the register kind, the counter padded to "007" and the guid; both
                // sides go through Normalize before they are compared.
                Assert.Equal(BankHome.Normalize(home.PathOf("ZPL/BankFiles/Tinkoff/2025_01/ЗачислениеЗарплаты_№007_guid-1.xml")),
                    BankHome.Normalize(businessManager.GenerateFileName()));
            }
        }

        [Fact]
        public void SpecialTransferRegisterIsTheSameRegisterUnderItsOwnName()
        {
            using (var home = new BankHome())
            {
                // Kind 154 with its own classes writes a register that the same helper accepts;
                // only the file-name prefix differs.
                var businessManager = Job(home, TransferTable, 154, DialogType.TransferSummSpec, Dialog(new Spec.TinkoffTransferSummSpecDialogOptions(), "guid-2"),
                    b => new Spec.TinkoffTransferSummSpecTableManager(b.Table, new KeysHelper(), b.MainId), b => new Spec.TinkoffTransferSummSpecBusinessManager(b, home.Common),
                    out List<Spec.TinkoffTransferSummSpecPersonData> persons);

                businessManager.GenerateFile(home.TransferFile, persons);

                AssertTransferRegister(home.TransferFile, "guid-2");
                Assert.Equal(BankHome.Normalize(home.PathOf("ZPL/BankFiles/Tinkoff/2025_01/ЗачислениеЗарплатыВДругиеБанки_№007_guid-2.xml")),
                    BankHome.Normalize(businessManager.GenerateFileName()));
            }
        }

        private static void AssertTransferRegister(string path, string guid)
        {
            // The raw text is read in code page 1251 to find the declaration; XDocument.Load then
            // decodes by that declaration.
            Assert.Contains("encoding=\"windows-1251\"", File.ReadAllText(path, Encoding.GetEncoding(1251)));
            var root = XDocument.Load(path).Root;
            Assert.Equal("СчетаПК", root.Name.LocalName);
            // Any missing attribute would show up as a null in the sequence; the counter here is
            // the padded "007".
            Assert.Equal(new[] { "Т-9", "2020-02-01", "ООО Ромашка", "6658000001", "40702810900000000001", "046577001", guid, "007", "2025-03-07" },
                new[] { "НомерДоговора", "ДатаДоговора", "НаименованиеОрганизации", "ИНН", "РасчетныйСчетОрганизации", "БИК", "ИдПервичногоДокумента", "НомерРеестра", "ДатаРеестра" }
                    .Select(a => (string)root.Attribute(a)));
            // The zero sum of the third person is left out.
            Assert.Equal(new[] { "1|Иванов|Иван|Иванович|40817810000000000001|1000.50", "2|Петрова|Анна|40817810000000000002|2000.00|150.25" },
                root.Element("ЗачислениеЗарплаты").Elements("Сотрудник").Select(p => string.Join("|", new[] { (string)p.Attribute("Нпп") }.Concat(p.Elements().Select(e => e.Value)))));
            // КодВидаДохода is the IncomeType column's value, 1 in both paid rows.
            Assert.Equal("1", (string)root.Element("КодВидаДохода"));
            // Count and total of the paid rows: 2 persons, 1000.50 + 2000.00 = 3000.50; the
            // penalty 150.25 is not added.
            Assert.Equal(new[] { "2", "3000.50" }, root.Element("КонтрольныеСуммы").Elements().Select(e => e.Value));
        }

        private const string OpenCardColumns =
            "Order;FCf;FCi;FCo;FCpasport;FCdata_r;FCpol;FCdolgnost;FCstrana_r;FCoblast_r;FCrajon_r;FCgorod_r;FCadres;FCadres_f;fioLat;moneyCode;RESIDENT;citizen;MobilePhon";

        /// <summary>
        /// FCpasport is pipe-separated: type code 21, series, number, issue date, issuer, division
        /// code. The address fields are comma-separated, with the postcode second, the street
        /// seventh and the flat last. fioLat holds the name for the embossed text.
        /// </summary>
        private const string OpenCardRows =
            "1001;Иванов;Иван;Иванович;21|65 08|123456|15.03.2010|ОВД Кировского р-на|660-001|;05.04.1980;М;Бухгалтер;Россия;Свердловская обл;;Ирбит;" +
            "643 Россия,620014,66 Свердловская обл,,Екатеринбург г,,Ленина ул,5,2,10;;IVAN IVANOV;643;1;Россия;9123456789";

        /// <summary>
        /// The second person has no patronymic, no passport and an empty RESIDENT, and has an
        /// actual address (Луначарского, flat 3) unlike the first.
        /// </summary>
        private const string OpenCardRows2 =
            "1002;Петрова;Анна;;;01.12.1990;Ж;Кассир;;;;;643 Россия,620000,66 Свердловская обл,,Екатеринбург г,,Мира ул,1,,;" +
            "643 Россия,620100,66 Свердловская обл,,Екатеринбург г,,Луначарского ул,7,,3;ANNA PETROVA;643;;Россия;9120000000";

        private static BankHome OpenCardHome()
        {
            // The АДРПФ line gives the workplace address, which comes out as АдресМестаРаботы with
            // postcode 620075. typedocs.txt maps document code 21 to the name written as
            // ВидДокумента.
            var home = new BankHome(enterprise: "АДРПФ=643 Россия,620075,66 Свердловская обл,,Екатеринбург г,,Мира ул,1,,\n");
            home.Write("refs/typedocs.txt", "Code;Name\n21;Паспорт гражданина РФ\n");
            return home;
        }

        /// <summary>
        /// Walks a slash path of namespaced child elements; the null-conditional steps make a
        /// missing element yield null instead of throwing, so assertions can expect null for absent
        /// fields.
        /// </summary>
        private static string Value(XElement element, string path) => path.Split('/').Aggregate(element, (e, n) => e?.Element(Ns + n))?.Value;

        [Fact]
        public void OpenCardRegisterDescribesEachPerson()
        {
            using (var home = OpenCardHome())
            {
                var businessManager = Job(home, OpenCardColumns + "\n" + OpenCardRows + "\n" + OpenCardRows2 + "\n", 151, DialogType.OpenCard,
                    Dialog(new Oc.TinkoffOpenCardDialogOptions(), "guid-3"),
                    b => new Oc.TinkoffOpenCardTableManager(b.Table, new KeysHelper(), b.MainId), b => new Oc.TinkoffOpenCardBusinessManager(b, home.Common),
                    out List<Oc.TinkoffOpenCardPersonData> persons);

                businessManager.GenerateFile(home.TransferFile, persons);

                var root = XDocument.Load(home.TransferFile).Root;
                Assert.Equal(Ns + "СчетаПК", root.Name);
                // The open-card register has no organisation account attribute (null), and its
                // register number is the unpadded "7".
                Assert.Equal(new[] { "Т-9", "2020-02-01", "ООО Ромашка", "6658000001", null, "046577001", "guid-3", "7", "2025-03-07" },
                    new[] { "НомерДоговора", "ДатаДоговора", "НаименованиеОрганизации", "ИНН", "РасчетныйСчетОрганизации", "БИК", "ИдПервичногоДокумента", "НомерРеестра", "ДатаРеестра" }
                        .Select(a => (string)root.Attribute(a)));
                var people = root.Element(Ns + "ОткрытиеСчетов").Elements(Ns + "Сотрудник").ToList();
                // The first person traced: series "65 08" is written without the space as "6508",
                // dates become yyyy-MM-dd, М becomes "Мужской", RESIDENT 1 becomes "true" and
                // Order 1001 the personnel number. The empty FCadres_f makes АдресПроживания
                // repeat the registration street "Ленина".
                Assert.Equal(new[]
                {
                    "Иванов", "Иван", "Иванович", "Паспорт гражданина РФ", "6508", "123456", "2010-03-15", "ОВД Кировского р-на", "660-001", "21", "1980-04-05",
                    "Мужской", "620075", "Бухгалтер", "Россия", "Свердловская обл", "Ирбит", "620014", "Ленина", "10", "Ленина", "643", "true", "Россия",
                    "9123456789", "1001"
                }, new[]
                {
                    "Фамилия", "Имя", "Отчество", "УдостоверениеЛичности/ВидДокумента", "УдостоверениеЛичности/Серия", "УдостоверениеЛичности/Номер",
                    "УдостоверениеЛичности/ДатаВыдачи", "УдостоверениеЛичности/КемВыдан", "УдостоверениеЛичности/КодПодразделения",
                    "УдостоверениеЛичности/КодВидаДокумента", "ДатаРождения", "Пол", "АдресМестаРаботы/Индекс", "Должность", "МестоРождения/Страна/СтранаНазвание",
                    "МестоРождения/Регион/РегионНазвание", "МестоРождения/НаселенныйПункт/НаселенныйПунктНазвание", "АдресПрописки/Индекс",
                    "АдресПрописки/Улица/УлицаНазвание", "АдресПрописки/Квартира", "АдресПроживания/Улица/УлицаНазвание", "КодВалюты", "Резидент", "Гражданство",
                    "МобильныйТелефон", "ТабельныйНомер"
                }.Select(p => Value(people[0], p)));
                Assert.Equal(new[] { "IVAN", "IVANOV", "MR" }, new[] { "Поле1", "Поле2", "Поле3" }.Select(a => (string)people[0].Element(Ns + "ЭмбоссированныйТекст").Attribute(a)));
                // Without a passport the identity element is written empty; the actual address is the one lived at.
                Assert.Equal(new[] { "Петрова", "", "Женский", "Мира", "Луначарского", "3", "false" },
                    new[] { "Фамилия", "УдостоверениеЛичности", "Пол", "АдресПрописки/Улица/УлицаНазвание", "АдресПроживания/Улица/УлицаНазвание",
                            "АдресПроживания/Квартира", "Резидент" }.Select(p => Value(people[1], p)));
                Assert.Equal("MRS", (string)people[1].Element(Ns + "ЭмбоссированныйТекст").Attribute("Поле3"));
                // Both persons are counted.
                Assert.Equal("2", Value(root, "КонтрольныеСуммы/КоличествоЗаписей"));
                Assert.Equal(BankHome.Normalize(home.PathOf("ZPL/BankFiles/Tinkoff/2025_01/ОткрытиеСчетов_№007_guid-3.xml")),
                    BankHome.Normalize(businessManager.GenerateFileName()));
            }
        }

        [Fact]
        public void SpecialOpenCardRegisterAddsTheEmailAndTheAccountInTheOtherBank()
        {
            using (var home = OpenCardHome())
            {
                // Three columns are appended to the header and to each row; the second person's
                // empty e-mail leaves out ИнтернетАдрес, so its Value is null, as is the passport
                // series.
                var businessManager = Job(home, OpenCardColumns + ";FCe_mail;DestBik;DestAccoun\n" +
                                                OpenCardRows + ";ivanov@example.ru;044525225;40817810400000000001\n" +
                                                OpenCardRows2 + ";;044525593;40817810200000000002\n", 153, DialogType.OpenCardSpec,
                    Dialog(new OcSpec.TinkoffOpenCardSpecDialogOptions(), "guid-4"),
                    b => new OcSpec.TinkoffOpenCardSpecTableManager(b.Table, new KeysHelper(), b.MainId), b => new OcSpec.TinkoffOpenCardSpecBusinessManager(b, home.Common),
                    out List<OcSpec.TinkoffOpenCardSpecPersonData> persons);

                businessManager.GenerateFile(home.TransferFile, persons);

                var people = XDocument.Load(home.TransferFile).Root.Element(Ns + "ОткрытиеСчетов").Elements(Ns + "Сотрудник").ToList();
                var fields = new[] { "Фамилия", "УдостоверениеЛичности/Серия", "АдресПрописки/Индекс", "МобильныйТелефон", "ИнтернетАдрес", "ТабельныйНомер", "БИКБанка", "ЛицевойСчет" };
                Assert.Equal(new[] { "Иванов", "6508", "620014", "9123456789", "ivanov@example.ru", "1001", "044525225", "40817810400000000001" },
                    fields.Select(p => Value(people[0], p)));
                Assert.Equal(new[] { "Петрова", null, "620000", "9120000000", null, "1002", "044525593", "40817810200000000002" },
                    fields.Select(p => Value(people[1], p)));
                Assert.Equal(BankHome.Normalize(home.PathOf("ZPL/BankFiles/Tinkoff/2025_01/ОткрытиеСчетовДляЗачисленийВДругиеБанки_№007_guid-4.xml")),
                    BankHome.Normalize(businessManager.GenerateFileName()));
            }
        }

        [Fact]
        public void ImportKeepsTheOpenedAccountsAndWritesThemBack()
        {
            using (var home = new BankHome())
            {
                // A header-only table with Order, C_FIO, BANKCARD, FIO, DATE and NOMPASP columns;
                // kind 152 maps to the import dialog.
                var bankCommon = new BankCommon(home.Table("Order;C_FIO;BANKCARD;FIO;DATE;NOMPASP\n"), 152, "1");
                Assert.Equal(DialogType.ImportCard, bankCommon.DialogType);
                var tableManager = new Ic.TinkoffImportCardTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                // The reply is written with no namespace.
                var reply = OpenAccountsReply(home, null);
                // Here the options are passed straight to the constructor; nothing is saved or
                // loaded through the table.
                var businessManager = new Ic.TinkoffImportCardBusinessManager(bankCommon, home.Common, Global(),
                    new Ic.TinkoffImportCardDialogOptions { FilePath = reply, AbsMonth = 421 }, new References());

                // GetFileData is private and is reached through BankHome.Call. Of the three
                // persons in the reply, the one with result "ошибка" and no account is dropped,
                // leaving two rows.
                var persons = (List<Ic.TinkoffImportCardPersonData>)BankHome.Call(businessManager, "GetFileData", reply);
                // The import helper (behind WPF message boxes) gives each row the delivery date of the chosen month.
                persons.ForEach(p => p.Date = "01.01.2025");
                tableManager.SetRecords(persons);

                // C_FIO takes the personnel number (0 where the reply has none), FIO joins the
                // name parts, and NOMPASP joins series and number as "65 08" + "123456".
                Assert.Equal(new[]
                {
                    "Order;C_FIO;BANKCARD;FIO;DATE;NOMPASP",
                    ";1001;40817810000000000001;Иванов Иван Иванович;01.01.2025;65 08123456",
                    ";0;40817810000000000002;Петрова Анна;01.01.2025;"
                }, BankHome.Lines(home.PathOf("table.txt"), Encoding.UTF8));
                // A reply in the 1C namespace is not this bank's: nothing is read from it.
                Assert.Null(BankHome.Call(businessManager, "GetFileData", home.Write("other.xml", "<СчетаПК xmlns=\"" + Ns.NamespaceName + "\"/>")));
            }
        }

        /// <summary>A bank's reply on the opened accounts (1C СчетаПК, in the namespace given): two of three opened.</summary>
        internal static string OpenAccountsReply(BankHome home, string xmlns)
        {
            // The name is split on spaces and zipped with the three tag names; Zip stops at the
            // shorter side, so a two-word name gets no Отчество element. passport and tn are raw
            // XML fragments, and an empty string leaves that element out.
            string Person(int npp, string fio, string passport, string account, string tn, string result) =>
                $"<Сотрудник Нпп=\"{npp}\">" + string.Concat(fio.Split(' ').Zip(new[] { "Фамилия", "Имя", "Отчество" }, (v, n) => $"<{n}>{v}</{n}>")) + passport +
                $"<ЛицевойСчет>{account}</ЛицевойСчет>{tn}<Результат>{result}</Результат></Сотрудник>";
            // Written in code page 1251 to match the declaration; a null xmlns writes no namespace
            // attribute at all.
            return home.Write("reply.xml", "<?xml version=\"1.0\" encoding=\"windows-1251\"?>\n<СчетаПК" + (xmlns == null ? "" : $" xmlns=\"{xmlns}\"") +
                                           "><РезультатОткрытияСчетов>" +
                                           Person(1, "Иванов Иван Иванович", "<УдостоверениеЛичности><Серия>65 08</Серия><Номер>123456</Номер></УдостоверениеЛичности>",
                                                  "40817810000000000001", "<ТабельныйНомер>1001</ТабельныйНомер>", "счетОткрыт") +
                                           Person(2, "Петров Пётр", "", "", "", "ошибка") +
                                           Person(3, "Петрова Анна", "", "40817810000000000002", "", "счетОткрыт") +
                                           "</РезультатОткрытияСчетов></СчетаПК>", Encoding.GetEncoding(1251));
        }
    }
}
