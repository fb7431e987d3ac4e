/*
 * A fake KZ_HOME for the pay-slip tests is built on disk, and static helpers drive and read the
 * check code from it. The constructor writes every file into a TestKzHome: options, enterprise,
 * person list, references, three persons and the script answers. Optional arguments let a test add
 * [квиток] options or replace the rows of 1001 and 1002. ForEach makes each person current while a
 * test calls the manager, SlipRows turns GetCheckRows into comparable strings, and ReadSheets
 * flattens saved workbooks into text lines. Dispose hands cleanup to the TestKzHome.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TelnoVik.KZ.COM.Checks;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.OfficeInterop;
using usefulLib;

namespace TelnoVik.KZ.COM.Tests.Checks
{
    /// <summary>
    /// A KZ_HOME with two persons for the pay-slip jobs: 1001 Иванов (Бухгалтерия, one position) and 1002 Петрова
    /// (two positions), their calculation rows, the references and the script answers the pay slips ask for.
    /// January 2025 is month 421.
    /// </summary>
    internal sealed class CheckHome : IDisposable
    {
        /// <summary>
        /// Rows follow the header written by Person:
        /// Code;IspDoljn;Podr;Src;Subject;m;mv;Sum;Rv;Date;IdVed. So the 101.01 January row is
        /// position 1, months 421/421, sum 30000, Rv 17. The slip tests expect 101 and 102 to add
        /// up to an accrual of 30000 + 5000 = 35000.
        /// </summary>
        public const string Rows1001 =
            "1.01;1;0;0;0;421;421;1500;0;;\n" +       // balance at the start of the month
            "1.01;1;0;0;0;421;422;800;0;;\n" +        // ... and carried over to the next one
            "101.01;1;0;0;0;421;421;30000;17;;\n" +
            "101.01;1;0;0;0;420;420;28000;20;;\n" +   // December, not on the January slip
            "102.01;1;0;2;2;420;421;5000;0;;\n" +     // for December, paid in January; source 2, subject 2
            "200.01;1;0;0;0;421;422;150;0;;\n" +      // the person's debt carried over
            "300.01;1;0;0;0;421;421;4550;0;;\n" +
            "500.01;1;0;0;0;421;421;20000;0;25.01.2025;\n";

        /// <summary>
        /// Both 101 rows are on different positions (1 and 2), so the registry sums them to 25000 +
        /// 8000 = 33000 with Rv 17 + 10 = 27. The payment row carries IdVed 17, the statement that
        /// GetKassVedInfo answers for.
        /// </summary>
        public const string Rows1002 =
            "101.01;1;0;0;0;421;421;25000;17;;\n" +
            "101.02;2;0;0;0;421;421;8000;10;;\n" +
            "300.01;1;0;0;0;421;421;4290;0;;\n" +
            "500.01;1;0;0;0;421;421;28710;0;;17\n";

        /// <summary>
        /// Answers are looked up by name, narrowed by args or tn. Code 500 has no NuNameForCheck
        /// entry of its own, yet the tests expect it named Выплата, the entry given without args.
        /// The GetTabelInfo string is what the slips show as the timesheet and "отработано дней: 10
        /// (из 17)". CheckPersonSalary gives the salary in the Vtb registry.
        /// </summary>
        private const string Answers = @"
  <answer name='month_kv'><int>421</int></answer>
  <answer name='ScriptCheckName'><int>0</int></answer>
  <answer name='GetKchDoljn'><string></string></answer>
  <answer name='Sim_For_Intern_Cod'><string>0</string></answer>
  <answer name='Sim_For_Intern_Cod' args='500,1009'><string>В</string></answer>
  <answer name='Sim_For_Intern_Cod' args='510,1009'><string>А</string></answer>
  <answer name='Sim_For_Intern_Cod' args='350,1009'><string>Н</string></answer>
  <answer name='NuNameForCheck' args='1.01,0'><string>Долг за предприятием</string></answer>
  <answer name='NuNameForCheck' args='101.01,0'><string>Оклад</string></answer>
  <answer name='NuNameForCheck' args='101.02,0'><string>Оклад</string></answer>
  <answer name='NuNameForCheck' args='102.01,0'><string>Премия</string></answer>
  <answer name='NuNameForCheck' args='103.01,0'><string>Доплата</string></answer>
  <answer name='NuNameForCheck' args='200.01,0'><string>Долг за работником</string></answer>
  <answer name='NuNameForCheck' args='300.01,0'><string>НДФЛ</string></answer>
  <answer name='NuNameForCheck' args='350.01,0'><string>Служебная</string></answer>
  <answer name='NuNameForCheck'><string>Выплата</string></answer>
  <answer name='NuNameForCheck' args='510.01,0'><string>Аванс</string></answer>
  <answer name='GetKassVedInfo'><string></string></answer>
  <answer name='GetKassVedInfo' args='17,0'><string>24.01.2025</string></answer>
  <answer name='GetTabelInfo'><string>ЯЯЯВВЯЯЯЯЯВВ;10;17</string></answer>
  <answer name='FillNdflInfoMap' tn='1001'><map><item key='1'>НДФЛ-4550.00-4550.00</item></map></answer>
  <answer name='FillNdflInfoMap' tn='1002'><map><item key='1'>НДФЛ-4290.00-4290.00</item></map></answer>
  <answer name='FillNdflInfoMap'><map></map></answer>
  <answer name='GetGeneralPropsLS'><prop>ОСН</prop></answer>
  <answer name='GetPropOfCod'><prop>ОСН</prop></answer>
  <answer name='DefineCardNumberKchFieldByTemplateNumber'><string>CARD</string></answer>
  <answer name='Get_CardNumber' tn='1001'><string>40817810500000000001</string></answer>
  <answer name='Get_CardNumber' tn='1002'><string>40817810500000000002</string></answer>
  <answer name='Get_CardNumber'><string></string></answer>
  <answer name='CheckPersonSalary' tn='1001'><double>30000</double></answer>
  <answer name='CheckPersonSalary' tn='1002'><double>25000</double></answer>
  <answer name='CheckPersonSalary'><double>0</double></answer>";

        private readonly TestKzHome _home = new TestKzHome();

        /// <param name="options">Lines added to options.ini section [квиток].</param>
        public CheckHome(string options = "", string rows1001 = Rows1001, string rows1002 = Rows1002)
        {
            // The test's options are inserted after ndflInfo=1, so they land inside the [квиток]
            // section. KOD_BL_FSS names code 190 of the tariff table.
            Write("options.ini", "[system]\nCurrentDate=15.01.2025\nSystemMonth=421\nCurrentTn=1001\nBaseEnterprise=1\n" +
                                 "[квиток]\nndflInfo=1\n" + options + "\n[блист]\nKOD_BL_FSS=190\n");
            Write("enterprises.ini", "[1]\nИМЯП=ООО \"Ромашка\"\nИНН=6658000001\n");
            // All three persons are selectable. ForEach finds them by Tn through this list.
            Write("ls_list.txt", "Id;Tn;Snils;Selected;Filter;Access\np1;1001;;1;1;All\np2;1002;;2;1;All\np3;1003;;3;1;All\n");
            Write("refs/departments.txt", "Code;OrgId;Name\n10;1;Бухгалтерия\n20;1;Плановый отдел\n");
            Write("refs/sources.txt", "IntCode;ExtCode\n1;01\n2;02\n");
            Write("refs/subjects.txt", "IntCode;ExtCode\n1;100\n2;200\n");
            // Columns are IntCode;ExtCode;ShortName;Alg;CalcOrder;Nach;Mnim. The slip order of the
            // tests follows what these rows give: 102 before the balance row 1, and 200 last with
            // CalcOrder 990.
            Write("refs/tvx.txt", "IntCode;ExtCode;ShortName;Alg;CalcOrder;Nach;Mnim\n1;1;Остаток;0;1;0;0\n101;101;Оклад;1;10;1;0\n" +
                                  "102;102;Премия;2;20;1;0\n103;103;Доплата;3;30;1;0\n180;180;Подарок;0;180;1;1\n190;190;Пособие;0;190;1;1\n" +
                                  "200;200;Долг;0;990;0;0\n300;300;НДФЛ;256;300;0;0\n350;350;Служебная;0;350;0;0\n" +
                                  "500;500;Выплата;500;500;0;0\n510;510;Аванс;500;490;0;0\n");
            Person(1001, "Иванов", "Иван", "Иванович", 10, "1;0;0101;Бухгалтер;1;10;1;1\n", rows1001);
            Person(1002, "Петрова", "Анна", "Сергеевна", 20, "1;0;0205;Экономист;1;20;1;1\n2;0;0310;Кассир;0;20;2;1\n", rows1002);
            // Сидоров's only row is of month 420, so his January slip has no rows. The empty-slip
            // tests rest on this.
            Person(1003, "Сидоров", "Пётр", "Ильич", 10, "1;0;0101;Бухгалтер;1;10;1;1\n", "101.01;1;0;0;0;420;420;1000;0;;\n");
            Write("scripts.xml", "<scripts>" + Answers + "</scripts>");
        }

        public string Root => _home.Root;

        public string PathOf(string relative) => _home.PathOf(relative);

        public void Write(string relative, string text) => _home.Write(relative, text);

        /// <summary>
        /// Writes one person's account as three files under LS/{tn}. The kch.txt surname, name and
        /// patronymic make the "Фамилия Имя Отчество (ТН:n)" line, and idOrg holds the department
        /// code from refs/departments.txt.
        /// </summary>
        private void Person(int tn, string surname, string name, string patronymic, int department, string positions, string rows)
        {
            Write($"LS/{tn}/kch.txt", $"Combine;Field;Date;Value\n0;Kch02_F;;{surname}\n0;Kch03_I;;{name}\n0;Kch04_O;;{patronymic}\n0;idOrg;;{department}\n");
            // Each positions line is Combine;IdHost;Kod;Name;Base;Podr;Src;Subject. Петрова's
            // position 1 (Экономист, Base 1) is the one the slips expect to be printed.
            Write($"LS/{tn}/dolgn.txt", "Combine;IdHost;Kod;Name;Base;Podr;Src;Subject\n" + positions);
            Write($"LS/{tn}/rows.txt", "Code;IspDoljn;Podr;Src;Subject;m;mv;Sum;Rv;Date;IdVed\n" + rows);
        }

        /// <summary>The script's settings map (IMapVariant) for CheckManager.Init.</summary>
        public static IMapVariant Map(params object[] pairs)
        {
            var map = new MapVariant();
            // Arguments are read as key, value pairs. With an odd count, the last key reads
            // pairs[i + 1] past the end and throws IndexOutOfRangeException.
            for (int i = 0; i < pairs.Length; i += 2)
                map.Add(pairs[i], pairs[i + 1]);
            return map;
        }

        /// <summary>Runs action for each person as the host does: the person's account read and current meanwhile.</summary>
        public static void ForEach(IEnumerable<int> tns, Action<int> action)
        {
            // Each person's ReadLS result is disposed right after its action. That keeps exactly
            // one person current while the manager runs for them.
            var list = new KZApp(true).GetService<ILsList>();
            foreach (var tn in tns)
                using (list.ReadLS(list.IdFromTn(tn)))
                    action(tn);
        }

        /// <summary>The slip rows of the month of one person: "ExtCode:MonthV:Summ[:Rv]:Name" in slip order.</summary>
        public static string[] SlipRows(CheckManager manager, int tn, int month = 421)
        {
            string[] result = null;
            // The lambda runs once inside ForEach, so result is set before it is returned. Rv is
            // added only when nonzero: "101:421:30000:17:Оклад" but "300:421:4550:НДФЛ".
            ForEach(new[] { tn }, t => result = manager.GetCheckRows(month)
                .Select(r => $"{r.ExtCode}:{r.MonthV}:{r.Summ}{(r.Rv != 0 ? ":" + r.Rv : "")}:{r.Name}").ToArray());
            return result;
        }

        /// <summary>Every sheet of a workbook as lines: the non-empty cells of a row joined by '|'.</summary>
        public static List<string[]> ReadSheets(string path)
        {
            var sheets = new List<string[]>();
            using (var wb = new OfficeService().OpenWorkbook(path))
                for (int s = 1; s <= wb.WorksheetsCount; s++)
                {
                    var sheet = wb.GetWorksheet(s);
                    var lines = new List<string>();
                    // Only rows 1–120 and columns 1–21 are read, so content beyond them is not
                    // seen.
                    for (int r = 1; r <= 120; r++)
                    {
                        // Doubles are formatted invariantly, so 35000 reads "35000" on any
                        // culture. Empty cells are dropped, so cell positions are lost and only
                        // their order stays.
                        var cells = Enumerable.Range(1, 21).Select(c => sheet.Cell(r, c).Value)
                            .Select(v => v is double d ? d.ToString(CultureInfo.InvariantCulture) : v?.ToString() ?? "").Where(v => v.Length > 0).ToList();
                        if (cells.Count > 0)
                            lines.Add(sheet.Name + ">" + string.Join("|", cells));
                    }
                    sheets.Add(lines.ToArray());
                }
            return sheets;
        }

        public void Dispose() => _home.Dispose();
    }
}
