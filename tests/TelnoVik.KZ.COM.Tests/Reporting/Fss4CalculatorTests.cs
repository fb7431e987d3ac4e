/*
 * Checks the FSS-4 calculators from TelnoVik.KZ.COM.Forms.FSS4 against hand-worked totals. Each
 * test runs inside a ReportHome.Create() using block, builds its parameters through Params, feeds
 * sums into the calculators, then reads back period, month or row totals. Params fixes a six-month
 * period whose three months are indexes 3, 4 and 5, and the asserted numbers rest on that choice.
 */
using TelnoVik.KZ.COM.Forms.FSS4;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Reporting
{
    public class Fss4CalculatorTests
    {
        /// <summary>The parameters as a script makes them: through the factory, then the period's fields.</summary>
        private static ParamsFss4 Params(int period = 6)
        {
            // The object is created by assembly and type name through KZFactory rather than by
            // new, so the test takes the same path a script does.
            var p = (ParamsFss4)new KZFactory().CreateObject("TelnoVik.KZ.COM.dll", "TelnoVik.KZ.COM.Forms.FSS4.ParamsFss4");
            p.CountMesPeriod = period;
            // The Ske test relies on index 3 being the first month, so its sums at index 3 land in
            // SumMes1 and TaxMes1.
            p.Mes1 = 3;
            p.Mes2 = 4;
            p.Mes3 = 5;
            return p;
        }

        [Fact]
        public void CalculatorsOfTheFactoryGiveTheirTotals()
        {
            using (ReportHome.Create())
            {
                var p = Params();
                var factory = (Fss4Factory)new KZFactory().CreateFss4Factory();

                var basic = (BaseFss4)factory.CreateBaseFss4();
                basic.Initial(p);
                // Indexes 0 and 4 fall inside the six-month period and index 6 does not, so the
                // period sum is 1000.55 + 2000 = 3000.55.
                basic.AddSumma(1000.55, 0);
                basic.AddSumma(2000, 4);
                basic.AddSumma(500, 6); // after the period
                var chisl = (ChislFss4)factory.CreateChislFss4();
                chisl.Rab = 60;
                // The expected 10 matches 60 spread over the 6-month period, with nothing
                // attested.
                chisl.RabCorrection(0, p);
                var bl = (BlFss4)factory.CreateBlFss4();
                bl.AddTravma(100.5, bl.Period);
                bl.AddTravma(50, bl.Period);
                var budjet = (BudjetFss4)factory.CreateBudjetFss4();
                budjet.SetSum(100, 0);
                // Index 8 lies outside the period, so GetSumPer(6, 0) keeps only the 100.
                budjet.SetSum(10, 8);
                var skeLs = (SkeLsFss4)factory.CreateSkeLsFss4();
                skeLs.Initial();
                // The second SetSum at the same index replaces the first, so GetSum(1) gives 20,
                // not 30.
                skeLs.SetSum(10, 1);
                skeLs.SetSum(20, 1);
                var reestr = (ReestrFss4)factory.CreateReestrFss4();
                reestr.AddItem();
                reestr.AddItem();
                // Both rows add to column 0, so after CalcItog the column 0 total is 100 + 50 =
                // 150.
                reestr.AddSum(0, 0, 100);
                reestr.AddSum(1, 0, 50);
                reestr.CalcItog();
                var lsReestr = (LsReestrFss4)factory.CreateLsReestrFss4();
                lsReestr.Initial(p);
                lsReestr.InitLs();
                lsReestr.AddSumma(100, 0);
                // Index 11 lies beyond the six-month period, so only the first 100 counts.
                lsReestr.AddSumma(100, 11);

                Assert.Equal(2, p.RoundTr);
                Assert.Equal(3000.55, basic.GetSummaPeriod(), 6);
                Assert.Equal(new[] { 3, 4, 5 }, new[] { basic.Month1, basic.Month2, basic.Month3 });
                Assert.Equal(10, chisl.GetRab());
                Assert.Equal(150.5, bl.GetTravma(bl.Period));
                Assert.Equal(100, budjet.GetSumPer(6, 0));
                Assert.Equal(20, skeLs.GetSum(1));
                Assert.Equal(150, reestr.GetItogSum(0));
                Assert.Equal(100, lsReestr.GetSummaPeriod());
                Assert.Equal(2, ((PodpisantFss4)factory.CreatePodpisantFss4()).Agent);
            }
        }

        [Theory]
        [InlineData(true, 7.04)]
        [InlineData(false, 7.05)]
        public void TaxIsRoundedKeepingThePeriodSumOrMonthByMonth(bool keepPeriodSum, double expected)
        {
            using (ReportHome.Create())
            {
                var basic = new BaseFss4();
                basic.Initial(Params());
                for (var month = 0; month < 3; month++)
                    basic.AddTax(2.345, month);

                // The three months hold 2.345 each, 7.035 in all. Rounding the period sum gives
                // 7.04, while rounding each month first gives 2.35 × 3 = 7.05.
                if (keepPeriodSum)
                    basic.TaxRoundPeriod(2);
                else
                    basic.TaxRoundEveryMonth(2);

                Assert.Equal(expected, basic.GetTaxPeriod(), 6);
            }
        }

        [Theory]
        [InlineData(0, false, 25.8, 0, 4)]
        [InlineData(1, false, 25.8, 0, 5)]
        [InlineData(1, true, 4, 6, 5)] // a mean of 4 and 6 attested over 6 months: 5, already whole
        public void AverageHeadcountIsRoundedAndRaisedWithFshc(int fshc, bool meanQuantity, double rab, double attest, double expected)
        {
            using (ReportHome.Create())
            {
                var p = Params();
                p.Fshc = fshc;
                p.IsMeanQuantityPeriod = meanQuantity;
                // The 25.8 cases expect 4 with Fshc 0 and 5 with Fshc 1, so Fshc 1 moves the
                // figure up to the next whole number instead of rounding it down.
                var chisl = new ChislFss4 { Rab = rab };

                chisl.RabCorrection(attest, p);

                Assert.Equal(expected, chisl.GetRab());
            }
        }

        [Fact]
        public void SkeTotalsAddRoundedRowsWithTheirTaxAndTheBudget()
        {
            using (ReportHome.Create())
            {
                var p = Params();
                p.Budj = 1;
                var budjet = new BudjetFss4();
                budjet.SetSum(100, 3);
                budjet.SetTax(3, 3);
                var ske = new SkeFss4();
                ske.AddItem();
                ske.AddItem();
                // Rows are rounded to cents before they are added: 1000.004 becomes 1000.00 and
                // 500.006 becomes 500.01. That makes 1500.01, and the budget's 100 at index 3
                // (Budj is 1) brings it to 1600.01.
                ske.AddSum(1000.004, 0, 3, 0);
                ske.AddSum(500.006, 1, 3, 0);
                // For tax, 2.2 at index 3 plus the budget's 3 gives TaxMes1 5.2, and 1.1 at index
                // 4 is TaxMes2. TaxFull is 6.3.
                ske.AddSum(2.2, 0, 3, 2);
                ske.AddSum(1.1, 1, 4, 2);

                ske.CalcItog(p, budjet);

                Assert.Equal(1600.01, ske.GetItog(ske.SumFull), 6);
                Assert.Equal(1600.01, ske.GetItog(ske.SumMes1), 6);
                Assert.Equal(6.3, ske.GetItog(ske.TaxFull), 6);
                Assert.Equal(5.2, ske.GetItog(ske.TaxMes1), 6);
                Assert.Equal(1.1, ske.GetItog(ske.TaxMes2), 6);
            }
        }
    }
}
