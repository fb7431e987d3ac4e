// Stand-in support for the host's Excel wrapper (TelnoVik.KZ.OfficeInterop): A1 addresses and the shifting of
// row or column spans when rows or columns are inserted or deleted.
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TelnoVik.KZ.OfficeInterop
{
    /// <summary>A rectangle of cells, 1-based and inclusive.</summary>
    internal struct CellArea
    {
        public int R1, C1, R2, C2;

        public CellArea(int r1, int c1, int r2, int c2)
        {
            R1 = Math.Min(r1, r2);
            R2 = Math.Max(r1, r2);
            C1 = Math.Min(c1, c2);
            C2 = Math.Max(c1, c2);
        }

        public int Rows => R2 - R1 + 1;
        public int Columns => C2 - C1 + 1;

        public bool Intersects(CellArea other) =>
            R1 <= other.R2 && other.R1 <= R2 && C1 <= other.C2 && other.C1 <= C2;

        public bool Contains(CellArea other) =>
            R1 <= other.R1 && other.R2 <= R2 && C1 <= other.C1 && other.C2 <= C2;
    }

    internal static class CellAddressing
    {
        private static readonly Regex AreaPattern = new Regex(
            @"^\$?(?<c1>[A-Za-z]{1,3})?\$?(?<r1>\d+)?(?::\$?(?<c2>[A-Za-z]{1,3})?\$?(?<r2>\d+)?)?$", RegexOptions.Compiled);

        private static readonly Regex SheetAreaPattern = new Regex(
            @"^(?:'(?<sq>(?:[^']|'')+)'|(?<s>[^'!]+))!(?<area>[^!,]+)$", RegexOptions.Compiled);

        /// <summary>"A" = 1, "Z" = 26, "AA" = 27.</summary>
        public static int ColumnNumber(string letters)
        {
            if (string.IsNullOrWhiteSpace(letters))
                throw new ArgumentException("Не задан столбец", nameof(letters));
            int n = 0;
            foreach (var ch in letters.Trim().ToUpperInvariant())
            {
                if (ch < 'A' || ch > 'Z')
                    throw new ArgumentException($"Неверное имя столбца \"{letters}\"", nameof(letters));
                n = n * 26 + (ch - 'A' + 1);
            }
            return n;
        }

        public static string ColumnLetters(int column)
        {
            var sb = new StringBuilder();
            while (column > 0)
            {
                int m = (column - 1) % 26;
                sb.Insert(0, (char)('A' + m));
                column = (column - 1) / 26;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parses "A1", "$A$1:$C$5", whole columns "A:C" and whole rows "3:5" (maxRow/maxColumn fill the open side).
        /// </summary>
        public static bool TryParseArea(string text, int maxRow, int maxColumn, out CellArea area)
        {
            area = default(CellArea);
            if (string.IsNullOrWhiteSpace(text))
                return false;
            var m = AreaPattern.Match(text.Trim());
            if (!m.Success)
                return false;
            var c1 = m.Groups["c1"];
            var r1 = m.Groups["r1"];
            var c2 = m.Groups["c2"];
            var r2 = m.Groups["r2"];
            bool second = text.Contains(":");
            if (!second)
            {
                if (!c1.Success || !r1.Success)
                    return false;
                int r = int.Parse(r1.Value), c = ColumnNumber(c1.Value);
                if (r < 1 || r > maxRow || c > maxColumn)
                    return false;
                area = new CellArea(r, c, r, c);
                return true;
            }
            if (c1.Success && r1.Success && c2.Success && r2.Success)
                area = new CellArea(int.Parse(r1.Value), ColumnNumber(c1.Value), int.Parse(r2.Value), ColumnNumber(c2.Value));
            else if (c1.Success && c2.Success && !r1.Success && !r2.Success)
                area = new CellArea(1, ColumnNumber(c1.Value), maxRow, ColumnNumber(c2.Value));
            else if (r1.Success && r2.Success && !c1.Success && !c2.Success)
                area = new CellArea(int.Parse(r1.Value), 1, int.Parse(r2.Value), maxColumn);
            else
                return false;
            return area.R1 >= 1 && area.C1 >= 1 && area.R2 <= maxRow && area.C2 <= maxColumn;
        }

        /// <summary>Splits a name's formula "'Лист 1'!$A$1:$C$5" into sheet name and area.</summary>
        public static bool TryParseSheetArea(string formula, int maxRow, int maxColumn, out string sheetName, out CellArea area)
        {
            sheetName = null;
            area = default(CellArea);
            if (string.IsNullOrWhiteSpace(formula))
                return false;
            var m = SheetAreaPattern.Match(formula.Trim().TrimStart('='));
            if (!m.Success)
                return false;
            sheetName = m.Groups["sq"].Success ? m.Groups["sq"].Value.Replace("''", "'") : m.Groups["s"].Value;
            return TryParseArea(m.Groups["area"].Value, maxRow, maxColumn, out area);
        }

        /// <summary>Absolute reference "$A$1:$C$5" ("$A:$C" or "$3:$5" for whole columns or rows).</summary>
        public static string FormatArea(CellArea a, int maxRow, int maxColumn)
        {
            if (a.R1 == 1 && a.R2 == maxRow)
                return $"${ColumnLetters(a.C1)}:${ColumnLetters(a.C2)}";
            if (a.C1 == 1 && a.C2 == maxColumn)
                return $"${a.R1}:${a.R2}";
            var first = $"${ColumnLetters(a.C1)}${a.R1}";
            return a.R1 == a.R2 && a.C1 == a.C2 ? first : $"{first}:${ColumnLetters(a.C2)}${a.R2}";
        }

        public static string QuoteSheetName(string sheetName) => "'" + sheetName.Replace("'", "''") + "'";

        /// <summary>
        /// Moves the span a..b as Excel moves references when count rows (or columns) are inserted before at, or
        /// deleted from at on. Returns false when a deletion removes the whole span. max bounds the sheet.
        /// </summary>
        public static bool ShiftSpan(ref int a, ref int b, int at, int count, bool insert, int max)
        {
            if (insert)
            {
                // A span covering the whole sheet (a whole column or row) stays as it is.
                if (a == 1 && b == max)
                    return true;
                if (a >= at)
                    a += count;
                if (b >= at)
                    b += count;
                if (a > max)
                    return false;
                b = Math.Min(b, max);
                return true;
            }
            int d1 = at, d2 = at + count - 1;
            if (a == 1 && b == max)
                return true;
            if (b < d1)
                return true;
            if (a > d2)
            {
                a -= count;
                b -= count;
                return true;
            }
            int na = a < d1 ? a : d1;
            int nb = b > d2 ? b - count : d1 - 1;
            if (nb < na)
                return false;
            a = na;
            b = nb;
            return true;
        }
    }
}
