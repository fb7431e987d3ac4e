using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelnoVik.KZ.COM.SzvmRsvComparator;
using TelnoVik.KZ.COM.SzvmRsvComparator.Form;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using Xunit;
using static TelnoVik.KZ.COM.Tests.Comparators.ReportFiles;

namespace TelnoVik.KZ.COM.Tests.Comparators
{
    public class SzvmRsvTests
    {
        private const string A = "112-233-445 95;Андреев;Антон;Петрович";
        private const string B = "123-456-789 01;Борисова;Вера;Ивановна";
        private const string C = "234-567-890 12;Васильев;Глеб;Олегович";
        private const string D = "345-678-901 23;Григорьев;Денис;Юрьевич";

        /// <summary>
        /// SZV-M for January to March 2021 (an original and a corrective for January, an original and a cancelling one for
        /// February, an original for March) and RSV for the first quarter (an original and a corrective), the upper-case
        /// extensions of the PFR's files among them.
        /// </summary>
        private static string WritePacks(TestKzHome home)
        {
            var dir = home.PathOf("packs");
            Write(dir, "СЗВ-М/01_исх.XML", Szvm(2021, 1, "исх", "2021-02-05T10:00:00", A, B));
            Write(dir, "СЗВ-М/01_доп.xml", Szvm(2021, 1, "доп", "2021-02-10T10:00:00", C));
            Write(dir, "СЗВ-М/02_исх.xml", Szvm(2021, 2, "исх", "2021-03-05T10:00:00", A, B));
            Write(dir, "СЗВ-М/02_отмн.xml", Szvm(2021, 2, "отмн", "2021-03-06T10:00:00", B));
            Write(dir, "СЗВ-М/03_исх.Xml", Szvm(2021, 3, "исх", "2021-04-05T10:00:00", A, C));
            Write(dir, "РСВ/NO_RASCHSV_1.XML", Rsv(2021, "21", 0, A + ";1=100 2=100 3=100", C + ";1=50", D + ";2=70"));
            Write(dir, "РСВ/NO_RASCHSV_2.xml", Rsv(2021, "21", 1, C + ";1=50 2=0.00"));
            return dir;
        }

        private static string[] Months(IEnumerable<ReportItem> items) =>
            items.Select(i => i.PersonItem.Fio.Split(' ')[0] + " " + i.Month).OrderBy(s => s).ToArray();

        [Fact]
        public void SzvmFilesGiveWhoIsReportedInWhichMonth()
        {
            using (var home = new TestKzHome())
            {
                var options = new ComparatorVm { PackDirectory = WritePacks(home), DateBegin = new DateTime(2021, 1, 1), DateEnd = new DateTime(2021, 2, 1) };

                SzvmHelper.FillData(options, out var szvm);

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

                Assert.Equal(new[] { "АНДРЕЕВ 01.2021", "АНДРЕЕВ 02.2021", "АНДРЕЕВ 03.2021", "ВАСИЛЬЕВ 01.2021", "ГРИГОРЬЕВ 02.2021" }, Months(rsv));
            }
        }
    }
}
