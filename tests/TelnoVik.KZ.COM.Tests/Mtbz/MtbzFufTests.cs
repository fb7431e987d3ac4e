/*
 * Fills the two documents an MtbzManager from the factory creates and writes them with
 * GenericSerializer using SerializeFuf's settings, then reads the XML back to check element names,
 * order and value formats. The full document goes under an Exchange root in its namespace, the
 * simplified one under an Описание root with no namespace. Each test writes into its own
 * TestKzHome and disposes it at the end.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Mtbz;
using TelnoVik.KZ.Common.XmlSerialization;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Mtbz
{
    /// <summary>
    /// The documents a script fills through MtbzManager.CreateFuf / CreateSimplifiedFuf, written as SerializeFuf writes
    /// them (SerializeFuf itself ends in a WPF message box).
    /// </summary>
    public class MtbzFufTests
    {
        /// <summary>
        /// Namespace of the Exchange document; every element read back below is qualified with it.
        /// </summary>
        private static readonly XNamespace Ns = "http://exchange.example/ahd_salary";
        /// <summary>
        /// Schema instance namespace, needed to read the nil attribute.
        /// </summary>
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        [Fact]
        public void TheFufIsWrittenAsAnExchangeDocument()
        {
            using (var home = new TestKzHome())
            {
                var fuf = (MtbzFuf)((MtbzManager)new KZFactory().CreateMtbzManager()).CreateFuf();
                // The first accrual gets a date; the second gets only an id, so its date keeps
                // DateTime's default.
                var accrual = fuf.Accruals.AddNew();
                accrual.UID_Sot = "s1";
                accrual.Summ = 30000.5;
                accrual.Date = new DateTime(2025, 1, 31);
                // The second accrual is added through AddNew and filled only through its returned
                // object.
                fuf.Accruals.AddNew().UID_Sot = "s2";
                var employee = fuf.Employees.AddNew();
                employee.UID_Sot = "s1";
                employee.DateBirth = new DateTime(1980, 5, 6);
                // MinValue is written as an element marked nil, not as a date.
                employee.DateEnd = DateTime.MinValue;
                // The enum value is written as the Russian word, not as the enum name.
                employee.Sex = Sex.Female;
                // Position and Subdivision are set through their existing objects, with no AddNew.
                employee.Position.Name = "Бухгалтер";
                employee.Subdivision.UID = "d1";
                fuf.Subdivisions.AddNew().UID = "d1";
                fuf.FOTs.AddNew().KFO = 4;
                fuf.StatePositions.AddNew().Date = new DateTime(2025, 1, 1);
                var file = home.PathOf("fuf.xml");

                // Root name, namespace, encoding and declaration as SerializeFuf uses them.
                GenericSerializer.CreateSerializer<MtbzFuf>("Exchange", "http://exchange.example/ahd_salary",
                    SerializeEncoding.Default, AppendXmlDeclaration.Yes, null).WriteFile(fuf, file);

                var root = XDocument.Load(file).Root;
                Assert.Equal(Ns + "Exchange", root.Name);
                // The collections come out in this fixed order, not in the order the test filled
                // them.
                Assert.Equal(new[] { "Subdivisions", "Employees", "Accruals", "FOTs", "StatePositions" }, root.Elements().Select(e => e.Name.LocalName));
                // Dates are written as date only, and the unset second accrual writes DateTime's
                // default date instead of being left out.
                Assert.Equal(new[] { "2025-01-31", "0001-01-01" }, root.Descendants(Ns + "Accrual").Select(a => (string)a.Element(Ns + "Date")));
                var written = root.Element(Ns + "Employees").Element(Ns + "Employee");
                Assert.Equal("1980-05-06", (string)written.Element(Ns + "DateBirth"));
                Assert.Equal("true", (string)written.Element(Ns + "DateEnd").Attribute(Xsi + "nil"));
                Assert.Equal("Женский", (string)written.Element(Ns + "Sex"));
                Assert.Equal("Бухгалтер", (string)written.Element(Ns + "Position").Element(Ns + "Name"));
                Assert.Equal("d1", (string)written.Element(Ns + "Subdivision").Element(Ns + "UID"));
                Assert.Equal("d1", (string)root.Element(Ns + "Subdivisions").Element(Ns + "Subdivision").Element(Ns + "UID"));
                Assert.Equal("4", (string)root.Element(Ns + "FOTs").Element(Ns + "FOT").Element(Ns + "KFO"));
                Assert.Equal("2025-01-01", (string)root.Element(Ns + "StatePositions").Element(Ns + "StatePosition").Element(Ns + "Date"));
            }
        }

        [Fact]
        public void TheSimplifiedFufIsWrittenAsADescription()
        {
            using (var home = new TestKzHome())
            {
                var fuf = (MtbzSimplifiedFuf)((MtbzManager)new KZFactory().CreateMtbzManager()).CreateSimplifiedFuf();
                // The export date carries a time, which the attribute keeps.
                fuf.ExportDate = new DateTime(2025, 2, 3, 10, 20, 30);
                var accrual = fuf.AddNew();
                accrual.Sotrudnik = "Иванов";
                accrual.DateNach = new DateTime(2025, 1, 31);
                accrual.Sum = 100.25;
                fuf.AddNew().Sotrudnik = "Петров";
                var file = home.PathOf("fuf.xml");

                // A null namespace leaves the root and its children unqualified.
                GenericSerializer.CreateSerializer<MtbzSimplifiedFuf>("Описание", null,
                    SerializeEncoding.Default, AppendXmlDeclaration.Yes, null).WriteFile(fuf, file);

                var root = XDocument.Load(file).Root;
                Assert.Equal(XName.Get("Описание"), root.Name);
                // Dates in this document use a day.month.year form with time, not the XML date
                // format.
                Assert.Equal("03.02.2025 10:20:30", (string)root.Attribute("ДатаВыгрузки"));
                // The accounting type attribute comes from the document type, not from the test.
                Assert.Equal("УчетЗарплаты", (string)root.Attribute("ТипУчета"));
                var accruals = root.Elements("НачислениеСотрудника").ToList();
                Assert.Equal(new[] { "Иванов", "Петров" }, accruals.Select(a => (string)a.Element("Сотрудник")));
                // A date with no time is still written with a time part, the hour without a
                // leading zero.
                Assert.Equal("31.01.2025 0:00:00", (string)accruals[0].Element("Период"));
                // The sum uses a dot as decimal separator.
                Assert.Equal("100.25", (string)accruals[0].Element("Результат"));
            }
        }
    }
}
