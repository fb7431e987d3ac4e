// Stand-in for the KZ host's StringHelpers (TelnoVik.KZ.Common): C-like number parsing and the formatting of money.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace TelnoVik.KZ.Common
{
    public static class StringHelpers
    {
        /// <summary>As C atoi: leading blanks, a sign, then digits up to the first other character; 0 when none.</summary>
        public static int Atoi(this string s)
        {
            if (s == null)
                return 0;
            var i = SkipBlanks(s, 0);
            var negative = false;
            if (i < s.Length && (s[i] == '-' || s[i] == '+'))
            {
                negative = s[i] == '-';
                i++;
            }
            long value = 0;
            for (; i < s.Length && s[i] >= '0' && s[i] <= '9'; i++)
            {
                value = value * 10 + (s[i] - '0');
                if (value > (long)int.MaxValue + 1)
                    break;
            }
            value = negative ? -value : value;
            return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, value));
        }

        /// <summary>As C atof: the longest leading number (sign, digits, '.' or ',' as the decimal point, exponent); 0 when none.</summary>
        public static double Atof(this string s)
        {
            if (s == null)
                return 0;
            var start = SkipBlanks(s, 0);
            var number = new StringBuilder();
            var i = start;
            if (i < s.Length && (s[i] == '-' || s[i] == '+'))
                number.Append(s[i++]);
            var digits = 0;
            for (; i < s.Length && char.IsDigit(s[i]); i++, digits++)
                number.Append(s[i]);
            if (i < s.Length && (s[i] == '.' || s[i] == ','))
            {
                number.Append('.');
                for (i++; i < s.Length && char.IsDigit(s[i]); i++, digits++)
                    number.Append(s[i]);
            }
            if (digits == 0)
                return 0;
            if (i < s.Length && (s[i] == 'e' || s[i] == 'E'))
            {
                var exponent = new StringBuilder("E");
                var j = i + 1;
                if (j < s.Length && (s[j] == '-' || s[j] == '+'))
                    exponent.Append(s[j++]);
                var expDigits = 0;
                for (; j < s.Length && char.IsDigit(s[j]); j++, expDigits++)
                    exponent.Append(s[j]);
                if (expDigits > 0)
                    number.Append(exponent);
            }
            return double.TryParse(number.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        /// <summary>The integer a text starts with (as <see cref="Atoi"/>).</summary>
        public static int ToInt(this string s) => Atoi(s);

        /// <summary>The number a text starts with, '.' or ',' as the decimal point (as <see cref="Atof"/>).</summary>
        public static double ToDouble(this string s) => Atof(s);

        /// <summary>Two decimals with '.' as the point, as money is written in the host's files: 1234.5 gives "1234.50".</summary>
        public static string ToStringF2(this double value) => value.ToString("F2", CultureInfo.InvariantCulture);

        public static string ToStringF2(this float value) => ToStringF2((double)value);

        /// <summary>The part of s from start of at most length characters, cut to the text's bounds; "" for null.</summary>
        public static string SafeSubstring(this string s, int start, int length)
        {
            if (string.IsNullOrEmpty(s) || start >= s.Length || length <= 0)
                return "";
            start = Math.Max(0, start);
            return s.Substring(start, Math.Min(length, s.Length - start));
        }

        /// <summary>
        /// Cuts text into pieces of at most size characters, each ending after the last separator that fits (or at size when
        /// none does); the pieces are trimmed. Always at least one piece.
        /// </summary>
        public static string[] SplitBySize(string s, int size, char[] separators)
        {
            var parts = new List<string>();
            var rest = (s ?? "").Trim();
            while (rest.Length > size && size > 0)
            {
                var cut = rest.LastIndexOfAny(separators ?? new char[0], size - 1) + 1;
                if (cut <= 0)
                    cut = size;
                parts.Add(rest.Substring(0, cut).Trim());
                rest = rest.Substring(cut).Trim();
            }
            if (rest.Length > 0 || parts.Count == 0)
                parts.Add(rest);
            return parts.ToArray();
        }

        private static int SkipBlanks(string s, int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i]))
                i++;
            return i;
        }
    }
}
