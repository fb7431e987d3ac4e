/*
 * Converts dates to and from the text forms used in Mtbz XML: year-month-day for plain dates, and
 * day.month.year with a time for full timestamps. Input that is invalid or cannot be parsed maps
 * to null or to the project's date constants.
 */
using System;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Mtbz
{
    internal static class MtbzSerializeHelpers
    {
        public static string ToXmlStringFromNullable(this DateTime? dateTime)
        {
            // Null becomes Consts.InvalidDate, so it goes through the same IsValid check as any
            // other date; a date that fails the check gives null.
            var date = dateTime ?? Consts.InvalidDate;
            return date.IsValid() ? date.ToXmlString() : null;
        }

        public static string ToXmlString(this DateTime dateTime)
        {
            return string.Format("{0:yyyy-MM-dd}", dateTime);
        }

        public static DateTime? ToDateTimeNullable(this string value)
        {
            return value.ToDateTime().ToNullIfNotValid();
        }

        public static DateTime ToDateTime(this string value)
        {
            return DateTimeHelpers.ToKDate(value);
        }

        public static string ToXmlFullString(this DateTime dateTime)
        {
            return dateTime.ToString("dd.MM.yyyy HH:mm:ss");
        }

        public static DateTime ToDateTimeFromFullString(this string value)
        {
            DateTime dateTime;
            if (!DateTime.TryParse(value, out dateTime))
                return Consts.EmptyDate;
            return dateTime;
        }
    }
}
