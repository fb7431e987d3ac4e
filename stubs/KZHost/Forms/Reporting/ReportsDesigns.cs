// Stand-in for the KZ host's report period helpers (TelnoVik.KZ.Forms.Reporting): ReportPeriodSelection and
// ReportsDesigns (the names of report periods and the period a date falls in).
using System;
using System.Globalization;

namespace TelnoVik.KZ.Forms.Reporting
{
    public enum ReportPeriodSelection
    {
        Month,
        Quarter,
        Year
    }

    public static class ReportsDesigns
    {
        /// <summary>
        /// The name of the period that ends with month (1..12): "март" for a month, "1 квартал" for a quarter, "год" for
        /// a year.
        /// </summary>
        public static string CalcPeriodName(ReportPeriodSelection selection, int month)
        {
            switch (selection)
            {
                case ReportPeriodSelection.Month:
                    return new CultureInfo("ru-RU").DateTimeFormat.MonthNames[Math.Max(1, Math.Min(12, month)) - 1].ToLowerInvariant();
                case ReportPeriodSelection.Quarter:
                    return (Math.Max(1, Math.Min(12, month)) + 2) / 3 + " квартал";
                default:
                    return "год";
            }
        }

        /// <summary>The period date falls in: its year and its last month (the month itself, 3/6/9/12, or 12).</summary>
        public static void CalcCurrentPeriod(DateTime date, ReportPeriodSelection selection, ref int year, ref int month)
        {
            year = date.Year;
            switch (selection)
            {
                case ReportPeriodSelection.Month:
                    month = date.Month;
                    break;
                case ReportPeriodSelection.Quarter:
                    month = (date.Month + 2) / 3 * 3;
                    break;
                default:
                    month = 12;
                    break;
            }
        }
    }
}
