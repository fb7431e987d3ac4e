// Stand-in for the KZ host's DateRange (TelnoVik.KZ.Core): a period of whole days, both ends included.
using System;

namespace TelnoVik.KZ.Core
{
    public class DateRange
    {
        /// <summary>An end that is not a valid date (e.g. EmptyDate) makes the period open: it lasts "up to now".</summary>
        public DateRange(DateTime start, DateTime end)
        {
            Start = start.Date;
            End = end.IsValid() || end > Consts.MaxAllowedDate ? end.Date : DateTime.MaxValue.Date;
        }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public bool IsOverlaps(DateRange other)
        {
            return IsOverlaps(this, other);
        }

        public static bool IsOverlaps(DateRange a, DateRange b)
        {
            return a != null && b != null && a.Start <= b.End && b.Start <= a.End;
        }

        public override string ToString()
        {
            return $"{Start:dd.MM.yyyy}-{(End > Consts.MaxAllowedDate ? "" : End.ToString("dd.MM.yyyy"))}";
        }
    }
}
