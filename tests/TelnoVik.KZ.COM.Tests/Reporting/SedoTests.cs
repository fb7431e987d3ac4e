/*
 * Tests the SEDO helper's export of insured persons and its check of one row's address options.
 * Rows marked with "*" in a table built in a ReportHome home are exported, with each person's data
 * taken from FSS/Sedo/InsuredPersons.ini. The outcome goes to files in a folder and back into the
 * table's Errors column, rewritten in the table's file.
 */
using System.IO;
using System.Linq;
using TelnoVik.KZ.COM.Forms.PvsoReports;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Reporting
{
    public class SedoTests
    {
        /// <summary>
        /// 1001 is marked, with AdrOut Actual and an old error; 1002 is marked, with a fire date;
        /// 1003 is unmarked.
        /// </summary>
        private const string Persons = "C_FIO;FireDate;AdrOut;Errors\n*1001;;Actual;old text\n*1002;31.12.2024;;\n1003;;;\n";

        private static SedoHelper Helper() => (SedoHelper)new KZFactory().GetSedoHelper();

        /// <summary>
        /// ExportSedoInsuredPersons is this export followed by its report to the user (XsdSimpleChecker.ShowExportResult,
        /// WPF message boxes).
        /// </summary>
        [Fact]
        public void ExportWritesAFilePerMarkedPersonAndClearsTheirErrors()
        {
            using (var home = ReportHome.Create())
            {
                // Unlike Persons, row 1001 has no AdrOut here.
                var table = ReportHome.Table(home, "sedo.txt", "C_FIO;FireDate;AdrOut;Errors\n*1001;;;old text\n*1002;31.12.2024;;\n1003;;;\n");
                var folder = home.PathOf("sedo");

                var result = Helper().ExportSedoInsuredPersonsImpl(table, 1, folder);

                Assert.False(result.IsWarning);
                Assert.EndsWith("InsuredPerson_1_1001.xml", result.Value.XmlFilename);
                // One file per marked row, named with the 1 passed in and the account number; the
                // unmarked 1003 gets none.
                Assert.Equal(new[] { "InsuredPerson_1_1001.xml", "InsuredPerson_1_1002.xml" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Contains("<address kind=\"registration\">", File.ReadAllText(Path.Combine(folder, "InsuredPerson_1_1001.xml")));
                // 1001's old error text is cleared, and the other columns and the unmarked row are
                // unchanged.
                Assert.Equal(new[] { "*1001;;;", "*1002;31.12.2024;;", "1003;;;" }, File.ReadAllLines(table.FileName).Skip(1));
            }
        }

        [Fact]
        public void AnErrorOrWarningOfAMarkedPersonWritesNoFilesAndIsWrittenBackToTheTable()
        {
            using (var home = ReportHome.Create())
            {
                // 1001 is left without address GUIDs, and 1002 gets SNILS 123-456-789 00, which
                // the export rejects.
                home.Write("FSS/Sedo/InsuredPersons.ini", "[1001]\nSnils=112-233-445 95\nAdrAct=г. Москва\n[1002]\nSnils=123-456-789 00\n");
                var table = ReportHome.Table(home, "sedo.txt", Persons);
                var folder = home.PathOf("sedo");

                var result = Helper().ExportSedoInsuredPersonsImpl(table, 1, folder);

                Assert.True(result.IsWarning);
                Assert.Equal("При экспорте были ошибки и предупреждения.", result.Warning);
                // With errors present, no file is written for either marked person.
                Assert.False(Directory.Exists(folder) && Directory.GetFiles(folder).Any());
                var rows = File.ReadAllLines(table.FileName);
                Assert.Equal("*1001;;Actual;Не указан GUID адреса.", rows[1]);
                // 1002's error text is written as a quoted CSV field.
                Assert.StartsWith("*1002;31.12.2024;;\"Неверный СНИЛС 123-456-789 00.", rows[2]);
                Assert.Equal("1003;;;", rows[3]);
            }
        }

        /// <summary>The row's AdrOut and AdrGuidOut, else [pvso] SedoAdrOut and SedoAdrGuidOut.</summary>
        [Theory]
        [InlineData("", 0, "Не указан GUID адреса.")]
        [InlineData("", 1, "")]
        [InlineData("SedoAdrOut=Actual", 1, "Не указан GUID адреса.")]
        [InlineData("SedoAdrGuidOut=None", 0, "")]
        public void CheckOfTheCurrentAccountTakesTheAddressOfTheRowElseOfTheOptions(string options, int rcr, string expected)
        {
            using (var home = ReportHome.Create())
            {
                // Inserts the option right after the [pvso] header; an empty option only adds a
                // blank line.
                home.Write("options.ini", File.ReadAllText(home.PathOf("options.ini")).Replace("[pvso]\n", "[pvso]\n" + options + "\n"));
                var table = ReportHome.Table(home, "sedo.txt", Persons);

                // Traced cases: row 0 has AdrOut Actual and no GUID, so the GUID message; row 1
                // has an empty AdrOut and no options, so nothing; SedoAdrOut=Actual fills row 1's
                // empty AdrOut and brings the message back; SedoAdrGuidOut=None clears it for row
                // 0 despite its Actual.
                Assert.Equal(expected, Helper().CheckSedoInsuredPersonForCurrentLs(table, rcr));
            }
        }
    }
}
