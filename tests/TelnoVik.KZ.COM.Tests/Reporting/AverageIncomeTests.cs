/*
 * Prints average income certificates into a workbook from a semicolon table and checks sheet names
 * and named cells. Printer builds an AverageIncomePrinter directly from the helper's private
 * service fields, read through ReportHome.Field, so the test gets Print's result. The scripts.xml
 * answer supplies the amount in words for R_MAKE_SCRIPT.
 */
using System.Linq;
using TelnoVik.KZ.COM.Reporting.AverageIncomeForEmploymentService;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Reporting
{
    public class AverageIncomeTests
    {
        /// <summary>
        /// PrintAverageIncome reports a failure through a WPF message box; it runs this printer with the helper's services.
        /// </summary>
        private static AverageIncomePrinter Printer()
        {
            // The helper serves only as the holder of the services; its fields are read by name.
            var helper = new KZFactory().GetAverageIncomePrintHelper();
            // A renamed private field breaks the test at this point.
            object Service(string name) => ReportHome.Field(helper, name);
            return new AverageIncomePrinter((global::TelnoVik.KZ.Core.IOptions)Service("_options"),
                                            (global::TelnoVik.KZ.Core.IReferences)Service("_references"),
                                            (global::TelnoVik.KZ.OfficeInterop.IOfficeService)Service("_officeService"),
                                            (XMachineLib.IXMachine)Service("_xMachine"),
                                            (global::TelnoVik.KZ.Core.IScriptService)Service("_scriptService"));
        }

        [Fact]
        public void CertificateSheetIsPrintedForEachMarkedPerson()
        {
            using (var home = ReportHome.Create())
            {
                // The script service answers R_MAKE_SCRIPT with this text, which ends up in
                // brackets after the numeric sum.
                home.Write("scripts.xml", "<scripts><answer name=\"R_MAKE_SCRIPT\"><string>Пятьдесят тысяч рублей 50 копеек</string></answer></scripts>");
                // Only rows starting with an asterisk are printed; the unmarked middle row is
                // skipped. Periods are from-to pairs split on a dash, with an open end or an empty
                // field allowed.
                var table = ReportHome.Table(home, "srz.txt",
                    "FIO;Sum;workPer;birPer;carePer;APer;FCpasport;FCadres;FCstrah_n\n" +
                    "*Иванов Иван Иванович;50000.50;01.02.2015-;-;;10.01.2024-20.01.2024;21|45 08|123456|15.03.2010|ОВД района Арбат|770-001|;" +
                    "\"643 Россия,620014,66 Свердловская обл,,Екатеринбург г,,Ленина ул,5,2,10\";112-233-445 95\n" +
                    "Петрова Анна Сергеевна;1000;;;;;;;\n*Сидоров Сергей;30000;01.03.2020-31.12.2024;;;;;;\n");

                // Print must succeed, and the workbook written during the call is the one opened
                // below.
                var output = ReportHome.NewOutput(home, () => Assert.True(Printer().Print(table, 1).IsSuccess));

                using (var book = ReportHome.Open(output))
                {
                    // One sheet per marked person, numbered in table order with the family name,
                    // followed by the Справка sheet.
                    Assert.Equal(new[] { "1. Иванов", "2. Сидоров", "Справка" }, Enumerable.Range(1, 3).Select(i => book.GetWorksheet(i).Name));
                    // The Справка sheet stays in the book but hidden.
                    Assert.False(book.GetWorksheet(3).Visible);
                    var first = book.GetWorksheet(1);
                    // An open end of the work period prints as н.в., an empty period as an empty
                    // string, and the INN does not come from the table.
                    Assert.Equal(new[] { "Иванов Иван Иванович", "1 февраля 2015", "н.в.", "", "10 января 2024", "Екатеринбург", "10", "6658000001", "15 января 2025" },
                                 new[] { "EmployeeFio1", "PeriodWorkBeg", "PeriodWorkEnd", "PeriodBirBeg", "PeriodWithOutPayBeg", "AdressCity", "AdressFlat", "EnterpriseInn", "ReportDate" }
                                     .Select(first.Text));
                    Assert.Equal("50000 руб. 50 коп. (Пятьдесят тысяч рублей 50 копеек)", first.Text("AverageIncomeSumPropis"));
                    // The second person's closed period prints its end date in words.
                    Assert.Equal("31 декабря 2024", book.GetWorksheet(2).Text("PeriodWorkEnd"));
                }
            }
        }
    }
}
