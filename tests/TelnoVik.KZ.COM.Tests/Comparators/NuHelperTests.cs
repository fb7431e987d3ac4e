using System;
using TelnoVik.KZ.COM.NalogAutoFix;
using Xunit;
using static TelnoVik.KZ.COM.Tests.Comparators.ReportFiles;

namespace TelnoVik.KZ.COM.Tests.Comparators
{
    public class NuHelperTests
    {
        /// <summary>
        /// Tax codes 300-302 and 310 are main, 500, 501, 505 and 506 second ones; table 2 pairs external codes 1302 with
        /// 1505 and 1506 (and 9999, which the script knows no internal code of, with 1500).
        /// </summary>
        private static NuHelper Helper(TestKzHome home)
        {
            home.Write("options.ini", "[fixNu]\nCllNU_300=300-302 310\nCllNU_500=500 501 505-506\nSootvSet=2\n");
            home.Write("refs/tvx.txt", "IntCode;ExtCode;ShortName;Alg;CalcOrder;Nach;Mnim\n300;1300;НДФЛ;256;300;0;0\n301;1301;НДФЛ 30%;261;301;0;0\n" +
                                       "302;1302;НДФЛ 35%;40;302;0;0\n310;1310;НДФЛ див.;257;310;0;0\n500;1500;Перерасчет НДФЛ;256;500;0;0\n" +
                                       "501;1501;Перерасчет 30%;261;501;0;0\n505;1505;Возврат НДФЛ;40;505;0;0\n506;1506;Возврат 2;40;495;0;0\n");
            home.Write("ZPL/TABLSET2/Tabl2.sum", "MAIN:N:4;SECOND:N:4\n1302;1505\n1302;1506\n9999;1500\n");
            home.Write("scripts.xml", "<scripts><answer name=\"Extern_To_Intern\" args=\"1302\"><int>302</int></answer>" +
                                      "<answer name=\"Extern_To_Intern\" args=\"1505\"><int>505</int></answer>" +
                                      "<answer name=\"Extern_To_Intern\" args=\"1506\"><int>506</int></answer>" +
                                      "<answer name=\"Extern_To_Intern\" args=\"1500\"><int>500</int></answer>" +
                                      "<answer name=\"Extern_To_Intern\"><int>0</int></answer></scripts>");
            // As DialogsImpl.GetNuHelper creates it (whose helper is kept for the process).
            return new NuHelper(Managers());
        }

        [Fact]
        public void NuHelperTakesItsListsFromTheOptionsAndTheAlgorithmsFromTheReference()
        {
            using (var home = new TestKzHome())
            {
                var helper = Helper(home);

                Assert.Equal("300, 301, 302, 310", helper.GetMainNalogList());
                Assert.Equal("500, 501, 505, 506", helper.GetSecondNalogList());
                Assert.Equal(new[] { true, true, false, true, false }, Array.ConvertAll(new[] { 300, 301, 302, 310, 101 }, helper.IsNalogDopVznosiPf));
            }
        }

        /// <summary>A pair of the table first (the first pair of a code wins), else a code of the same algorithm in the other list.</summary>
        [Theory]
        [InlineData(302, 505, 506, 302)] // the table
        [InlineData(300, 500, 500, 300)] // the same algorithm 256
        [InlineData(310, -1, 310, -1)] // no other code of algorithm 257
        [InlineData(999, -1, 999, -1)] // not in the reference
        public void NuHelperFindsTheCodeOfTheOtherList(int main, int second, int secondGiven, int mainFound)
        {
            using (var home = new TestKzHome())
            {
                var helper = Helper(home);

                Assert.Equal(second, helper.GetSecondNalogCode(main));
                Assert.Equal(mainFound, helper.GetMailNalogCode(secondGiven));
            }
        }
    }
}
