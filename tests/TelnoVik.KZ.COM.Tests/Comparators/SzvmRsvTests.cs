/*
 * Tests the SZV-M to RSV comparison and the per-person report comparison on one set of packs.
 * WritePacks lays out five SZV-M files and two RSV files for the first quarter of 2021, and
 * SzvmHelper and RsvHelper turn them into per-person months. ReadLikeCheckData fills a Comparator
 * through reflection, which then lists who is missing from each report. Later tests add the host's
 * personal-account files so GetKzData can explain the gaps, and print results through ExcelHelper
 * and ExcelResult into workbooks that are read back cell by cell.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelnoVik.KZ.COM.SzvmRsvComparator;
using TelnoVik.KZ.COM.SzvmRsvComparator.Form;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using Xunit;
using static TelnoVik.KZ.COM.Tests.Comparators.ReportFiles;

namespace TelnoVik.KZ.COM.Tests.Comparators
{
    public class SzvmRsvTests
    {
        /// <summary>
        /// Persons as "SNILS;surname;name;patronymic", to which RSV adds month sums and SZV-STAZH
        /// adds a period.
        /// </summary>
        private const string A = "112-233-445 95;Андреев;Антон;Петрович";
        private const string B = "123-456-789 01;Борисова;Вера;Ивановна";
        private const string C = "234-567-890 12;Васильев;Глеб;Олегович";
        private const string D = "345-678-901 23;Григорьев;Денис;Юрьевич";

        /// <summary>
        /// SZV-M for January to March 2021 (an original and a corrective for January, an original and a cancelling one for
        /// February, an original for March) and RSV for the first quarter (an original and a corrective, with a zero month
        /// last for one person and first for another), the upper-case extensions of the PFR's files among them.
        /// </summary>
        private static string WritePacks(TestKzHome home)
        {
            // Files go into subfolders under packs, so the helpers find them by scanning the pack
            // directory.
            var dir = home.PathOf("packs");
            Write(dir, "СЗВ-М/01_исх.XML", Szvm(2021, 1, "исх", "2021-02-05T10:00:00", A, B));
            Write(dir, "СЗВ-М/01_доп.xml", Szvm(2021, 1, "доп", "2021-02-10T10:00:00", C));
            Write(dir, "СЗВ-М/02_исх.xml", Szvm(2021, 2, "исх", "2021-03-05T10:00:00", A, B));
            Write(dir, "СЗВ-М/02_отмн.xml", Szvm(2021, 2, "отмн", "2021-03-06T10:00:00", B));
            Write(dir, "СЗВ-М/03_исх.Xml", Szvm(2021, 3, "исх", "2021-04-05T10:00:00", A, C));
            // The original RSV pays Andreev in months 1 to 3, Vasiliev in 1 and Grigoriev in 2.
            Write(dir, "РСВ/NO_RASCHSV_1.XML", Rsv(2021, "21", 0, A + ";1=100 2=100 3=100", C + ";1=50", D + ";2=70"));
            // Corrective number 1: Vasiliev's month 2 and Grigoriev's month 1 are zero, and
            // Andreev is absent.
            Write(dir, "РСВ/NO_RASCHSV_2.xml", Rsv(2021, "21", 1, C + ";1=50 2=0.00", D + ";1=0.00 2=70"));
            return dir;
        }

        /// <summary>
        /// Surname plus month, sorted, so assertions need not depend on reading order; the surnames
        /// come back in upper case.
        /// </summary>
        private static string[] Months(IEnumerable<ReportItem> items) =>
            items.Select(i => i.PersonItem.Fio.Split(' ')[0] + " " + i.Month).OrderBy(s => s).ToArray();

        [Fact]
        public void SzvmFilesGiveWhoIsReportedInWhichMonth()
        {
            using (var home = new TestKzHome())
            {
                // A DateEnd on the first of February still takes February in, as the expected
                // result shows.
                var options = new ComparatorVm { PackDirectory = WritePacks(home), DateBegin = new DateTime(2021, 1, 1), DateEnd = new DateTime(2021, 2, 1) };

                SzvmHelper.FillData(options, out var szvm);

                // Vasiliev's January comes from the supplementary file; Borisova's February is
                // removed by the cancelling file; March is outside the range.
                Assert.Equal(new[] { "АНДРЕЕВ 01.2021", "АНДРЕЕВ 02.2021", "БОРИСОВА 01.2021", "ВАСИЛЬЕВ 01.2021" }, Months(szvm));
            }
        }

        [Fact]
        public void RsvFilesGiveWhoIsReportedInWhichMonthCorrectiveReplacingTheQuarter()
        {
            using (var home = new TestKzHome())
            {
                var options = new ComparatorVm { PackDirectory = WritePacks(home), DateBegin = new DateTime(2021, 1, 1), DateEnd = new DateTime(2021, 3, 1) };

                RsvHelper.FillData(options, out var rsv);

                // Vasiliev keeps only January and Grigoriev only February, because the
                // corrective's zero months don't count. Andreev, absent from the corrective, keeps
                // all three months of the original.
                Assert.Equal(new[] { "АНДРЕЕВ 01.2021", "АНДРЕЕВ 02.2021", "АНДРЕЕВ 03.2021", "ВАСИЛЬЕВ 01.2021", "ГРИГОРЬЕВ 02.2021" }, Months(rsv));
            }
        }

        /// <summary>RSV section 3 gives the month of the year up to 2019 and the month of the quarter from 2020.</summary>
        [Theory]
        [InlineData(2019, "04=10 05=0 06=20")]
        [InlineData(2021, "1=10 2=0 3=20")]
        public void RsvMonthsWithPaymentsAreTheMonthsThePersonIsReportedIn(int year, string months)
        {
            using (var home = new TestKzHome())
            {
                // Period 31 with the same payments written as months of the year (2019) or as
                // months of the quarter (2021).
                var file = Write(home.PathOf("packs"), "NO_RASCHSV_2.xml", Rsv(year, "31", 0, A + ";" + months));
                var persons = new List<PersonData>();

                RsvHelper.GetRsv(new FileInfo(file), persons, new DateRange(new DateTime(year, 1, 1), new DateTime(year, 12, 31)));

                var person = persons.Single();
                // Months 3 to 7 are probed with ranges of days 1 to 28: 4 and 6 have payments, 5
                // has a zero sum and is excluded, and 3 and 7 lie outside the quarter.
                Assert.Equal(new[] { 4, 6 }, new[] { 3, 4, 5, 6, 7 }.Where(m => person.RsvPeriod.Any(p => p.IsOverlaps(new DateRange(new DateTime(year, m, 1), new DateTime(year, m, 28))))));
                // The quarter the person is reported in spans April 1 to June 30 in both layouts.
                Assert.Equal(new DateRange(new DateTime(year, 4, 1), new DateTime(year, 6, 30)).ToString(), person.RsvQuarter.Single().ToString());
            }
        }

        [Fact]
        public void ComparatorFindsWhoIsMissingFromEachReport()
        {
            using (var home = new TestKzHome())
            {
                var options = new ComparatorVm { PackDirectory = WritePacks(home), DateBegin = new DateTime(2021, 1, 1), DateEnd = new DateTime(2021, 3, 1) };
                var comparator = ReadLikeCheckData(options);

                // Borisova is in January's SZV-M but not in RSV; Vasiliev is in March's SZV-M but
                // has RSV only for January.
                Assert.Equal(new[] { "БОРИСОВА 01.2021", "ВАСИЛЬЕВ 03.2021" }, Months(Get<List<ReportItem>>(comparator, "IsAbsentInRsv")));
                // Grigoriev is paid in February's RSV, but February's SZV-M lists only Andreev
                // once Borisova is cancelled.
                Assert.Equal(new[] { "ГРИГОРЬЕВ 02.2021" }, Months(Get<List<ReportItem>>(comparator, "IsAbsentInSzvm")));
            }
        }

        [Fact]
        public void HostPersonDataTellsAccrualsAndWorkPeriodsOfTheMissing()
        {
            using (var home = new TestKzHome())
            {
                home.Write("options.ini", "[kchfields]\nIspDoljnBeginWork=ispdoljn\nIspDoljnEndWork=ispdoljn\n");
                // Person b carries Borisova's SNILS without separators and d carries Grigoriev's
                // with other separators, so the expected messages show the accounts are found by
                // SNILS despite the formatting. Vasiliev has no account.
                home.Write("ls_list.txt", "Id;Tn;Snils;Selected;Filter;Access\nb;2001;12345678901;0;1;All\nd;2002;345 678 901-23;0;0;All\n");
                home.Write("refs/tvx.txt", "IntCode;ExtCode;ShortName;Alg;CalcOrder;Nach;Mnim\n101;101;Оклад;1;10;1;0\n102;102;Премия;2;20;1;0\n300;300;НДФЛ;256;300;0;0\n");
                // January 2021 is absolute month 373: 30000 + 5000 accrued, the tax is no accrual, February's bonus another month.
                home.Write("LS/2001/rows.txt", "Code;IspDoljn;Podr;Src;Subject;m;mv;Sum;Rv;Date;IdVed\n101.01;1;10;0;0;373;373;30000;17;;\n" +
                                               "102.01;1;10;0;0;374;373;5000;0;;\n102.02;1;10;0;0;374;374;700;0;;\n300.01;1;10;0;0;373;373;4550;0;;\n");
                // Account 2002 has two positions, 0101 and 0102, and kch.txt gives each a start
                // date.
                home.Write("LS/2002/dolgn.txt", "Combine;IdHost;Kod;Name;Base;Podr;Src;Subject\n1;0;0101;Бухгалтер;1;10;1;1\n2;1;0102;Кассир;0;10;1;1\n");
                home.Write("LS/2002/kch.txt", "Combine;Field;Date;Value\n1;IspDoljnBeginWork;;01.02.2015\n2;IspDoljnBeginWork;;01.03.2016\n");
                var options = new ComparatorVm { PackDirectory = WritePacks(home), DateBegin = new DateTime(2021, 1, 1), DateEnd = new DateTime(2021, 3, 1), UseKzData = true };
                var comparator = ReadLikeCheckData(options);

                // GetKzData is invoked by name and writes Message on the items of both lists.
                Call(comparator, "GetKzData");

                var absentInRsv = Get<List<ReportItem>>(comparator, "IsAbsentInRsv");
                var absentInSzvm = Get<List<ReportItem>>(comparator, "IsAbsentInSzvm");
                // Ordered by month: Borisova's January gets the accrual sum; Vasiliev's March,
                // with no account, gets the message that no accruals could be read.
                Assert.Equal(new[]
                {
                    "в \"01.2021\" есть начисления на сумму \"35000.00\", которые не отражены в разделе 3 РСВ",
                    "не удалось получить данные о начислениях"
                }, absentInRsv.OrderBy(i => i.AbsMonth).Select(i => i.Message));
                // Only position 0101 and its start date 01.02.2015 appear, open-ended; 0102 is not
                // listed.
                Assert.Equal("в \"02.2021\" обнаружен \"1\" рабочий период: 0101: \"с 01.02.2015 по н.в.\";", absentInSzvm.Single().Message);

                // ExcelHelper's sheet of those missing from RSV (its PrintDifferences shows WPF message boxes).
                using (var book = Managers().OfficeService.CreateWorkbook())
                {
                    var sheet = book.AppendWorksheet("Нет в РСВ");
                    // PrintData is reached by name with the sheet and the list to print.
                    Call(new ExcelHelper(Managers(), absentInRsv, absentInSzvm, true), "PrintData", sheet, absentInRsv);
                    // Row 2 is Borisova with name, SNILS, month, an empty column and an error
                    // status; Vasiliev's row 3, with no accrual data, gets a warning.
                    Assert.Equal(new object[] { "БОРИСОВА ВЕРА ИВАНОВНА", "123-456-789 01", "01.2021", null, "Ошибка!" },
                        Enumerable.Range(1, 5).Select(c => sheet.Cell(2, c).Value));
                    Assert.Equal("Предупреждение", sheet.Cell(3, 5).Value);
                }
            }
        }

        [Fact]
        public void ReportsReadPerPersonGiveOneSheetPerMonthWithTheMismatches()
        {
            using (var home = new TestKzHome())
            {
                var dir = WritePacks(home);
                // SZV-STAZH covers Andreev and Vasiliev for the whole year and Borisova for
                // January only.
                Write(dir, "СЗВ-СТАЖ/2021.xml", Szvstag(2021, "2022-01-20T10:00:00",
                    A + ";2021-01-01;2021-12-31", B + ";2021-01-01;2021-01-31", C + ";2021-01-01;2021-12-31"));
                var options = new ReportsCompareOptions
                {
                    NeedCompareSzvM = true, NeedCompareSzvStag = true, NeedCompareRsv = true, PackDirectory = dir,
                    PeriodBegin = new DateTime(2021, 1, 1), PeriodEnd = new DateTime(2021, 3, 31)
                };
                // The same range passed to the SZV-STAZH and RSV readers; the SZV-M reader takes
                // no range.
                var period = new DateRange(options.PeriodBegin, options.PeriodEnd);
                var persons = new List<PersonData>();
                // As ComparatorReport.ReadInfFromFiles reads the files (its messages are WPF), in the order of their creation.
                foreach (var name in new[] { "СЗВ-М/01_исх.XML", "СЗВ-М/01_доп.xml", "СЗВ-М/02_исх.xml", "СЗВ-М/02_отмн.xml", "СЗВ-М/03_исх.Xml",
                                             "СЗВ-СТАЖ/2021.xml", "РСВ/NO_RASCHSV_1.XML", "РСВ/NO_RASCHSV_2.xml" })
                {
                    var fi = new FileInfo(Path.Combine(dir, name));
                    if (SzvmHelper.IsFileSzvm(fi))
                    {
                        SzvmHelper.GetNameSpaceSzvm(fi);
                        SzvmHelper.GetSzvm(fi, persons);
                    }
                    else if (SzvstagHelper.IsFileSzvstag(fi))
                    {
                        SzvstagHelper.GetNameSpaceSzvstag(fi);
                        // The stazh report's own period must overlap the asked one for its data to
                        // be read.
                        Assert.True(SzvstagHelper.ReportPeriodSzvstag(fi).IsOverlaps(period));
                        SzvstagHelper.GetSzvstag(fi, persons, period);
                    }
                    else if (RsvHelper.IsFileRsv(fi))
                        RsvHelper.GetRsv(fi, persons, period);
                }

                using (var book = Managers().OfficeService.CreateWorkbook())
                {
                    // PrintPersonData is invoked by name and returns a bool.
                    Assert.True((bool)Call(new ExcelResult(Managers(), options, persons), "PrintPersonData", book));

                    // One sheet per month of the period, named "MM.yyyy", plus a fourth sheet
                    // named "next" that stays hidden.
                    Assert.Equal(new[] { "01.2021", "02.2021", "03.2021", "next" }, Enumerable.Range(1, 4).Select(n => book.GetWorksheet(n).Name));
                    Assert.False(book.GetWorksheet(4).Visible);
                    // Column 8's header on row 2 marks whether an RSV exists in the quarter.
                    Assert.Equal("РСВ присутствует в квартале", book.GetWorksheet(1).Cell(2, 8).Value);
                    // Only persons whose answers differ are listed. Borisova in January is in
                    // SZV-M and SZV-STAZH but has no RSV payment and no RSV quarter. Grigoriev has
                    // only the quarter, since the corrective zeroed his January.
                    Assert.Equal(new[] { "БОРИСОВА Да Да Нет Нет", "ГРИГОРЬЕВ Нет Нет Нет Да" }, Rows(book.GetWorksheet(1)));
                    // In February, Vasiliev is in SZV-STAZH and the RSV quarter but in neither
                    // SZV-M nor a nonzero RSV month. Borisova, answering no everywhere, is not
                    // listed.
                    Assert.Equal(new[] { "ВАСИЛЬЕВ Нет Да Нет Да", "ГРИГОРЬЕВ Нет Нет Да Да" }, Rows(book.GetWorksheet(2)));
                    Assert.Equal(new[] { "ВАСИЛЬЕВ Да Да Нет Да", "ГРИГОРЬЕВ Нет Нет Нет Да" }, Rows(book.GetWorksheet(3)));
                }
            }
        }

        /// <summary>
        /// Data rows start at row 3 and stop at the first empty name cell or after ten rows,
        /// reading the name and columns 5 to 8.
        /// </summary>
        private static string[] Rows(IWorksheet sheet) =>
            Enumerable.Range(3, 10).TakeWhile(r => sheet.Cell(r, 1).Value != null)
                      .Select(r => string.Join(" ", new[] { 1, 5, 6, 7, 8 }.Select(c => sheet.Cell(r, c).Value))).ToArray();

        /// <summary>Comparator with the options of its dialog (WPF) and the data that CheckData reads before its report.</summary>
        private static Comparator ReadLikeCheckData(ComparatorVm options)
        {
            // The options and data that the Comparator's dialog and CheckData would supply are set
            // into its non-public fields by name.
            var comparator = new Comparator(Managers());
            Set(comparator, "options", options);
            // The same helpers as in the tests above produce the SZV-M and RSV items the
            // comparator works on.
            SzvmHelper.FillData(options, out var szvm);
            RsvHelper.FillData(options, out var rsv);
            Set(comparator, "szvmData", szvm);
            Set(comparator, "rsvData", rsv);
            return comparator;
        }
    }
}
