/*
 * Checks the printed reports of the PVSO print helper against a home folder filled by
 * ReportHome.Create. It covers disability claims for children, funeral cost claims with their
 * saved copy and inventory, claims read from an XML rowset, and insurer information per person.
 * Most tests build a table file from a semicolon-separated constant whose marked rows start with
 * "*", run one print through a fresh helper, and open the workbook it wrote to read cells by
 * address or defined name. Which document a print produces is chosen through the KZ_SELECT
 * variable, which Choosing sets for the length of one call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TelnoVik.KZ.COM.Forms.PvsoReports;
using TelnoVik.KZ.Fss.Pvso.ComVisibleData;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Reporting
{
    public class PvsoTests
    {
        /// <summary>
        /// Rows 1 and 3 are marked and both belong to account 1001, so they make the two claim
        /// blocks, while row 2 (1002) is unmarked and must not appear. The first birth date,
        /// 05.03.2015, is printed as 05-03-2015, while the second, 5.3.2015, comes out as written.
        /// </summary>
        private const string Children =
            "C_FIO;FCf;FCi;FCo;FCstrah_n;KindRel;Period;DniInvDet;SrdInvDet;SumInvDet;SvDetInv;ChildFam;ChildNam;ChildOtc;ChildSnl;ChildBd;Month;Year\n" +
            "*1001;Иванов;Иван;Иванович;11223344595;отец;01.2025;4;2500.50;10002.00;3020.60;Иванова;Мария;Ивановна;12345678964;05.03.2015;01;2025\n" +
            "1002;Петрова;Анна;Сергеевна;12345678964;мать;01.2025;2;1800;3600;1087.20;Петров;Олег;Игоревич;11223344595;01.02.2018;01;2025\n" +
            "*1001;Иванов;Иван;Иванович;11223344595;отец;02.2025;12;2500.50;30006.00;9061.81;Иванова;Мария;Ивановна;12345678964;5.3.2015;02;2025\n";

        /// <summary>
        /// Row 2 has no deceased SNILS and a zero sum, and the claim leaves that sum's cell blank.
        /// </summary>
        private const string Funeral =
            "C_FIO;F;I;O;SNILS;StatRel;DeadF;DeadI;DeadO;DeadSnils;StatStrah;SumFuneral\n" +
            "1001;Иванов;Иван;Иванович;11223344595;сын;Иванов;Пётр;Ильич;98765432100;пенсионер;8370.13\n" +
            "1002;Петрова;Анна;Сергеевна;12345678964;дочь;Сидоров;Сергей;Павлович;;пенсионер;0\n";

        /// <summary>
        /// Each call builds a new helper from a new KZFactory.
        /// </summary>
        private static PvsoPrintHelper Helper() => (PvsoPrintHelper)new KZFactory().GetPvsoPrintHelper();

        /// <summary>The user's choice in the select box of what to print.</summary>
        private static T Choosing<T>(string choice, Func<T> job)
        {
            // Several choices are joined by ";", as in the funeral test.
            Environment.SetEnvironmentVariable("KZ_SELECT", choice);
            try
            {
                return job();
            }
            finally
            {
                // Runs even when the job throws, so a later test does not inherit the choice.
                Environment.SetEnvironmentVariable("KZ_SELECT", null);
            }
        }

        [Fact]
        public void DisabledChildrenClaimHasABlockPerMarkedRowAndTheTotals()
        {
            using (var home = ReportHome.Create())
            {
                var table = ReportHome.Table(home, "children.txt", Children);

                // NewOutput fails unless the print adds exactly one workbook under out.
                using (var book = ReportHome.Open(ReportHome.NewOutput(home, () => Helper().PrintDisabledChildrenClaims(table, 1))))
                {
                    var sheet = book.GetWorksheet(1);
                    Assert.Equal("Заявление", sheet.Name);
                    // The cells are the block number, the surname, SNILS 11223344595 printed as
                    // 112-233-445 95, the birth date, days 4 padded to " 4", then the second
                    // block's number 2, its birth date and its 12 days.
                    Assert.Equal(new[] { "1", "Иванов", "112-233-445 95", "05-03-2015", " 4", "2", "5.3.2015", "12" },
                                 new[] { "K28", "K30", "K36", "K50", "K58", "K64", "K86", "K94" }.Select(sheet.Text));
                    // The total adds SumInvDet and SvDetInv of the marked rows only: 10002.00 +
                    // 30006.00 + 3020.60 + 9061.81 = 52090.41, split into a rubles cell and a
                    // kopecks cell; the unmarked 3600 and 1087.20 are left out.
                    Assert.Equal("52090.41", sheet.Text("TotalSumRub").Trim() + "." + sheet.Text("TotalSumKop"));
                    // The tax total is SvDetInv alone: 3020.60 + 9061.81 = 12082.41.
                    Assert.Equal("12082.41", sheet.Text("TotalSumTaxRub").Trim() + "." + sheet.Text("TotalSumTaxKop"));
                    // Both marked rows are account 1001 and the count is 1, right-aligned in three
                    // characters.
                    Assert.Equal("  1", sheet.Text("CountGetters"));
                    // With two blocks the totals land on row 101.
                    Assert.Equal(101, sheet.Range("TotalSumRub").FirstRow);
                    // The number comes from ФССНОМ of enterprise [1] and the phone from ПИЛФССТЕЛ;
                    // spaces are removed before comparing, so only the characters and their order
                    // are checked.
                    Assert.Equal("6601234567", sheet.Text("EMPL_REG_NO"));
                    Assert.Equal("+7(343)123-45-67", sheet.Text("InsurerPhone").Replace(" ", ""));
                }
            }
        }

        [Fact]
        public void FuneralClaimIsSavedItsPathKeptAndTheInventoryReadFromIt()
        {
            using (var home = ReportHome.Create())
            {
                var table = ReportHome.Table(home, "funeral.txt", Funeral);
                // Printed with no KZ_SELECT choice, the claim is found saved under
                // ZPL/T_FSSTBL/REPORTS rather than under out.
                Helper().PrintFuneralCostsClaims(table, 1, "");
                var saved = Directory.GetFiles(home.PathOf("ZPL/T_FSSTBL/REPORTS")).Single();
                // The saved file's path relative to ZPL/T_FSSTBL, with a backslash, is kept in the
                // table's key-value collections under __AdditionalFiles/xls; the next checks also
                // find it in the collections file on disk.
                var kept = table.GetKeyValueCollections(true).GetValue("__AdditionalFiles/xls");
                Assert.Equal("REPORTS\\" + Path.GetFileName(saved), kept);
                Assert.Contains(kept, File.ReadAllText(table.CollectionsFileName));
                using (var book = ReportHome.Open(saved))
                {
                    var sheet = book.GetWorksheet(1);
                    // Blocks are numbered "1." and "2."; the sum 8370.13 shows as 8370 in the
                    // rubles cell, and Петрова's zero sum prints empty.
                    Assert.Equal(new[] { "1.", "Иванов", "8370", "2.", "Петрова", "" },
                                 new[] { "K20", "K37", "K55", "K57", "K74", "K92" }.Select(a => sheet.Text(a).Trim()));
                    Assert.Equal(94, sheet.Range("TotalSumRub").FirstRow);
                }

                // Changes row 0's surname in the table only, so an inventory still showing Иванов
                // proves it is read from the saved claim, not from the table.
                table.STextS("F", 0, "Другой", 1);
                var inventory = Choosing("Заявление;Опись документов",
                                         () => ReportHome.NewOutput(home, () => Helper().PrintFuneralCostsClaims(table, 1, "")));

                // The second print leaves REPORTS with one file.
                Assert.Single(Directory.GetFiles(home.PathOf("ZPL/T_FSSTBL/REPORTS")));
                using (var book = ReportHome.Open(inventory))
                {
                    var sheet = book.GetWorksheet(1);
                    // Each person's entry starts eight rows below the last (22, 30); the values at
                    // AT22 and BW23 belong to the first entry.
                    Assert.Equal(new[] { "1", "Фамилия: Иванов", "09", "Справка о смерти", "2", "Фамилия: Петрова" },
                                 new[] { "A22", "I22", "AT22", "BW23", "A30", "I30" }.Select(sheet.Text));
                }
            }
        }

        [Fact]
        public void InventoryKeepsTheRowsBelowItsEntries()
        {
            using (var home = ReportHome.Create())
            {
                var table = ReportHome.Table(home, "children.txt", Children);

                // Only the inventory is chosen, printed from the children table.
                var output = Choosing("Опись документов", () => ReportHome.NewOutput(home, () => Helper().PrintDisabledChildrenClaims(table, 1)));

                using (var book = ReportHome.Open(output))
                {
                    var sheet = book.GetWorksheet(1);
                    // The two marked rows give entries at rows 22 and 30, row 38 stays empty, and
                    // the signature rows remain below them.
                    Assert.Equal(new[] { "Фамилия: Иванов", "Фамилия: Иванов", "" }, new[] { "I22", "I30", "I38" }.Select(sheet.Text));
                    // The value is ПИЛФССАВТ of enterprise [1].
                    Assert.Equal("Директор Сидорова М.П.", sheet.Text("InsurerPostAndFio1"));
                    // The phone's width is 12 here: its separators go, its digits stay.
                    Assert.Equal("+73431234567", sheet.Text("InsurerPhone").Replace(" ", ""));
                    // With two entries the signature date sits on row 43.
                    Assert.Equal(43, sheet.Range("InsurerSignDate").FirstRow);
                }
            }
        }

        [Fact]
        public void ClaimsOfAPvsoFileArePrintedWithTheScriptsExtraRows()
        {
            using (var home = ReportHome.Create())
            {
                // Two ROW elements in windows-1251; only the first has a DOC_TYPE, and its code 21
                // is turned into its name through refs/typedocs.txt.
                var file = home.Write("claims.xml", "<?xml version=\"1.0\" encoding=\"windows-1251\"?>\n<ROWSET><ROW><SURNAME>Иванов</SURNAME>" +
                                                    "<DOC_TYPE>21</DOC_TYPE></ROW><ROW><SURNAME>Петрова</SURNAME></ROW></ROWSET>",
                                      Encoding.GetEncoding(1251));
                var helper = Helper();
                // Three extra rows, of which only the first gets a name and a value; printed, it
                // follows the person's rows, here at A5 and B5.
                var extra = helper.CreatePvsoExtraRowset(3);
                extra.GetRow(1).Name = "Примечание";
                extra.GetRow(1).Value = "Первичное обращение";

                using (var book = ReportHome.Open(ReportHome.NewOutput(home, () => helper.PrintPvsoClaims(file, extra))))
                {
                    // Printing leaves the rowset's row count at 3.
                    Assert.Equal(3, extra.ExtraRows.Count);
                    // One worksheet per ROW.
                    Assert.Equal(2, book.WorksheetsCount);
                    var first = book.GetWorksheet(1);
                    Assert.Equal(new[] { "Иванов", "Паспорт гражданина РФ", "Примечание", "Первичное обращение" },
                                 new[] { "B3", "B4", "A5", "B5" }.Select(first.Text));
                }
            }
        }

        [Fact]
        public void InformationIsPrintedForTheMarkedPersonsOfTheInsurer()
        {
            using (var home = ReportHome.Create())
            {
                // Only 1002 is marked, so one sheet named after its number is expected.
                var table = ReportHome.Table(home, "persons.txt", "C_FIO;FIO\n1001;Иванов\n*1002;Петрова\n");
                var helper = Helper();

                using (var book = ReportHome.Open(ReportHome.NewOutput(home, () => helper.PrintInfPersons(table, 1))))
                {
                    Assert.Equal(1, book.WorksheetsCount);
                    Assert.Equal("ТН 1002", book.GetWorksheet(1).Name);
                }
                // The number is ФССНОМ of section [1] in enterprises.ini; there is no section [7],
                // so 7 throws KeyNotFoundException.
                Assert.Equal("6601234567", helper.GetDataInsurer(1).RegNum);
                Assert.Throws<KeyNotFoundException>(() => helper.GetDataInsurer(7));
            }
        }
    }
}
