/*
 * The Sber and Vtb pay-slip registries are checked by running the registry steps one by one
 * against a CheckHome. Export writes the registry section of user.cfg, builds the dialog's view
 * model and loads it, collects the persons through ChecksRegistryManager, then takes its
 * non-public generator and data context to write a single file. The third test checks the view
 * model's validation of the number of slips per file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using TelnoVik.KZ.COM.ChecksRegistry;
using TelnoVik.KZ.COM.ChecksRegistry.Dialog;
using TelnoVik.KZ.COM.ChecksRegistry.Interfaces;
using TelnoVik.KZ.Core;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Checks
{
    /// <summary>
    /// DialogsImpl.CreateChecksRegistry shows a WPF dialog and GenerateFiles asks about existing files through WPF
    /// message types, so neither runs under Mono: these tests take the steps between them as CreateChecksRegistry
    /// joins them (the dialog's settings, the manager collecting the persons, its generator writing one file).
    /// </summary>
    public class ChecksRegistryTests
    {
        /// <summary>
        /// Reads a non-public instance property by reflection. A wrong name makes GetProperty
        /// return null and the call throws NullReferenceException.
        /// </summary>
        private static T Private<T>(object owner, string property) =>
            (T)owner.GetType().GetProperty(property, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>Collects the selected persons' January items for the bank and writes the registry file; its name and XML.</summary>
        private static (string Name, byte[] Bytes, XDocument Xml, string Second) Export(CheckHome home, string bank)
        {
            // user.cfg is written before the KZApp is created, and LoadSettings reads the bank and
            // the destination from it. IncludeOstDolg=1 brings the balance into the accruals.
            home.Write("user.cfg", $"[ChecksRegistry]\nDestDirectory={home.PathOf("reg")}\nSelectedBank={bank}\nIncludeMnimSum=0\nIncludeOstDolg=1\nOneFileChecksCount=400\n");
            var kz = new KZApp(false);
            var xMachine = kz.GetService<IScriptService>().GetXMachine();
            var options = new ChecksRegistryDialogVm(kz.GetService<IOptions>(), kz.GetService<ILsList>(), xMachine);
            options.LoadSettings();
            var manager = new ChecksRegistryManager(options, kz.GetService<ILsList>(), kz.GetService<IOptions>(), kz.GetService<IEnterpriseList>(),
                xMachine, new DialogsImpl().GetCheckManager());

            var collected = manager.CollectLsData();

            // On failure the collection's Error becomes the assertion message.
            Assert.True(collected.IsSuccess, collected.IsSuccess ? "" : collected.Error);
            var generator = Private<IChecksRegistryFufGenerator>(manager, "FufGenerator");
            var name = generator.GenerateFileName();
            var path = Path.Combine(options.DestDirectory, name);
            Directory.CreateDirectory(options.DestDirectory);
            generator.GenerateFile(path, Private<ChecksRegistryContext>(manager, "DataContext"));
            // GenerateFileName is called a second time after writing, and the tests expect the
            // next file number from it.
            return (name, File.ReadAllBytes(path), XDocument.Load(path), generator.GenerateFileName());
        }

        [Fact]
        public void SberbankRegistryListsThePersonsWithSumsInWindows1251()
        {
            using (var home = new CheckHome())
            {
                var (name, bytes, xml, second) = Export(home, "Sber");

                // The file number starts at 001, and the next name ends _002.
                Assert.Equal($"Payslip_01.2025_{DateTime.Now:yyyy.MM.dd}_001.xml", name);
                Assert.EndsWith("_002.xml", second);
                // The declaration is ASCII-compatible in windows-1251, so it is read by ASCII. The
                // name is decoded by code page 1251 to prove the Cyrillic is stored in it.
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"windows-1251\"?>", Encoding.ASCII.GetString(bytes));
                Assert.Contains("Иванов Иван Иванович", Encoding.GetEncoding(1251).GetString(bytes));
                var root = xml.Root;
                Assert.Equal("РеестрРасчетныхЛистов|ООО \"Ромашка\"|01|2025|6658000001", string.Join("|", root.Name.LocalName,
                    (string)root.Attribute("Организация"), (string)root.Attribute("ПериодНачисленияМесяц"), (string)root.Attribute("ПериодНачисленияГод"), (string)root.Attribute("ИНН")));
                string Section(XElement slip, string name, string item) => slip.Element(name) == null ? "-" : (string)slip.Element(name).Attribute("Всего") + ":" +
                    string.Join(",", slip.Element(name).Elements(item).Select(e => $"{(string)e.Attribute("Вид")}/{(string)e.Attribute("Описание")}/{(string)e.Attribute("Сумма")}"));
                // Иванов's accruals total 5000 + 30000 + 1500 = 36500, the balance included by
                // IncludeOstDolg. His Оклад description shows "рв: 17", and Петрова's shows the
                // summed 27.
                Assert.Equal(new[]
                {
                    "1|Иванов Иван Иванович|40817810500000000001|1001|Бухгалтерия|Бухгалтер|36500.00:Премия//5000.00,Оклад/рв: 17/30000.00,Долг за предприятием//1500.00|4550.00:НДФЛ//4550.00|20000.00:Выплата//20000.00",
                    "2|Петрова Анна Сергеевна|40817810500000000002|1002|Плановый отдел|Экономист|33000.00:Оклад/рв: 27/33000.00|4290.00:НДФЛ//4290.00|28710.00:Выплата//28710.00"
                }, root.Elements("РасчетныйЛист").Select(slip =>
                {
                    var person = slip.Element("Сотрудник");
                    return string.Join("|", (string)slip.Attribute("Нпп"), (string)person.Element("ФИО"), (string)person.Element("НомерЛицевогоСчета"),
                        (string)person.Element("ТабельныйНомер"), (string)person.Element("Подразделение"), (string)person.Element("Должность"),
                        Section(slip, "Начисления", "Начисление"), Section(slip, "Удержания", "Удержание"), Section(slip, "Выплаты", "Выплачено"));
                }));
            }
        }

        [Fact]
        public void VtbRegistryListsThePersonsWithSalaryInUtf8WithNamesStartingLowerCase()
        {
            using (var home = new CheckHome())
            {
                var (name, bytes, xml, second) = Export(home, "Vtb");

                // The Vtb name holds the INN and the date, with two-digit numbering: 01, then 02.
                Assert.Equal($"PAYSLIP_6658000001_{DateTime.Now:ddMMyyyy}_01.xml", name);
                Assert.EndsWith("_02.xml", second);
                // Bytes EF BB BF are the UTF-8 byte order mark.
                Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, bytes.Take(3));
                Assert.Contains("encoding=\"utf-8\"", Encoding.UTF8.GetString(bytes));
                var root = xml.Root;
                Assert.Equal("payslip|1.0|KZ|6658000001", string.Join("|", root.Name.LocalName, (string)root.Attribute("docVersion"),
                    (string)root.Attribute("senderSystemCode"), (string)root.Element("companyInfo").Element("iNN")));
                string List(XElement slip, string list, string item) => slip.Element(list) == null ? "-" :
                    string.Join(",", slip.Element(list).Elements(item).Select(e => string.Join("/", e.Elements().Select(v => v.Value))));
                // The salary ending each employee part is the CheckPersonSalary answer: 30000 and
                // 25000. Accrual, deduction and payment lists carry the same sums as in the Sber
                // file.
                Assert.Equal(new[]
                {
                    "2025-01-01|2025-01-31|Иван/Иванович/Иванов/Бухгалтерия/Бухгалтер/40817810500000000001/30000.00|5000.00/Премия/2025-01-01/2025-01-31,30000.00/Оклад/2025-01-01/2025-01-31,1500.00/Долг за предприятием/2025-01-01/2025-01-31|4550.00/НДФЛ/2025-01-01/2025-01-31|20000.00/Выплата/true",
                    "2025-01-01|2025-01-31|Анна/Сергеевна/Петрова/Плановый отдел/Экономист/40817810500000000002/25000.00|33000.00/Оклад/2025-01-01/2025-01-31|4290.00/НДФЛ/2025-01-01/2025-01-31|28710.00/Выплата/true"
                }, root.Element("payslipList").Elements("payslip").Select(slip => string.Join("|", (string)slip.Element("startDate"), (string)slip.Element("endDate"),
                    string.Join("/", slip.Element("employee").Elements().Select(e => e.Value)),
                    List(slip, "accrualList", "accrual"), List(slip, "deductionList", "deduction"), List(slip, "paymentList", "payment"))));
            }
        }

        /// <summary>GenerateFiles pages the items by OneFileChecksCount and ends only with a positive count: the dialog lets no other through.</summary>
        [Theory]
        [InlineData("400", "")]
        [InlineData("0", "Значение должно быть больше нуля")]
        [InlineData("сто", "Не удалось определить значение")]
        public void TheDialogAcceptsOnlyAPositiveNumberOfSlipsAFile(string count, string error)
        {
            using (var home = new CheckHome())
            {
                // Only the count and the destination are given. LoadSettings validates the count
                // on loading.
                home.Write("user.cfg", $"[ChecksRegistry]\nDestDirectory={home.Root}\nOneFileChecksCount={count}\n");
                var kz = new KZApp(false);
                var options = new ChecksRegistryDialogVm(kz.GetService<IOptions>(), kz.GetService<ILsList>(), kz.GetService<IScriptService>().GetXMachine());
                options.LoadSettings();

                // A valid count leaves Error null, so it is compared as "".
                Assert.Equal(error, options.Error ?? "");
                Assert.Equal(error.Length == 0, options.ButtonOkIsEnabled);
                var raised = new List<string>();
                options.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
                // Setting a valid count must raise PropertyChanged for ButtonOkIsEnabled and
                // enable the button, whatever the case loaded.
                options.OneFileChecksCount = "1";
                Assert.Contains(nameof(options.ButtonOkIsEnabled), raised);
                Assert.True(options.ButtonOkIsEnabled);
            }
        }
    }
}
