// Stand-in for the KZ host's ReportsDesigns and ReportPeriodSelection (TelnoVik.KZ.Forms.Reporting).
using System;

namespace TelnoVik.KZ.Forms.Reporting
{
    /// <summary>How a report's period is chosen: by month, by cumulative quarter or by year.</summary>
    public enum ReportPeriodSelection
    {
        Month,
        Quarter,
        Year,
    }

    /// <summary>Period names and period snapping shared by the report dialogs.</summary>
    public static class ReportsDesigns
    {
        private static readonly string[] MonthNames =
        {
            "январь", "февраль", "март", "апрель", "май", "июнь",
            "июль", "август", "сентябрь", "октябрь", "ноябрь", "декабрь"
        };

        private static readonly string[] QuarterNames = { "1 квартал", "полугодие", "9 месяцев", "год" };

        /// <summary>
        /// Name of the period that ends in the given month: for Quarter the cumulative period of the
        /// quarter holding the month (3 → "1 квартал", 6 → "полугодие", 9 → "9 месяцев", 12 → "год"),
        /// for Month the month's name, for Year "год".
        /// </summary>
        public static string CalcPeriodName(ReportPeriodSelection selection, int month)
        {
            if (month < 1 || month > 12)
                throw new ArgumentOutOfRangeException(nameof(month), month, "Месяц должен быть от 1 до 12");
            switch (selection)
            {
                case ReportPeriodSelection.Month:
                    return MonthNames[month - 1];
                case ReportPeriodSelection.Quarter:
                    return QuarterNames[(month - 1) / 3];
                default:
                    return "год";
            }
        }

        /// <summary>
        /// The reporting period that holds the date: its year, and its last month (the date's month
        /// for Month, the last month of the date's quarter for Quarter, 12 for Year).
        /// </summary>
        public static void CalcCurrentPeriod(DateTime date, ReportPeriodSelection selection, ref int year, ref int month)
        {
            year = date.Year;
            switch (selection)
            {
                case ReportPeriodSelection.Month:
                    month = date.Month;
                    break;
                case ReportPeriodSelection.Quarter:
                    month = ((date.Month - 1) / 3 + 1) * 3;
                    break;
                default:
                    month = 12;
                    break;
            }
        }
    }
}
