/*
 * Formats DateTime for the export: date plus ±hh:mm offset, or time to seconds with literal .000
 * milliseconds and offset.
 */
using System;

namespace TelnoVik.KZ.COM.Reporting.Egisso
{
    public static class EgissoHelper
    {
        public static string ToEgissoDate(this DateTime dt)
        {
            return dt.ToString("yyyy-MM-ddzzz");
        }

        public static string ToEgissoDateTime(this DateTime dt)
        {
            return dt.ToString("yyyy-MM-ddTHH:mm:ss.000zzz");
        }
    }
}
