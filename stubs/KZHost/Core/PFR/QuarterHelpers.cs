// Stand-in for the KZ host's quarter/month conversions of the pension reports (TelnoVik.KZ.Core.PFR).
using System;

namespace TelnoVik.KZ.Core.PFR
{
    public static class QuarterHelpers
    {
        /// <summary>Quarter (1..4) of a month of the year (1..12): 5 → 2.</summary>
        public static int YearMonthToQuarter(this int month)
        {
            if (month < 1 || month > 12)
                throw new ArgumentOutOfRangeException(nameof(month), month, "Месяц должен быть от 1 до 12");
            return (month - 1) / 3 + 1;
        }

        /// <summary>Month of the year for a month (1..3) inside a quarter (1..4): quarter 2, month 3 → 6.</summary>
        public static int QuarterToYearMonth(this int quarter, int monthInQuarter)
        {
            if (quarter < 1 || quarter > 4)
                throw new ArgumentOutOfRangeException(nameof(quarter), quarter, "Квартал должен быть от 1 до 4");
            if (monthInQuarter < 1 || monthInQuarter > 3)
                throw new ArgumentOutOfRangeException(nameof(monthInQuarter), monthInQuarter, "Месяц квартала должен быть от 1 до 3");
            return (quarter - 1) * 3 + monthInQuarter;
        }
    }
}
