/*
 * Converts a day-first dotted date into year-first dashed form, so dd.mm.yyyy becomes yyyy-mm-dd,
 * by splitting on dots and joining the parts in reverse order.
 */
using System;

namespace TelnoVik.KZ.COM.Forms.FSS4
{
    public static class Dat
    {
        public static string ReformDat(string dat)
        {
            if (dat == null)
            {
                return "";
            }
            string StrDt = dat.Trim();
            if (StrDt.Length == 0)
            {
                return "";
            }
            string res = "";
            // Only a ten-character string with exactly two dots is converted; any other input,
            // including null or blank, yields an empty string.
            if (StrDt.Length == 10)
            {
                string[] arrD = StrDt.Split('.');
                if (arrD.Length == 3)
                {
                    res = arrD[2] + "-" + arrD[1] + "-" + arrD[0];
                }
            }
            return res;
        }
    }
}
