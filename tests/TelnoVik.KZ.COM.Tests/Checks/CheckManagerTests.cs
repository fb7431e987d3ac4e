/*
 * The check manager is exercised against a CheckHome: printing slips to saved workbooks, building
 * slip rows and registry items, and checking how settings change them. Each test follows one
 * order: Init with a settings map, then calls made while ForEach keeps a person current, then
 * EndPrint where printing. Printed workbooks land in a month folder under KZ_HOME/Checks, and are
 * read back as sheet lines by CheckHome.ReadSheets.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelnoVik.KZ.COM.Checks;
using TelnoVik.KZ.COM.Checks.Enums;
using TelnoVik.KZ.COM.ChecksRegistry;
using TelnoVik.KZ.OfficeInterop;
using usefulLib;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Checks
{
    public class CheckManagerTests
    {
        /// <summary>Prints the January slips of the persons into workbooks saved under KZ_HOME/Checks; their sheets as lines.</summary>
        private static List<string[]> Print(CheckHome home, IEnumerable<int> tns, params object[] settings)
        {
            var manager = new DialogsImpl().GetCheckManager();
            var saveDir = home.PathOf("Checks");
            // The save options come first, and the test's own settings are appended after them.
            manager.Init(CheckHome.Map(new object[] { "CheckSaveOptions", (int)CheckSave.SaveToSubDirSystemMonth, "SaveDirectory", saveDir }
                .Concat(settings).ToArray()));
            CheckHome.ForEach(tns, tn => manager.PrintCheck(421));
            manager.EndPrint();
            // SaveToSubDirSystemMonth places files in the folder named after system month 421.
            return Directory.GetFiles(Path.Combine(saveDir, "2025_01")).OrderBy(f => f).SelectMany(CheckHome.ReadSheets).ToList();
        }

        /// <summary>
        /// Every layout is tried with both templates. Only 201 prints the timesheet line, and the
        /// sheet-name check depends on both the template and the layout.
        /// </summary>
        [Theory]
        [InlineData(200, ExcelPrintMode.AllChecksOneWsh)]
        [InlineData(200, ExcelPrintMode.OneCheckOneWsh)]
        [InlineData(200, ExcelPrintMode.OneCheckOneWb)]
        [InlineData(201, ExcelPrintMode.AllChecksOneWsh)]
        [InlineData(201, ExcelPrintMode.OneCheckOneWsh)]
        [InlineData(201, ExcelPrintMode.OneCheckOneWb)]
        public void SlipsOfTwoPersonsArePrintedByTheTemplateInTheLayoutAskedAndSaved(int checkType, ExcelPrintMode mode)
        {
            using (var home = new CheckHome())
            {
                var manager = new DialogsImpl().GetCheckManager();
                var saveDir = home.PathOf("Checks");
                manager.Init(CheckHome.Map("CheckType", checkType, "ExcelPrintMode", (int)mode, "CheckSaveOptions", (int)CheckSave.SaveToSubDirSystemMonth,
                    "SaveDirectory", saveDir, "ChecksCount", 2, "PrintTabel", true));
                CheckHome.ForEach(new[] { 1001, 1002 }, tn => manager.PrintCheck(421));
                manager.EndPrint();

                var files = Directory.GetFiles(Path.Combine(saveDir, "2025_01")).OrderBy(f => f).ToArray();
                // IndexOf('_', 6) finds the underscore after the person part. "Check_1001_…" cuts
                // at index 10 to "Check_1001_", and "Check_All_…" cuts at 9 to "Check_All_". One
                // workbook per slip gives two files; the other layouts give one shared file.
                Assert.Equal(mode == ExcelPrintMode.OneCheckOneWb ? new[] { "Check_1001_", "Check_1002_" } : new[] { "Check_All_" },
                    files.Select(f => Path.GetFileName(f).Substring(0, Path.GetFileName(f).IndexOf('_', 6) + 1)));
                // GetCheckFilePath gives the last saved file with backslashes, so they are turned
                // into slashes before comparing.
                Assert.Equal(files.Last(), manager.GetCheckFilePath().Replace('\\', '/'));
                var sheets = files.SelectMany(CheckHome.ReadSheets).ToList();
                // AllChecksOneWsh puts both slips on one sheet. The other layouts give two sheets,
                // in one workbook or in two.
                Assert.Equal(mode == ExcelPrintMode.AllChecksOneWsh ? 1 : 2, sheets.Count);
                // Totals are from the rows in CheckHome. Иванов: 30000 + 5000 = 35000 accrued,
                // 4550 held. Петрова: 25000 + 8000 = 33000 accrued, 4290 held. The department and
                // position are those of each person's base position.
                var slips = new[]
                {
                    new[] { "1001_Иванов_01.2025", "Иванов Иван Иванович (ТН:1001)", "Бухгалтерия|Бухгалтер", "Начислено:|35000|Удержано:|4550", "Табель(Бухгалтер)|ЯЯЯВВЯЯЯЯЯВВ|отработано дней: 10 (из 17)" },
                    new[] { "1002_Петрова_01.2025", "Петрова Анна Сергеевна (ТН:1002)", "Плановый отдел|Экономист", "Начислено:|33000|Удержано:|4290", "Табель(Экономист)|ЯЯЯВВЯЯЯЯЯВВ|отработано дней: 10 (из 17)" }
                };
                for (int i = 0; i < 2; i++)
                {
                    var sheet = sheets[mode == ExcelPrintMode.AllChecksOneWsh ? 0 : i];
                    var lines = sheet.Select(l => l.Substring(l.IndexOf('>') + 1)).ToList();
                    // && binds before ||. A sheet is named after the slip with OneCheckOneWsh for
                    // both templates, and with OneCheckOneWb only for template 201.
                    if (mode != ExcelPrintMode.AllChecksOneWsh && checkType == 201 || mode == ExcelPrintMode.OneCheckOneWsh)
                        Assert.StartsWith(slips[i][0] + ">", sheet[0]);
                    Assert.Contains("ООО \"Ромашка\"|Расчетный листок за январь 2025", lines);
                    // Skipping the sheet name, only template 201 checks the fourth line, the
                    // timesheet.
                    foreach (var line in slips[i].Skip(1).Take(checkType == 201 ? 4 : 3))
                        Assert.Contains(line, lines);
                }
                if (mode == ExcelPrintMode.AllChecksOneWsh)
                    Assert.True(sheets[0].ToList().FindIndex(l => l.EndsWith("(ТН:1001)")) < sheets[0].ToList().FindIndex(l => l.EndsWith("(ТН:1002)")));
            }
        }

        [Fact]
        public void CheckRowsOfTheMonthKeepTheBalancesCarriedOverInSlipOrder()
        {
            using (new CheckHome())
            {
                var manager = new DialogsImpl().GetCheckManager();
                manager.Init(CheckHome.Map());

                // January of 1001 in slip order. The December row (420/420) is left out, while the
                // bonus for December paid in January (420/421) comes first. Balance rows keep
                // their mv, so 1 shows both 421 (1500) and 422 (800), and the carried-over debt is
                // 200:422:150.
                Assert.Equal(new[]
                {
                    "102:421:5000:Премия", "1:421:1500:Долг за предприятием", "1:422:800:Долг за предприятием", "101:421:30000:17:Оклад",
                    "300:421:4550:НДФЛ", "500:421:20000:Выплата", "200:422:150:Долг за работником"
                }, CheckHome.SlipRows(manager, 1001));
            }
        }

        [Fact]
        public void RegistryItemHoldsThePersonAndTheRowsPaidInTheMonthSummedByCodeNameAndKind()
        {
            using (new CheckHome())
            {
                var manager = new DialogsImpl().GetCheckManager();
                manager.Init(CheckHome.Map());
                var items = new Dictionary<int, ChecksRegistryItem>();
                CheckHome.ForEach(new[] { 1001, 1002 }, tn => items[tn] = manager.GetChecksRegistryItem(421));

                // Rows are reduced to kind:code:name:sum:Rv, so one string compares the whole
                // item.
                string Rows(int tn) => string.Join(" ", items[tn].CheckRows.Select(r => $"{r.CheckRowType}:{r.ExtCode}:{r.Name}:{r.Summ}:{r.Rv}"));
                var person = items[1002].PersonData;
                Assert.Equal("1002|Петрова Анна Сергеевна|Плановый отдел|Экономист", $"{person.Tn}|{person.Fio}|{person.Department}|{person.Position}");
                // Петрова's two Оклад rows of different positions become one Income: 25000 + 8000
                // = 33000, Rv 17 + 10 = 27.
                Assert.Equal("Income:101:Оклад:33000:27 Deduction:300:НДФЛ:4290:0 Pay:500:Выплата:28710:0", Rows(1002));
                // For 1001 only mv 421 rows stay. The 800 balance and the 150 debt carried to 422
                // are not in the item, though the slip rows above show them.
                Assert.Equal("Income:102:Премия:5000:0 Ost:1:Долг за предприятием:1500:0 Income:101:Оклад:30000:17 Deduction:300:НДФЛ:4550:0 Pay:500:Выплата:20000:0", Rows(1001));
            }
        }

        /// <summary>
        /// The bonus row has source and subject 2, which the references map to 02 and 200. The
        /// Оклад row has 0 in both and is expected under 01 and 100, the codes of position 1's
        /// source and subject 1. An empty GroupType expects no total lines, and params leaves
        /// totals empty.
        /// </summary>
        [Theory]
        [InlineData("Source", "Итого по источнику: 02|5000", "Итого по источнику: 01|30000")]
        [InlineData("Subject", "Итого по объекту: 200|5000", "Итого по объекту: 100|30000")]
        [InlineData("")]
        public void AccrualsOfAPositionAreTotalledBySourceOrSubject(string groupType, params string[] totals)
        {
            using (var home = new CheckHome())
            {
                var lines = Print(home, new[] { 1001 }, "CheckType", 200, "GroupType", groupType)[0];

                // Only the label and the first number of each total line are compared, keeping the
                // order printed.
                Assert.Equal(totals, lines.Select(l => l.Substring(l.IndexOf('>') + 1)).Where(l => l.StartsWith("Итого по")).Select(l => string.Join("|", l.Split('|').Take(2))));
                Assert.Contains(lines, l => l.EndsWith(">Начислено:|35000|Удержано:|4550"));
            }
        }

        /// <summary>
        /// Base row 101.01 (30000, Rv 17) plus the case's rows. Without KV_MOD1, rows stay apart.
        /// With it, a 101 row of the same position merges to 32000:20. The merge is not expected
        /// when CllNU_NoM names 101, when the row is of position 2, or when the code differs,
        /// unless RecodeNuBeforeMerge maps 103 to 101. The two 300 rows of positions 1 and 2 are
        /// expected as one 1500.
        /// </summary>
        [Theory]
        [InlineData("", "101.02;1;0;0;0;421;421;2000;3;;", null, "101:421:30000:17:Оклад 101:421:2000:3:Оклад")]
        [InlineData("KV_MOD1=1", "101.02;1;0;0;0;421;421;2000;3;;", null, "101:421:32000:20:Оклад")]
        [InlineData("KV_MOD1=1\nCllNU_NoM=101", "101.02;1;0;0;0;421;421;2000;3;;", null, "101:421:30000:17:Оклад 101:421:2000:3:Оклад")]
        [InlineData("KV_MOD1=1", "101.02;2;0;0;0;421;421;2000;3;;", null, "101:421:30000:17:Оклад 101:421:2000:3:Оклад")]
        [InlineData("KV_MOD1=1", "103.01;1;0;0;0;421;421;2000;3;;", null, "101:421:30000:17:Оклад 103:421:2000:3:Доплата")]
        [InlineData("KV_MOD1=1", "103.01;1;0;0;0;421;421;2000;3;;", "103", "101:421:32000:20:Оклад")]
        [InlineData("KV_MOD1=1", "300.01;1;0;0;0;421;421;1000;0;;\n300.02;2;0;0;0;421;421;500;0;;", null, "101:421:30000:17:Оклад 300:421:1500:НДФЛ")]
        public void RowsOfOneCodeAreMergedWhenTheSettingsAsk(string options, string rows, string recodedTo101, string expected)
        {
            // Петрова's rows are replaced, so her second position only appears through the case's
            // rows.
            using (new CheckHome(options, rows1002: "101.01;1;0;0;0;421;421;30000;17;;\n" + rows + "\n"))
            {
                var manager = new DialogsImpl().GetCheckManager();
                var recode = new MapString();
                if (recodedTo101 != null)
                    recode.Add(recodedTo101, "101");
                // An empty MapString is passed when no recoding is wanted, so the key is always
                // present.
                manager.Init(CheckHome.Map("RecodeNuBeforeMerge", recode));

                Assert.Equal(expected, string.Join(" ", CheckHome.SlipRows(manager, 1002)));
            }
        }

        /// <summary>A bonus of December paid in January: the option moves its time (none) to a row of January, the sum stays once.</summary>
        [Fact]
        public void ARowOfAnotherMonthMovesItsTimeWithoutChangingTheTotals()
        {
            using (new CheckHome(rows1002: "102.01;1;0;0;0;420;421;5000;0;;\n"))
            {
                var manager = new DialogsImpl().GetCheckManager();
                // With TimeByMv, the December bonus still counts once, as one Income of 5000 with
                // Rv 0.
                manager.Init(CheckHome.Map("CollectTimeSummType", (int)CheckCollectTimeSummType.TimeByMv));
                ChecksRegistryItem item = null;
                CheckHome.ForEach(new[] { 1002 }, tn => item = manager.GetChecksRegistryItem(421));

                Assert.Equal("Income:102:5000:0", string.Join(" ", item.CheckRows.Select(r => $"{r.CheckRowType}:{r.ExtCode}:{r.Summ}:{r.Rv}")));
            }
        }

        /// <summary>With the tariff table's column of the option, a row marked 0 there shows no time.</summary>
        [Fact]
        public void TimeIsLeftOutOfARowMarkedNoughtInTheColumnOfTheSettings()
        {
            // The only row has Rv 17. With CTVH_KvRV set, the slip row is expected without it.
            using (new CheckHome("CTVH_KvRV=1006", rows1002: "101.01;1;0;0;0;421;421;30000;17;;\n"))
            {
                var manager = new DialogsImpl().GetCheckManager();
                manager.Init(CheckHome.Map());

                Assert.Equal(new[] { "101:421:30000:Оклад" }, CheckHome.SlipRows(manager, 1002));
            }
        }

        /// <summary>Every slip on a sheet of its own gets the name columns that fit the longest name of all.</summary>
        [Fact]
        public void EverySheetOfASlipGetsTheNameColumnsFitted()
        {
            using (var home = new CheckHome())
            {
                Print(home, new[] { 1001, 1002 }, "CheckType", 200, "ExcelPrintMode", (int)ExcelPrintMode.OneCheckOneWsh);

                using (var wb = new OfficeService().OpenWorkbook(Directory.GetFiles(home.PathOf("Checks/2025_01")).Single()))
                {
                    // Widths of the first 21 columns of a sheet, joined, so two sheets compare as
                    // one string.
                    string Widths(int sheet) => string.Join("|", Enumerable.Range(1, 21).Select(c => wb.GetWorksheet(sheet).Column(c).ColumnWidth));
                    Assert.Equal(2, wb.WorksheetsCount);
                    // Two sheets in one workbook, one per slip, expected with identical column
                    // widths.
                    Assert.Equal(Widths(2), Widths(1));
                }
            }
        }

        /// <summary>The last slip is of a person dismissed before the month, with no timesheet: the workbook is still saved.</summary>
        [Fact]
        public void ASlipWithoutATimesheetLastIsSavedWithTheOthers()
        {
            using (var home = new CheckHome())
            {
                // Adds a DateFIx entry to 1003's account. He prints after 1001, whose slip keeps
                // the only timesheet.
                home.Write("LS/1003/kch.txt", "Combine;Field;Date;Value\n0;Kch02_F;;Сидоров\n0;Kch03_I;;Пётр\n0;Kch04_O;;Ильич\n0;idOrg;;10\n1;DateFIx;;15.12.2024\n");
                var lines = Print(home, new[] { 1001, 1003 }, "CheckType", 201, "ChecksCount", 2)[0];

                Assert.Contains(lines, l => l.EndsWith(">Сидоров Пётр Ильич (ТН:1003)"));
                // The only timesheet line allowed is Бухгалтер's, from 1001. 1003's slip must not
                // add one.
                Assert.DoesNotContain(lines, l => l.Contains("Табель") && !l.Contains("(Бухгалтер)"));
            }
        }

        [Fact]
        public void BalancesAndDebtsCarriedOverArePrintedAndABlockOfNoughtsIsLeftOut()
        {
            using (var home = new CheckHome())
            {
                // The test data give only 1001 balances. With NoPrintNullDolg, Петрова's slip must
                // not add its own balance lines, so exactly one of each is expected.
                var lines = Print(home, new[] { 1001, 1002 }, "CheckType", 201, "NoPrintNullDolg", 1, "ChecksCount", 2)[0]
                    .Select(l => l.Substring(l.IndexOf('>') + 1)).ToList();

                // Start 1500 (mv 421), end 800 (mv 422). In the worker's debt line the start has
                // no value, so empty cells dropping makes the labels adjacent and leaves 150 at
                // the end.
                Assert.Equal(new[] { "Долг за предприятием на начало месяца:|1500|Долг за предприятием на конец месяца:|800" },
                    lines.Where(l => l.StartsWith("Долг за предприятием")));
                Assert.Equal(new[] { "Долг за работником на начало месяца:|Долг за работником на конец месяца:|150" },
                    lines.Where(l => l.StartsWith("Долг за работником")));
                Assert.Contains("Петрова Анна Сергеевна (ТН:1002)", lines);
            }
        }

        [Theory]
        [InlineData("0", "Аванс", "Выплата", "Выплата")]
        [InlineData("2", "Аванс", "25.01.2025", "24.01.2025")]
        [InlineData("3", "Аванс", "Выплата (25.01.2025)", "Выплата (24.01.2025)")]
        public void PaymentsShowTheirOwnDateElseTheDateOfTheirLastStatementButAnAdvanceNone(string prPayDate, params string[] names)
        {
            // Three rows: a payment with its own date, a payment split over statements 5 and 17,
            // and an advance on statement 17. The names compared are, for each prPayDate, the
            // advance, then the dated payment, then the split one, which is expected with 17's
            // date.
            using (new CheckHome("prPayDate=" + prPayDate, rows1002: "500.01;1;0;0;0;421;421;1000;0;25.01.2025;\n" +
                                                                    "500.02;1;0;0;0;421;421;2000;0;;5:1000,17:1000\n510.01;1;0;0;0;421;421;3000;0;;17\n"))
            {
                var manager = new DialogsImpl().GetCheckManager();
                manager.Init(CheckHome.Map());

                Assert.Equal(names, CheckHome.SlipRows(manager, 1002).Select(r => r.Split(':').Last()));
            }
        }

        [Fact]
        public void RowsOfNoughtsAndServiceRowsAreLeftOut()
        {
            // Besides Оклад, a zero bonus and a 350 Служебная row of 100; only Оклад is expected.
            using (new CheckHome(rows1002: "101.01;1;0;0;0;421;421;25000;17;;\n102.01;1;0;0;0;421;421;0;0;;\n350.01;1;0;0;0;421;421;100;0;;\n"))
            {
                var manager = new DialogsImpl().GetCheckManager();
                manager.Init(CheckHome.Map());

                Assert.Equal(new[] { "101:421:25000:17:Оклад" }, CheckHome.SlipRows(manager, 1002));
            }
        }

        [Theory]
        [InlineData("noPrintNul=0", true)]
        [InlineData("noPrintNul=1", false)]
        public void AnEmptySlipIsPrintedUnlessTheSettingsLeaveItOut(string options, bool printed)
        {
            using (var home = new CheckHome(options))
            {
                var manager = new DialogsImpl().GetCheckManager();
                var saveDir = home.PathOf("Checks");
                manager.Init(CheckHome.Map("SaveDirectory", saveDir, "CheckSaveOptions", (int)CheckSave.SaveToSubDirSystemMonth,
                    "ExcelPrintMode", (int)ExcelPrintMode.OneCheckOneWb));
                var paths = new List<string>();
                // 1003 has no January rows, so his slip is the empty one. The path is taken right
                // after each PrintCheck.
                CheckHome.ForEach(new[] { 1001, 1003 }, tn =>
                {
                    manager.PrintCheck(421);
                    paths.Add(manager.GetCheckFilePath());
                });
                manager.EndPrint();

                // Line [1] of the first sheet is expected to be the person line.
                Assert.EndsWith("(ТН:1001)", CheckHome.ReadSheets(paths[0])[0][1]);
                if (printed)
                    Assert.EndsWith("Сидоров Пётр Ильич (ТН:1003)", CheckHome.ReadSheets(paths[1])[0][1]);
                else
                    Assert.Null(paths[1]);
                Assert.Equal(printed ? 2 : 1, Directory.GetFiles(Path.Combine(saveDir, "2025_01")).Length);
            }
        }
    }
}
