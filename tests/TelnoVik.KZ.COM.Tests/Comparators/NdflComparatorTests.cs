/*
 * Runs the host's NDFL comparisons without their WPF dialogs. Each test writes report files into a
 * TestKzHome folder with ReportFiles and gives the comparator's non-public lists empty values
 * through reflection. It then runs ReadInfFromFiles, passes the filled lists to the printer, and
 * reopens the single workbook left under out to check its cells. The last test resolves the three
 * comparison services through the host's generic GetService.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using TelnoVik.KZ.COM.NdflComparator;
using TelnoVik.KZ.COM.SzvmRsvComparator;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Reporting.Ndfl2;
using TelnoVik.KZ.Reporting.Rsv2017;
using Xunit;
using static TelnoVik.KZ.COM.Tests.Comparators.ReportFiles;

namespace TelnoVik.KZ.COM.Tests.Comparators
{
    public class NdflComparatorTests
    {
        /// <summary>
        /// Romashka has files on both sides of each comparison, so its sheet and block show
        /// matching or mismatching values; Lyutik lacks an RSV file in the first test, which yields
        /// its no-RSV message.
        /// </summary>
        private const string Romashka = "ООО Ромашка", RomashkaInn = "7701234567";
        private const string Lyutik = "АО Лютик", LyutikInn = "7709876543";

        /// <summary>The workbook that the comparison left to the user (written under KZ_HOME/out), opened again.</summary>
        private static IWorkbook ReadBack(TestKzHome home) =>
            Managers().OfficeService.OpenWorkbook(Directory.GetFiles(home.PathOf("out")).Single());

        /// <summary>
        /// NdflRsvCompareService as the host calls it: StartCompare's steps (its message boxes are WPF) with the options
        /// given, ReadInfFromFiles over the folder, then NdflRsvPrint filling TABREFER\ndfl_rsv_compare.xlt.
        /// </summary>
        [Theory]
        [InlineData(2019, "R15", 210000, "Контрольное соотношение не выполнено!", "CH13")]
        [InlineData(2020, "R17", 190000, "Контрольные соотношения выполнены!", null)]
        [InlineData(2021, "R17", 190000, "Контрольные соотношения не выполнены!", "CH15")]
        public void NdflRsvComparisonFillsOneSheetPerOrganisationFromTheTemplate(int year, string result, int s030, string verdict, string red)
        {
            // Each run gets its own KZ_HOME, so the out folder that ReadBack expects to hold
            // exactly one file starts empty.
            using (var home = new TestKzHome())
            {
                var dir = home.PathOf("fns");
                Write(dir, "RASCHSV/NO_RASCHSV_7701_7701_7701234567770101001_20210420_1.XML", RsvOf(year, "21", 0, Romashka, RomashkaInn, s030, 185000));
                // An organisation with an RSV file but no 6-NDFL file; the sheet check below shows
                // it gets no sheet.
                Write(dir, "RASCHSV/NO_RASCHSV_7705_7705_7705555555770501001_20210420_2.xml", RsvOf(year, "21", 0, "ИП Сидоров", "7705555555", 1000, 1000));
                // Romashka's RSV of another period; its 999 appears in none of the asserted cells.
                Write(dir, "RASCHSV/NO_RASCHSV_7701_7701_7701234567770101001_20210720_3.xml", RsvOf(year, "31", 0, Romashka, RomashkaInn, 999, 999));
                if (year >= 2021)
                {
                    Write(dir, "NDFL6/NO_NDFL6.2_7701_7701_7701234567770101001_20210420_1.xml", Ndfl6v2021(year, "21", 0, Romashka, RomashkaInn, 200000, 150000, 30000));
                    // A corrective number 1 with all values 1, filed later; CH11 still holds
                    // 200000 from the original.
                    Write(dir, "NDFL6/NO_NDFL6.2_7701_7701_7701234567770101001_20210425_2.xml", Ndfl6v2021(year, "21", 1, Romashka, RomashkaInn, 1, 1, 1));
                    Write(dir, "NDFL6/NO_NDFL6.2_7709_7709_7709876543770901001_20210420_3.XML", Ndfl6v2021(year, "21", 0, Lyutik, LyutikInn, 5000, 5000, 0));
                }
                else
                {
                    Write(dir, "NDFL6/NO_NDFL6_7701_7701_7701234567770101001_20190420_1.xml", Ndfl6(year, "21", 0, Romashka, RomashkaInn, 200000));
                    Write(dir, "NDFL6/NO_NDFL6_7701_7701_7701234567770101001_20190425_2.xml", Ndfl6(year, "21", 1, Romashka, RomashkaInn, 1));
                    Write(dir, "NDFL6/NO_NDFL6_7709_7709_7709876543770901001_20190420_3.XML", Ndfl6(year, "21", 0, Lyutik, LyutikInn, 5000));
                }
                // Month 3 of the year selects the quarter whose files carry period 21, which the
                // printed title renders as the first quarter.
                var options = new ChecksumCompareOptions { Year = year, Month = 3, PackDirectory = dir };
                var comparator = new NdflRsvComparator(Managers(), options) { FlagOrgAlreadySelectedNdfl6 = true };
                // ReadInfFromFiles is given empty lists here and the printer reads the same lists
                // back with Get afterwards.
                Set(comparator, "LRsvCompareSumms", new List<RsvNdfl6CompareSumms>());
                Set(comparator, "LNdfl6CompareSumms", new List<RsvNdfl6CompareSumms>());

                // Invoked by name through ReportFiles.Call, which rethrows the method's own
                // exception instead of TargetInvocationException.
                Call(comparator, "ReadInfFromFiles");
                var printed = new NdflRsvPrint(Managers(), options) { FlagOrgAlreadySelectedNdfl6 = true }
                    .PrintCompare(Get<List<RsvNdfl6CompareSumms>>(comparator, "LNdfl6CompareSumms"), Get<List<RsvNdfl6CompareSumms>>(comparator, "LRsvCompareSumms"));

                // PrintCompare returns true here and writes its workbook under out, which ReadBack
                // opens.
                Assert.True(printed);
                using (var book = ReadBack(home))
                {
                    // Only visible sheets are counted, named by position and INN; there is one per
                    // organisation with a 6-NDFL file, so Sidorov's RSV-only file adds none.
                    Assert.Equal(new[] { "1. " + RomashkaInn, "2. " + LyutikInn }, Enumerable.Range(1, book.WorksheetsCount).Select(book.GetWorksheet)
                        .Where(s => s.Visible).Select(s => s.Name).OrderBy(n => n));
                    var sheet = book.GetWorksheet("1. " + RomashkaInn);
                    // The title, name and INN cells take the year and organisation from the files.
                    Assert.Equal(new object[] { "ЗА 1 КВАРТАЛ " + year + " ГОДА", Romashka, RomashkaInn }, new[] { "A3", "A5", "A7" }.Select(sheet.GetCellValue));
                    Assert.Equal(200000.0, sheet.GetCellValue("CH11"));
                    // In 2019 CH12 holds s030 of 210000 against CH11's 200000, and the verdict in
                    // R15 reports a failure with CH13 red. In 2020 s030 is 190000 and the verdict
                    // in R17 reports success.
                    Assert.Equal(year >= 2021 ? 180000.0 : s030, sheet.GetCellValue("CH12"));
                    if (year >= 2020)
                        Assert.Equal(185000.0, sheet.GetCellValue("CH13"));
                    // The verdict cell moves with the template layout: R15 in 2019 and R17 from
                    // 2020.
                    Assert.Equal(verdict, sheet.GetCellValue(result));
                    if (red != null)
                        Assert.Equal(Color.Red.ToArgb(), sheet.Range(red).Font.Color);
                    var lyutik = book.GetWorksheet("2. " + LyutikInn);
                    Assert.Equal(5000.0, lyutik.GetCellValue("CH11"));
                    // Lyutik has no RSV file, so the verdict cell holds the message about missing
                    // RSV files instead of a comparison.
                    Assert.Equal("Не найдены файлы типа РСВ за указанный период", lyutik.GetCellValue(result));
                }
            }
        }

        /// <summary>
        /// NdflCompareService as the host calls it: StartCompare's steps (its message boxes are WPF) for the year and folder
        /// given, ReadInfFromFiles, then the host's printer NdflPrintCompare filling its workbook.
        /// </summary>
        [Fact]
        public void Ndfl2Ndfl6ComparisonPrintsTheOrganisationsOfTheYear()
        {
            using (var home = new TestKzHome())
            {
                var dir = home.PathOf("fns");
                // Persons as "INN;surname;name"; Ndfl2 puts field 0 into ИННФЛ.
                const string a = "770000000001;Андреев;Антон", b = "770000000002;Борисова;Вера";
                Write(dir, "NO_NDFL2_7701_7701_7701234567770101001_20200301_1.xml", Ndfl2(2019, "1", Romashka, RomashkaInn, a, 100000));
                Write(dir, "NO_NDFL2_7701_7701_7701234567770101001_20200301_2.XML", Ndfl2(2019, "2", Romashka, RomashkaInn, b, 45000));
                Write(dir, "2/NO_NDFL2_7709_7709_7709876543770901001_20200301_3.xml", Ndfl2(2019, "1", Lyutik, LyutikInn, a, 4000));
                Write(dir, "2/NO_NDFL2_7705_7705_7705555555770501001_20200301_4.xml", Ndfl2(2019, "1", "ИП Сидоров", "7705555555", b, 1000));
                // A 2018 certificate of Romashka; 777 appears in no asserted row, because the
                // comparison is run for 2019.
                Write(dir, "2/NO_NDFL2_7701_7701_7701234567770101001_20190301_5.xml", Ndfl2(2018, "3", Romashka, RomashkaInn, b, 777));
                Write(dir, "6/NO_NDFL6_7701_7701_7701234567770101001_20200220_1.xml", Ndfl6(2019, "34", 0, Romashka, RomashkaInn, 145000, 0, 2));
                Write(dir, "6/NO_NDFL6_7709_7709_7709876543770901001_20200220_2.XML", Ndfl6(2019, "34", 0, Lyutik, LyutikInn, 5000));
                // A second Lyutik 6-NDFL in the NDFL6.2 layout; its 9s do not appear, and Lyutik's
                // 020 row shows 5000 from the older form.
                Write(dir, "6/NO_NDFL6.2_7709_7709_7709876543770901001_20200220_3.xml", Ndfl6v2021(2019, "34", 0, Lyutik, LyutikInn, 9, 9, 9));
                // This comparator takes the year and folder directly rather than an options
                // object.
                var comparator = new NdflComparator.NdflComparator(Managers(), 2019, dir) { FlagOrgAlreadySelectedNdfl6 = true };
                Set(comparator, "LNdfl2CompareSumms", new List<NdflCompareSumms>());
                Set(comparator, "LNdfl6CompareSumms", new List<NdflCompareSumms>());

                Call(comparator, "ReadInfFromFiles");
                Assert.True(NdflPrintCompare.PrintCompare(Managers(), 2019, Get<List<NdflCompareSumms>>(comparator, "LNdfl2CompareSumms"),
                    Get<List<NdflCompareSumms>>(comparator, "LNdfl6CompareSumms"), comparator.FlagOrgAlreadySelectedNdfl6));

                using (var book = ReadBack(home))
                {
                    var sheet = book.GetWorksheet(1);
                    // The first 40 rows of four columns are joined with "|", so empty cells leave
                    // trailing bars such as "|||".
                    var rows = Enumerable.Range(1, 40).Select(r => string.Join("|", Enumerable.Range(1, 4).Select(c => sheet.Cell(r, c).Value))).ToList();
                    // One header per organisation with files on both sides; Sidorov, with 2-NDFL
                    // only, gets none.
                    Assert.Equal(2, rows.Count(r => r.Contains("(ИНН/КПП/ОКТМО")));
                    // The header's KPP and OKTMO come from the fixed values that ReportFiles
                    // writes into every organisation block.
                    Assert.Contains(rows, r => r.EndsWith(". " + Romashka + " (ИНН/КПП/ОКТМО 7701234567/770101001/45382000)|||"));
                    // Rows from each organisation's header onward, so First below finds that
                    // organisation's own verdict before any later block's.
                    var romashka = rows.SkipWhile(r => !r.Contains(Romashka)).ToList();
                    var lyutik = rows.SkipWhile(r => !r.Contains(Lyutik)).ToList();
                    Assert.Contains("020 Сумма начисленного дохода|145000|145000|", romashka);
                    Assert.Contains("060 Количество физических лиц|2|2|", romashka);
                    Assert.Equal("Контрольные соотношения выполнены!|||", romashka.First(r => r.StartsWith("Контрольные")));
                    // Lyutik's 2-NDFL gives 4000 against 5000 in 6-NDFL, so the row is marked with
                    // a mismatch and the verdict fails.
                    Assert.Contains("020 Сумма начисленного дохода|4000|5000|расхождение", lyutik);
                    Assert.Equal("Контрольные соотношения не выполнены!|||", lyutik.First(r => r.StartsWith("Контрольные")));
                }
            }
        }

        /// <summary>The host finds the comparisons it calls without a dialog by their interfaces.</summary>
        [Theory]
        [InlineData(typeof(IReportsCompareService), typeof(ReportsCompareService))]
        [InlineData(typeof(INdflCompareService), typeof(NdflCompareService))]
        [InlineData(typeof(INdflRsvCompareService), typeof(NdflRsvCompareService))]
        public void HostFindsTheComparisonServices(Type service, Type implementation)
        {
            // GetService is generic, so it is closed over the interface by reflection and invoked
            // on a new KZApp(false).
            var found = typeof(KZApp).GetMethod("GetService").MakeGenericMethod(service).Invoke(new KZApp(false), null);

            Assert.IsType(implementation, found);
            // The registration attribute's name must equal the interface's name for the lookup to
            // match.
            Assert.Equal(service.Name, implementation.GetCustomAttribute<RegisterServiceAttribute>().Name);
        }
    }
}
