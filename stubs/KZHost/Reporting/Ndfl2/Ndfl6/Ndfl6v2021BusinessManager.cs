// Stand-in for the KZ host's Ndfl6v2021BusinessManager (TelnoVik.KZ.Reporting.Ndfl2.Ndfl6): the part of the host's 6-NDFL
// engine that the add-in calls, dividing a record's month incomes of section 1.3 into sections 1.4 and 1.5.
using System;
using System.Globalization;

namespace TelnoVik.KZ.Reporting.Ndfl2.Ndfl6
{
    public class Ndfl6v2021BusinessManager
    {
        /// <summary>
        /// Divides a record's month incomes of section 1.3 into section 1.4 (the incomes of each quarter's three months)
        /// and section 1.5 (the incomes from the start of the year to the quarter's end), reading fields with getValue and
        /// writing them with setValue. Nothing in the add-in names the host's fields, so the stand-in has its own layout:
        /// it reads Inc13_01 .. Inc13_12 (month incomes; empty is 0, '.' or ',') and writes Inc14_1 .. Inc14_4 and
        /// Inc15_1 .. Inc15_4 with two decimals and a dot.
        /// </summary>
        public static void DivideMonthIncome13To15(Func<string, string> getValue, Action<string, string> setValue)
        {
            if (getValue == null)
                throw new ArgumentNullException(nameof(getValue));
            if (setValue == null)
                throw new ArgumentNullException(nameof(setValue));
            decimal fromYearStart = 0;
            for (var quarter = 1; quarter <= 4; quarter++)
            {
                decimal inQuarter = 0;
                for (var month = quarter * 3 - 2; month <= quarter * 3; month++)
                    inQuarter += Amount(getValue("Inc13_" + month.ToString("D2")));
                fromYearStart += inQuarter;
                setValue("Inc14_" + quarter, inQuarter.ToString("0.00", CultureInfo.InvariantCulture));
                setValue("Inc15_" + quarter, fromYearStart.ToString("0.00", CultureInfo.InvariantCulture));
            }
        }

        private static decimal Amount(string text)
        {
            text = (text ?? "").Trim().Replace(',', '.');
            if (text.Length == 0)
                return 0;
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var amount))
                throw new FormatException("Неверная сумма дохода: " + text);
            return amount;
        }
    }
}
