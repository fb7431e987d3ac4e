// Stand-in for the KZ host's DateRangeCollection (TelnoVik.KZ.Core): periods, each with a tag (e.g. the file it
// came from); excluding a period cuts it out of all of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TelnoVik.KZ.Core
{
    public class DateRangeCollection<T> : IEnumerable<DateRange>
    {
        private readonly List<KeyValuePair<DateRange, T>> _items = new List<KeyValuePair<DateRange, T>>();

        public void Add(DateRange range, T tag)
        {
            _items.Add(new KeyValuePair<DateRange, T>(range, tag));
        }

        /// <summary>Removes the days of the period from every period; a period the cut falls inside splits in two.</summary>
        public void Exclude(DateRange range)
        {
            var result = new List<KeyValuePair<DateRange, T>>();
            foreach (var item in _items)
            {
                var current = item.Key;
                if (!current.IsOverlaps(range))
                {
                    result.Add(item);
                    continue;
                }
                if (current.Start < range.Start)
                    result.Add(new KeyValuePair<DateRange, T>(new DateRange(current.Start, range.Start.AddDays(-1)), item.Value));
                if (current.End > range.End)
                    result.Add(new KeyValuePair<DateRange, T>(new DateRange(range.End.AddDays(1), current.End), item.Value));
            }
            _items.Clear();
            _items.AddRange(result);
        }

        public IEnumerator<DateRange> GetEnumerator()
        {
            return _items.Select(i => i.Key).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
