/*
 * Extension helpers for accrual rows. One reads a character attribute of an internal code by
 * running a script through ScriptHelper, two classify a row by the attribute in column 1010, and
 * one parses a space-separated list of codes and ranges.
 */
using System.Collections.Generic;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Checks.Helpers
{
    public static class NuHelper
    {
        public static string SimTvh(this IRowNU rowNu, int column, ScriptHelper script)
        {
            return script.Evaluate<string>(@"return OemToAnsi(CharAsString(Sim_For_Intern_Cod(code,column)));",
                                           "code", (int)rowNu.IntCode,
                                           "column", (column - 1));
        }

        public static bool IsVipl(this IRowNU rowNu, ScriptHelper script)
        {
            return rowNu.SimTvh(1010, script) == "В";
        }

        public static bool IsAvans(this IRowNU rowNu, ScriptHelper script)
        {
            return rowNu.SimTvh(1010, script) == "А";
        }


        /// <summary>
        /// Parses tokens such as "1 5-7" into 1, 5, 6 and 7. Values outside 1..999 are dropped, a
        /// token with more than one dash is ignored, and a reversed range such as "9-3" yields
        /// nothing.
        /// </summary>
        public static IEnumerable<int> ToNuList(this string s)
        {
            string[] list = s.Split(' ');
            foreach (string curInterval in list)
            {
                if (curInterval.Contains("-"))
                {
                    string[] range = curInterval.Split('-');
                    if (range.Length == 2)
                    {
                        for (int i = range[0].ToInt(); i <= range[1].ToInt(); i++)
                            if (i > 0 && i <= 999)
                                yield return i;
                    }
                }
                else
                {
                    int i = curInterval.ToInt();
                    if (i > 0 && i <= 999)
                        yield return i;
                }
            }
        }
    }
}
