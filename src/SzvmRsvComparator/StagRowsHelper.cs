/*
 * Joins each row's StagItem.ToString followed by ';' into one string; an empty list gives an empty
 * string.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
    public static class StagRowsHelper
    {
        public static string AsString(this IList<StagItem> stagRows)
        {
            return stagRows.Aggregate("", (current, stagRow) => current + string.Format("{0};", stagRow));
        }
    }
}
