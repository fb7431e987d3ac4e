/*
 * Drives the EGISSO steps of the manager the factory creates by calling its private methods
 * through ReportHome.Call. DeserializeTable turns a text table into records, MakeFufImpl builds
 * the document for the marked rows with an OSZ code, and ReferenceUpdate merges items read by
 * EgissoReferenceConverter into a table. Results come back wrapped: ReportHome.Value unwraps a
 * success, and an Error property holds the failure text. The serialized document is checked for
 * encoding, namespace prefixes and value formats.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Reporting.Egisso;
using TelnoVik.KZ.Common.XmlSerialization;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Reporting
{
    /// <summary>
    /// MakeFuf reports a failure, SerializeFuf its result, and FillReference asks for the file through WPF windows; their
    /// steps are called here on the manager the factory creates.
    /// </summary>
    public class EgissoTests
    {
        /// <summary>
        /// Input column names, in the order each row gives its values.
        /// </summary>
        private const string Header = "FCf;FCi;FCo;FCpol;FCstrah_n;FCdata_r;summ;catGuid;mszGuid;decisDate;dateStart;dateFinish\n";
        /// <summary>
        /// Category and MSZ ids differ only in the first character; the reference test swaps them
        /// to make an item that matches no row.
        /// </summary>
        private const string Cat = "0c5b2444-70a0-4932-980c-b4dc0d3f02b5";
        private const string Msz = "1c5b2444-70a0-4932-980c-b4dc0d3f02b5";

        /// <summary>
        /// Only the second row is marked with an asterisk; gender is given as М or ж.
        /// </summary>
        private static readonly string Rows =
            $"Иванов;Иван;Иванович;М;112-233-445 95;12.05.1980;1000.50;{Cat};{Msz};01.01.2025;01.01.2025;31.12.2025\n" +
            $"*Петрова;Анна;;ж;123-456-789 64;01.02.1990;200;{Cat};{Msz};10.01.2025;01.02.2025;31.12.2025\n";

        private static EgissoManager Manager() => (EgissoManager)new KZFactory().CreateEgissoManager();

        /// <summary>
        /// DeserializeTable is static, so no instance is passed.
        /// </summary>
        private static object Records(object table) => ReportHome.Call(typeof(EgissoManager), null, "DeserializeTable", table);

        /// <summary>
        /// The table text goes through DeserializeTable, and the unwrapped records go with OSZ code
        /// 6600 to MakeFufImpl on a fresh manager.
        /// </summary>
        private static EgissoFuf Fuf(TestKzHome home, string rows) =>
            (EgissoFuf)ReportHome.Value(ReportHome.Call(typeof(EgissoManager), Manager(), "MakeFufImpl",
                                                        ReportHome.Value(Records(ReportHome.Table(home, "egisso.txt", Header + rows))), "6600"));

        [Fact]
        public void FufHasAPaymentForEachMarkedRow()
        {
            using (var home = ReportHome.Create())
            {
                // The added row has a bad GUID but is unmarked, so it is neither parsed nor turned
                // into a payment.
                var fuf = Fuf(home, Rows + "Сидоров;Сергей;;М;;;1;не guid;;;;\n");

                var payment = fuf.EgissoPackage.PackagePayments.Payments.Single();
                // Lower-case ж maps to Female, an empty patronymic to null, and the SNILS keeps
                // only its digits.
                Assert.Equal(new[] { "Петрова", "Анна", null, "Female", "12345678964" },
                             new[] { payment.PersonData.FamilyName, payment.PersonData.FirstName, payment.PersonData.Patronymic,
                                     payment.PersonData.Gender, payment.PersonData.SNILS });
                Assert.Equal(200, payment.AssignmentInfo.MonetaryForm.Amount);
                // StartDate comes from dateStart, not from decisDate.
                Assert.Equal(new DateTime(2025, 2, 1), payment.StartDate);
                Assert.Equal(Msz, payment.MszGuid);
                Assert.Equal("6600", payment.OszCode);
            }
        }

        [Fact]
        public void RowThatDoesNotParseFailsWithItsNumber()
        {
            using (var home = ReportHome.Create())
            {
                // The same bad row, now marked, fails the whole table.
                var result = Records(ReportHome.Table(home, "egisso.txt", Header + Rows + "*Сидоров;Сергей;;М;;;1;не guid;;;;\n"));

                // Data rows count from 1 after the header, so the third data row is reported as 3.
                Assert.StartsWith("Ошибка при обработке строки:3\n", (string)result.GetType().GetProperty("Error").GetValue(result));
            }
        }

        [Fact]
        public void FufXmlHasTheRegisterPrefixesDatesAndAmount()
        {
            using (var home = ReportHome.Create())
            {
                var fuf = Fuf(home, Rows);
                var path = home.PathOf("egisso.xml");
                var namespaces = new XmlSerializerNamespaces();
                // Prefix table read by reflection from EgissoFufConst; its keys are namespaces and
                // its values prefixes, so they are added reversed, prefix first.
                var prefixes = (Dictionary<string, string>)typeof(EgissoFuf).Assembly
                    .GetType("TelnoVik.KZ.COM.Reporting.Egisso.EgissoFufConst").GetField("NamespacePrefix").GetValue(null);
                foreach (var prefix in prefixes)
                    namespaces.Add(prefix.Value, prefix.Key);

                // Written in Windows-1251, so it is read back with that code page.
                GenericSerializer.CreateSerializer<EgissoFuf>(null, null, SerializeEncoding.Encoding1251, AppendXmlDeclaration.Yes, namespaces)
                                 .WriteFile(fuf, path);

                var text = File.ReadAllText(path, Encoding.GetEncoding(1251));
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"windows-1251\"?>", text);
                // The data element carries the ns26 prefix from the table.
                Assert.Contains("<ns26:data ", text);
                var fact = XElement.Parse(text).Descendants().Single(e => e.Name.LocalName == "fact");
                string Value(string name) => fact.Descendants().Single(e => e.Name.LocalName == name).Value;
                // The amount is written with a comma and two decimals.
                Assert.Equal("200,00", Value("amount"));
                Assert.Equal("Петрова", Value("FamilyName"));
                // Dates are checked by prefix only, so any time part after them is allowed.
                Assert.StartsWith("1990-02-01", Value("BirthDate"));
                Assert.StartsWith("2025-01-10", Value("decision_date"));
                // SNILS sits in the person info namespace, not in the payment's own.
                Assert.Equal("urn://egisso-ru/types/prsn-info/1.0.3", fact.Descendants().Single(e => e.Name.LocalName == "SNILS").Name.NamespaceName);
            }
        }

        private static Type ConverterType => typeof(EgissoFuf).Assembly.GetType("TelnoVik.KZ.COM.Reporting.Egisso.EgissoReferenceConverter");

        /// <summary>
        /// The converter is made through its non-public constructor; ReadReference gets the path of
        /// a CSV file written in Windows-1251.
        /// </summary>
        private static object ReadReference(TestKzHome home, string csv) =>
            ReportHome.Call(ConverterType, Activator.CreateInstance(ConverterType, true), "ReadReference",
                            home.Write("ref.csv", csv, Encoding.GetEncoding(1251)));

        [Fact]
        public void ReferenceFromCsvUpdatesTheTableAndAppendsNewItems()
        {
            using (var home = ReportHome.Create())
            {
                // One row whose MSZ id matches the first CSV item.
                var table = ReportHome.Table(home, "msz.txt", $"MszGuid;MszName;CatGuid;CatName\n{Msz};Старое;{Cat};Категория\n");
                // Ten columns; the second item's MSZ id is the category id, so it matches no row.
                var items = ReportHome.Value(ReadReference(home,
                    "№;Код;Идентификатор ЛМСЗ;Наименование ЛМСЗ;Идентификатор локальной категории;Наименование локальной категории;a;b;c;d\n" +
                    $"1;01;{Msz};Пособие;{Cat};Категория;;;;\n2;02;{Cat};Выплата;{Msz};Другая;;;;\n"));

                // Matching rows are updated in place and unmatched items appended; the result text
                // counts both.
                var result = ReportHome.Call(typeof(EgissoManager), Manager(), "ReferenceUpdate", items, table);

                Assert.Equal("Добавили строк:1\nОбновили данные в 1 строке", ReportHome.Value(result));
                // Row 0 takes the new name from the CSV, and row 1 is the appended item.
                Assert.Equal(new[] { "Пособие", "Выплата" }, new[] { 0, 1 }.Select(r => table.TextS("MszName", r)));
                Assert.Equal("Другая", table.TextS("CatName", 1));
            }
        }

        [Fact]
        public void ReferenceWithTooFewColumnsIsRefused()
        {
            using (var home = ReportHome.Create())
            {
                // Four columns are refused, since the reader needs at least ten.
                var result = ReadReference(home, "Идентификатор ЛМСЗ;Наименование ЛМСЗ;Идентификатор локальной категории;Наименование локальной категории\n");

                Assert.Equal("Неверное количество столбцов:4. Ожидалось минимум:10", result.GetType().GetProperty("Error").GetValue(result));
            }
        }
    }
}
