// Stand-in support for the KZ host's benefits engine (TelnoVik.KZ.Fss.Pvso): parsing and formatting shared by the
// PVSO printers and the SEDO export (dates, digits, SNILS, word wrap).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace TelnoVik.KZ.Fss.Pvso
{
    internal static class PvsoFormat
    {
        private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "yyyy-MM-dd", "yyyyMMdd", "dd/MM/yyyy" };

        /// <summary>A date as the host and the add-in write it (dd.MM.yyyy, yyyy-MM-dd, yyyyMMdd, ...); null when blank or invalid.</summary>
        public static DateTime? ParseDate(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            DateTime date;
            if (DateTime.TryParseExact(text.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            return null;
        }

        /// <summary>The host's empty date is a date before 1901 (its zero date); a real date comes after.</summary>
        public static bool IsSet(DateTime date)
        {
            return date.Year > 1900 && date != DateTime.MaxValue;
        }

        public static string Digits(string text)
        {
            return new string((text ?? "").Where(char.IsDigit).ToArray());
        }

        /// <summary>SNILS written as 123-456-789 01; anything but 11 digits is returned trimmed as it was.</summary>
        public static string FormatSnils(string snils)
        {
            var digits = Digits(snils);
            if (digits.Length != 11)
                return (snils ?? "").Trim();
            return digits.Substring(0, 3) + "-" + digits.Substring(3, 3) + "-" + digits.Substring(6, 3) + " " + digits.Substring(9, 2);
        }

        /// <summary>
        /// Checks the SNILS control number: the first nine digits weighted 9..1 and summed; a sum below 100 is the
        /// control number itself, 100 and 101 give 00, a larger sum is taken modulo 101 (100 again giving 00).
        /// Numbers up to 001-001-998 carry no control number and pass.
        /// </summary>
        public static bool IsSnilsValid(string snils)
        {
            var digits = Digits(snils);
            if (digits.Length != 11)
                return false;
            var number = long.Parse(digits.Substring(0, 9), CultureInfo.InvariantCulture);
            if (number <= 1001998)
                return true;
            var sum = 0;
            for (var i = 0; i < 9; i++)
                sum += (digits[i] - '0') * (9 - i);
            int control;
            if (sum < 100)
                control = sum;
            else if (sum <= 101)
                control = 0;
            else
            {
                control = sum % 101;
                if (control == 100)
                    control = 0;
            }
            return control == int.Parse(digits.Substring(9, 2), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Splits text into lines of at most width characters, breaking between words; a word longer than a line is
        /// cut. Gives at least one line.
        /// </summary>
        public static List<string> Wrap(string text, int width)
        {
            var lines = new List<string>();
            if (width < 1)
                width = 1;
            var line = new StringBuilder();
            foreach (var word in (text ?? "").Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var rest = word;
                if (line.Length > 0 && line.Length + 1 + rest.Length <= width)
                {
                    line.Append(' ').Append(rest);
                    continue;
                }
                if (line.Length > 0)
                {
                    lines.Add(line.ToString());
                    line.Clear();
                }
                while (rest.Length > width)
                {
                    lines.Add(rest.Substring(0, width));
                    rest = rest.Substring(width);
                }
                line.Append(rest);
            }
            if (line.Length > 0 || lines.Count == 0)
                lines.Add(line.ToString());
            return lines;
        }
    }
}
