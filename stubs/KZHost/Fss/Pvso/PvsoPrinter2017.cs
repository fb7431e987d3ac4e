// Stand-in for the KZ host's PvsoPrinter2017 (TelnoVik.KZ.Fss.Pvso): helpers that write text into the cell-per-letter
// ranges of the FSS claim forms through the host's Excel wrapper. The wrapper gives no access to the single cells of
// a range, so a text goes into the range as a whole (cut to what the range holds, one line per row of the range).
using System;
using System.Linq;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.Fss.Pvso
{
    public static class PvsoPrinter2017
    {
        /// <summary>How many letters a range holds: one letter per sparse columns, on each row of the range.</summary>
        public static int RangeCapacity(IRange range, int sparse = 5)
        {
            if (sparse < 1)
                sparse = 1;
            return range.ColumnsCount / sparse * range.RowsCount;
        }

        /// <summary>
        /// Writes s into the range, cut to its capacity; a range of several rows gets the text split into lines of
        /// ColumnsCount / sparse letters.
        /// </summary>
        public static void PrintStringToRange(string s, IRange range, int sparse)
        {
            if (range == null)
                return;
            s = s ?? "";
            var perLine = Math.Max(1, range.ColumnsCount / Math.Max(1, sparse));
            var rows = Math.Max(1, range.RowsCount);
            if (s.Length > perLine * rows)
                s = s.Substring(0, perLine * rows);
            if (rows > 1 && s.Length > perLine)
            {
                var lines = Enumerable.Range(0, (s.Length + perLine - 1) / perLine)
                    .Select(i => s.Substring(i * perLine, Math.Min(perLine, s.Length - i * perLine)));
                s = string.Join("\n", lines);
            }
            range.Value = s;
        }

        /// <summary>Writes s into the range as one text, without splitting it into letter cells.</summary>
        public static void PrintStringToRangeWithoutSeparators(string s, IRange range)
        {
            if (range == null)
                return;
            range.Value = s ?? "";
        }

        /// <summary>Reads back a text written by PrintStringToRange: the range's text with the line breaks removed.</summary>
        public static string ReadSingleStringFromRange(IRange range, int sparse)
        {
            if (range == null)
                return "";
            return (range.StringValue ?? "").Replace("\r", "").Replace("\n", "").Trim();
        }

        /// <summary>
        /// Splits s between two one-line ranges: the first gets at most len1 letters, broken between words, the second
        /// the rest, cut to len2.
        /// </summary>
        public static void PrintStringInTwoRow(string s, IWorksheet sh, string rangeName1, string rangeName2, int len1, int len2)
        {
            s = (s ?? "").Trim();
            string first = s, second = "";
            if (s.Length > len1)
            {
                var cut = s.LastIndexOf(' ', Math.Min(len1, s.Length - 1));
                if (cut <= 0)
                    cut = len1;
                first = s.Substring(0, cut).TrimEnd();
                second = s.Substring(cut).Trim();
            }
            if (second.Length > len2)
                second = second.Substring(0, len2);
            sh.Range(rangeName1).Value = first;
            sh.Range(rangeName2).Value = second;
        }

        /// <summary>
        /// A phone number without spaces, keeping digits, '+', '(', ')' and '-'; when longer than len, without its separators
        /// '(', ')' and '-', and only then cut to len characters.
        /// </summary>
        public static string PreparePhoneNumber(string phone, int len)
        {
            var kept = new string((phone ?? "").Where(c => char.IsDigit(c) || c == '+' || c == '(' || c == ')' || c == '-').ToArray());
            if (kept.Length > len)
                kept = new string(kept.Where(c => char.IsDigit(c) || c == '+').ToArray());
            return kept.Length > len ? kept.Substring(0, len) : kept;
        }

        /// <summary>A bank account as its digits only.</summary>
        public static string PrepareBankAccount(string account)
        {
            return PvsoFormat.Digits(account);
        }

        /// <summary>Deletes the rows of the e-mail range when there is no e-mail to print.</summary>
        public static void DeleteEmailRowIfNeed(IWorksheet sh, string email, string rangeName)
        {
            if (!string.IsNullOrWhiteSpace(email))
                return;
            var range = sh.Range(rangeName);
            sh.DeleteRows(range.FirstRow, Math.Max(1, range.RowsCount));
        }

        /// <summary>How many lines of width letters the text needs when wrapped between words (at least one).</summary>
        public static int CalcNeedCountRow(string text, int width)
        {
            return PvsoFormat.Wrap(text, width).Count;
        }
    }
}
