/*
 * Tests report objects that KZFactory hands to scripts: the NDFL-2 report's division of month
 * incomes and its writing of certificates, the main manager factory's choice of manager per report
 * kind, and the registries given to scripts. Each test runs inside a home from ReportHome.Create
 * and casts the factory's object to its class to reach the members under test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using TelnoVik.KZ.COM.Forms;
using TelnoVik.KZ.COM.Reporting;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Reporting
{
    public class ReportManagersTests
    {
        [Fact]
        public void MonthIncomesOfEveryRecordAreDividedIntoQuartersAndTheYear()
        {
            using (var home = ReportHome.Create())
            {
                // Builds the header Inc13_01 to Inc13_12.
                var months = string.Join(";", Enumerable.Range(1, 12).Select(m => $"Inc13_{m:D2}"));
                // Row 0 has months 1 to 3 at 100, 100 and 100,50 (comma as decimal point) and
                // month 12 at 70000, the rest empty; row 1 has only month 12, at 25000.00.
                var table = ReportHome.Table(home, "ndfl6.txt", $"{months};Inc14_1;Inc14_2;Inc14_3;Inc14_4;Inc15_1;Inc15_2;Inc15_3;Inc15_4\n" +
                                                                "100;100;100,50;;;;;;;;;70000\n;;;;;;;;;;;25000.00\n");

                ((Ndfl2Report)new KZFactory().CreateNdfl2Report()).DivideMonthIncome13To15AllRecords(table);

                // Inc14_n is quarter n: 100 + 100 + 100.50 = 300.50, then 0.00, 0.00 and 70000.00;
                // Inc15_n is the running total: 300.50 three times, then 300.50 + 70000 =
                // 70300.50, each with a point and two decimals.
                Assert.Equal(new[] { "300.50", "0.00", "0.00", "70000.00", "300.50", "300.50", "300.50", "70300.50" },
                             new[] { "14_1", "14_2", "14_3", "14_4", "15_1", "15_2", "15_3", "15_4" }.Select(f => table.TextS("Inc" + f, 0)));
                // With only December filled, quarter 4 and the year total are both 25000.00.
                Assert.Equal(new[] { "25000.00", "25000.00" }, new[] { "Inc14_4", "Inc15_4" }.Select(f => table.TextS(f, 1)));
            }
        }

        [Fact]
        public void CertificatesAreWrittenByMaxSheetsToAFileEach()
        {
            using (var home = ReportHome.Create())
            {
                // One certificate: {0} is its number and {1} the surname.
                const string document = "<Документ КНД=\"1151078\" НомСпр=\"{0}\" ОтчетГод=\"2024\" Признак=\"1\"><СвНА><СвНАЮЛ НаимОрг=\"ООО\"/></СвНА>" +
                                        "<ПолучДох><ФИО Фамилия=\"{1}\"/></ПолучДох></Документ>";
                var xml = home.Write("ndfl/ndfl2.xml", "<?xml version=\"1.0\" encoding=\"windows-1251\"?><Файл ВерсФорм=\"5.06\">" +
                                                       string.Format(document, 1, "Иванов") + string.Format(document, 2, "Петрова") + "</Файл>",
                                     Encoding.GetEncoding(1251));

                ((Ndfl2Report)new KZFactory().CreateNdfl2Report()).Report(xml, "ndfl2.xlt", 1, 1);

                // With the last two arguments both 1, the two certificates go to ndfl2_1.txt and
                // ndfl2_2.txt in the XML's folder.
                Assert.Equal(new[] { "ndfl2_1.txt", "ndfl2_2.txt" }, Directory.GetFiles(home.PathOf("ndfl"), "*.txt").Select(Path.GetFileName).OrderBy(f => f));
                Assert.Contains("Петрова", File.ReadAllText(home.PathOf("ndfl/ndfl2_2.txt")));
            }
        }

        [Theory]
        [InlineData("RSV2017", "Rsv2017MainManager")]
        [InlineData("NdflEnpNoticeAbroad", "EnpNoticeMainManager")]
        [InlineData("Efs1_26", "Efs1MainManager")]
        [InlineData("SzvKorr", "SzvStagMainManager")]
        [InlineData("Fss4DelegateSignedByCulture", "Fss4MainManager")]
        [InlineData("Fl050_2019", "Adv1v2019MainManager")]
        [InlineData("Demo3v1", "Demo3MiddleMainManager")]
        public void ReportKindGetsItsMainManager(string kind, string manager)
        {
            using (ReportHome.Create())
            {
                var factory = (MainManagersFactory)new KZFactory().CreateMainManagersFactory();

                // The manager is matched by class name only.
                Assert.Equal(manager, factory.CreateMainManager(kind).GetType().Name);
            }
        }

        [Theory]
        [InlineData("Rsv2099")]
        [InlineData("99")]
        public void UnknownReportKindIsRefused(string kind)
        {
            using (ReportHome.Create())
            {
                var factory = (MainManagersFactory)new KZFactory().CreateMainManagersFactory();

                // An unknown kind, whether a name or a number, raises ArgumentException.
                Assert.Throws<ArgumentException>(() => factory.CreateMainManager(kind));
            }
        }

        [Fact]
        public void RegistriesAreHandedToScripts()
        {
            using (ReportHome.Create())
            {
                var kz = new KZFactory();

                Assert.NotNull(((global::TelnoVik.KZ.Core.ELNRegistry.ELNRegistryS)kz.GetELNRegistry()).Registry);
                Assert.NotNull(((global::TelnoVik.KZ.Core.Pvso.FssBenefitRegistryS)kz.GetFssBenefitRegistry()).Registry.GetBenefitLogic());
            }
        }
    }
}
