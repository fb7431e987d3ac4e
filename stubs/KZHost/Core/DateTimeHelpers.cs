// Stand-in for the KZ host's DateTimeHelpers (TelnoVik.KZ.Core): the host's date forms. A K-date is "dd.MM.yyyy",
// a K-month "MM.yyyy"; an absolute month counts months from January 1990 (= 1), so January 2019 is 349.
using System;
using System.Globalization;

namespace TelnoVik.KZ.Core
{
    public static class DateTimeHelpers
    {
        private const int BaseYear = 1990;

        private static readonly string[] MonthNames =
        {
            "январь", "февраль", "март", "апрель", "май", "июнь",
            "июль", "август", "сентябрь", "октябрь", "ноябрь", "декабрь"
        };

        private static readonly string[] MonthNamesGenitive =
        {
            "января", "февраля", "марта", "апреля", "мая", "июня",
            "июля", "августа", "сентября", "октября", "ноября", "декабря"
        };

        public static bool IsValid(this DateTime date)
        {
            return date > Consts.EmptyDate && date != Consts.InvalidDate && date <= Consts.MaxAllowedDate;
        }

        public static bool IsEmpty(this DateTime date)
        {
            return date == Consts.EmptyDate;
        }

        public static DateTime ToEmptyIfNotValid(this DateTime date)
        {
            return date.IsValid() ? date : Consts.EmptyDate;
        }

        public static DateTime? ToNullIfNotValid(this DateTime date)
        {
            return date.IsValid() ? date : (DateTime?)null;
        }

        public static DateTime? ToNullIfNotValid(this DateTime? date)
        {
            return date.HasValue ? date.Value.ToNullIfNotValid() : null;
        }

        /// <summary>"dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy" or a month "MM.yyyy" (its first day); anything else gives EmptyDate.</summary>
        public static DateTime ToKDate(this string s)
        {
            var text = (s ?? "").Trim();
            if (text.Length == 0)
                return Consts.EmptyDate;
            if (DateTime.TryParseExact(text, new[] { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "MM.yyyy", "M.yyyy" },
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                return date;
            return Consts.EmptyDate;
        }

        /// <summary>Only the full form "dd.MM.yyyy"; anything else gives EmptyDate.</summary>
        public static DateTime ToKDateStrict(this string s)
        {
            return DateTime.TryParseExact((s ?? "").Trim(), "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                ? date
                : Consts.EmptyDate;
        }

        /// <summary>"dd.MM.yyyy"; a date that is not valid gives an empty string.</summary>
        public static string ToKDateString(this DateTime date)
        {
            return date.IsValid() ? date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture) : "";
        }

        public static string ToKMonthString(this DateTime date)
        {
            return date.IsValid() ? date.ToString("MM.yyyy", CultureInfo.InvariantCulture) : "";
        }

        /// <summary>For example 15 марта 2024.</summary>
        public static string ToDateWithMonthNameGenitive(this DateTime date)
        {
            return date.IsValid() ? $"{date.Day} {GetMonthNameGenitive(date)} {date.Year}" : "";
        }

        public static int ToAbsMonth(this DateTime date)
        {
            return (date.Year - BaseYear) * 12 + date.Month;
        }

        /// <summary>The first day of the absolute month; months before January 1990 give EmptyDate.</summary>
        public static DateTime AbsMonthToDate(this int absMonth)
        {
            if (absMonth < 1)
                return Consts.EmptyDate;
            return new DateTime(BaseYear + (absMonth - 1) / 12, (absMonth - 1) % 12 + 1, 1);
        }

        public static DateTime ToFirstDayInMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        public static DateTime ToLastDayInMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        }

        public static int CountDays(this DateTime date)
        {
            return DateTime.DaysInMonth(date.Year, date.Month);
        }

        public static string GetMonthName(this DateTime date, bool upperFirst)
        {
            return GetMonthName(date.Month, upperFirst);
        }

        public static string GetMonthName(int month, bool upperFirst)
        {
            var name = MonthNames[month - 1];
            return upperFirst ? char.ToUpper(name[0]) + name.Substring(1) : name;
        }

        public static string GetMonthNameGenitive(this DateTime date)
        {
            return MonthNamesGenitive[date.Month - 1];
        }
    }
}
