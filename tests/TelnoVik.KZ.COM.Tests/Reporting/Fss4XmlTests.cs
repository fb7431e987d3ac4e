/*
 * Reads a 4-FSS XML report into the shipped Excel template through XmlReceiver and writes filled
 * sheets back to XML through XmlTransfer's private writers, checking cells and attributes on both
 * sides. Receive sets up ParamsFss4 the way a script does and returns the path of the workbook
 * written; its addOrReplace is 2 for a fresh template and 1 to add into an existing workbook.
 * Transfer sets XmlTransfer's private fields by reflection and calls the writers in document order
 * into one F4REPORT element.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Forms.FSS4;
using TelnoVik.KZ.OfficeInterop;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Reporting
{
    public class Fss4XmlTests
    {
        /// <summary>
        /// Report in the FSS namespace: a TITLE with attributes and an F4INFO with totals and two
        /// payment orders.
        /// </summary>
        private const string Report =
            "<?xml version=\"1.0\" encoding=\"windows-1251\"?>\n<F4REPORT xmlns=\"http://fz122.fss.ru\">\n" +
            "<TITLE REG_NUM=\"6601234567\" KPS_NUM=\"66011\" YEAR_NUM=\"2025\" QUART_NUM=\"03\" NAME=\"ООО Ромашка\" INN=\"006658000001\" " +
            "KPP=\"665801001\" OKVED=\"85.11\" T1R1C2=\"12\" T1R4C2=\"1\" CEO=\"Сидорова М.П.\" CRE_DATE=\"2025-04-15\" BO_IF=\"1\"/>\n" +
            "<F4INFO NC=\"1500\" NC1=\"500\" T1R3C2=\"300000.00\" C1=\"100000\" T1R5C2=\"20000\" RATE_MIS=\"0.2\" RATE_DEC=\"0\" RATE_INC=\"0\" " +
            "T7R19C1=\"600\" T7R40C1=\"100\" T6R3C2=\"2500.50\" M1=\"2\" M2=\"1\" M3=\"4\" M5=\"3\">\n" +
            "<PAYM_ORDER NUM=\"101\" DT=\"2025-02-14\" SUM=\"200.00\"/><PAYM_ORDER NUM=\"205\" DT=\"2025-03-14\" SUM=\"300.50\"/></F4INFO>\n</F4REPORT>";

        /// <summary>Reads the report into the shipped 4-FSS template as a script does and gives the workbook written.</summary>
        private static string Receive(TestKzHome home, string workbook, int addOrReplace, string report = Report)
        {
            var kz = new KZFactory();
            // Created by assembly and type name, as scripts do.
            var p = (ParamsFss4)kz.CreateObject("TelnoVik.KZ.COM.dll", "TelnoVik.KZ.COM.Forms.FSS4.ParamsFss4");
            // Written in Windows-1251 to match the encoding in the XML declaration.
            p.XmlFileName = home.Write("f4.xml", report, Encoding.GetEncoding(1251));
            p.XmlAddOrReplace = addOrReplace;
            p.XmlDataOrg = 1;
            // Transfer sets the same AbsMesEnd.
            p.AbsMesEnd = 423;
            var receiver = (XmlReceiver)((Fss4Factory)kz.CreateFss4Factory()).CreateXmlReceiverFss4();
            // A null workbook means the template in the home's ZPL folder.
            return ReportHome.NewOutput(home, () => receiver.Initial(workbook ?? home.PathOf("ZPL/FSS4/Fss4Form2017.xlt"), p));
        }

        [Fact]
        public void ReceiverWritesTheReportIntoTheWorkbook()
        {
            using (var home = ReportHome.Create())
            using (var book = ReportHome.Open(Receive(home, null, 2)))
            {
                var title = book.GetWorksheet(1);
                // REG_NUM is spread one digit per cell across ten cells of row 10.
                Assert.Equal("6601234567", title.GetStringFromCellArray(10, new[] { "AC", "AF", "AI", "AL", "AO", "AR", "AU", "AX", "BA", "BD" }));
                // T1R1C2 of 12 is written zero-padded to six cells.
                Assert.Equal("000012", title.GetStringFromCellArray(47, new[] { "AK", "AN", "AQ", "AT", "AW", "AZ" }));
                Assert.Equal("ООО Ромашка", title.Text("A23"));
                Assert.Equal("15.04.2025", book.GetWorksheet(2).Text("BS38"));
                // 301500 equals T1R3C2 of 300000 plus NC of 1500, while BC18 holds T1R3C2 alone.
                Assert.Equal(301500, book.GetWorksheet(2).Range("BC16").NumericValue);
                Assert.Equal(300000, book.GetWorksheet(2).Range("BC18").NumericValue);
                // 500 matches NC1 of the report.
                Assert.Equal(500, book.GetWorksheet(4).Range("CU13").NumericValue);
                var orders = book.GetWorksheet(8);
                // Each payment order fills a row from row 10 down: date, number, sum, then a
                // fourth column.
                Assert.Equal(new[] { "14.02.2025", "101", "200", "2" }, new[] { "A10", "B10", "C10", "D10" }.Select(orders.Text));
                // Sums are written without trailing zeros.
                Assert.Equal("300.5", orders.Text("C11"));
            }
        }

        /// <summary>An OKVED code of a group (01.1) has a last part of one digit.</summary>
        [Fact]
        public void ReceiverWritesAShortOkvedAsItIs()
        {
            using (var home = ReportHome.Create())
            using (var book = ReportHome.Open(Receive(home, null, 2, Report.Replace("OKVED=\"85.11\"", "OKVED=\"01.1\""))))
                Assert.Equal("011", book.GetWorksheet(1).GetStringFromCellArray(26, new[] { "CM", "CP", "CV", "CY", "DE", "DH" }));
        }

        [Fact]
        public void ReceiverInAddModeAddsToTheWorkbookAndAppendsTheOrders()
        {
            using (var home = ReportHome.Create())
            {
                // The first pass fills a fresh template; the second reads the same report into
                // that workbook.
                var first = Receive(home, null, 2);
                using (var book = ReportHome.Open(Receive(home, first, 1)))
                {
                    Assert.Equal(3000, book.GetWorksheet(2).Range("BC17").NumericValue);
                    // T1R1C2 of 12 added twice gives 24, zero-padded to six cells.
                    Assert.Equal("000024", book.GetWorksheet(1).GetStringFromCellArray(47, new[] { "AK", "AN", "AQ", "AT", "AW", "AZ" }));
                    // Orders of the second pass follow those of the first, and row 14 stays empty.
                    Assert.Equal(new[] { "101", "205", "101", "205", "" }, new[] { 10, 11, 12, 13, 14 }.Select(r => book.GetWorksheet(8).Text("B" + r)));
                }
            }
        }

        [Fact]
        public void TransferWritersWriteBackWhatTheReceiverRead()
        {
            using (var home = ReportHome.Create())
            using (var book = ReportHome.Open(Receive(home, null, 2)))
            {
                // Sheets 10 and 3 are filled by hand, because the report holds nothing for them.
                var ske = book.GetWorksheet(10);
                ske.SetCellValue("A6", "85.11");
                ske.SetCellValue("F6", 1);
                ske.SetCellValue("K6", 0.2);
                ske.SetCellValue("Z6", 3000);
                var dogovor = book.GetWorksheet(3);
                dogovor.SetCellValue("A17", 1);
                dogovor.SetCellValue("F17", "6609999999");
                dogovor.SetCellValue("AS17", 3);

                // Reads the sheets back through the private writers.
                var xml = Transfer(book);

                XNamespace ns = "http://fz122.fss.ru";
                var titleAttrs = xml.Element(ns + "TITLE").Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
                Assert.Equal("6601234567", titleAttrs["REG_NUM"]);
                // The INN loses its two leading zeros.
                Assert.Equal("6658000001", titleAttrs["INN"]);
                Assert.Equal("12", titleAttrs["T1R1C2"]);
                Assert.Equal("2025-04-15", titleAttrs["CRE_DATE"]);
                Assert.Equal("85.11", titleAttrs["OKVED"]);
                var info = xml.Element(ns + "F4INFO");
                // Money attributes get two decimals, while the rate keeps its own form.
                Assert.Equal(new[] { "1500.00", "300000.00", "0.2", "600.00" },
                             new[] { "NC", "T1R3C2", "RATE_MIS", "T7R19C1" }.Select(a => (string)info.Attribute(a)));
                Assert.Equal(new[] { "2", "1", "4", "3" }, new[] { "M1", "M2", "M3", "M5" }.Select(a => (string)info.Attribute(a)));
                Assert.Equal(new[] { "101 2025-02-14 200.00", "205 2025-03-14 300.50" },
                             info.Elements(ns + "PAYM_ORDER").Select(o => $"{o.Attribute("NUM").Value} {o.Attribute("DT").Value} {o.Attribute("SUM").Value}"));
                Assert.Equal("0.2", xml.Element(ns + "F4DECODE").Attribute("RATE_MIS").Value);
                Assert.Equal("3000.00", xml.Element(ns + "F4DECODE").Attribute("FOT").Value);
                // One F4DOGOV for the one filled row.
                Assert.Equal("6609999999 3", string.Join(" ", xml.Elements(ns + "F4DOGOV").Select(d => d.Attribute("REG_NUM_P").Value + " " + d.Attribute("WRK_P").Value)));
            }
        }

        /// <summary>
        /// The writers of XmlTransfer.Initial for the old form (Initial itself asks for the folder and reports through WPF
        /// windows): TITLE, F4INFO, F4DECODE and F4DOGOV under F4REPORT, as CreateDocument writes them.
        /// </summary>
        private static XElement Transfer(IWorkbook book)
        {
            var kz = new KZFactory();
            var transfer = (XmlTransfer)((Fss4Factory)kz.CreateFss4Factory()).CreateXmlTransferFss4();
            var p = (ParamsFss4)kz.CreateObject("TelnoVik.KZ.COM.dll", "TelnoVik.KZ.COM.Forms.FSS4.ParamsFss4");
            p.AbsMesEnd = 423;
            // Initial is not called, so the fields it would set are set directly.
            ReportHome.SetField(transfer, "_param", p);
            ReportHome.SetField(transfer, "_options", new KZApp(true).GetService<global::TelnoVik.KZ.Core.IOptions>());
            var text = new StringWriter();
            using (var xml = new XmlTextWriter(text))
            {
                xml.WriteStartElement("F4REPORT");
                // Written as a plain attribute, xmlns puts F4REPORT and its unprefixed children in
                // the FSS namespace once parsed.
                xml.WriteAttributeString("xmlns", "http://fz122.fss.ru");
                // Title takes an extra XmlAttributes argument; the writers are called in the order
                // the document lists them.
                ReportHome.Call(typeof(XmlTransfer), transfer, "Title", book, xml, new XmlAttributes());
                ReportHome.Call(typeof(XmlTransfer), transfer, "F4Info", book, xml);
                ReportHome.Call(typeof(XmlTransfer), transfer, "Ske", book, xml);
                ReportHome.Call(typeof(XmlTransfer), transfer, "Dogovor", book, xml);
                xml.WriteEndElement();
            }
            // Parsed back so the test can read elements and attributes with the FSS namespace.
            return XElement.Parse(text.ToString());
        }
    }
}
