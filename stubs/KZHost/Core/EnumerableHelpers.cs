// Stand-in for the KZ host's sequence helpers (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelnoVik.KZ.Core
{
    public static class EnumerableHelpers
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        /// <summary>Calls the action for every item with its 0-based index.</summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T, int> action)
        {
            var index = 0;
            foreach (var item in items)
                action(item, index++);
        }

        /// <summary>The sequence itself when it is a list already, else a new list of it.</summary>
        public static IList<T> AsListOrToList<T>(this IEnumerable<T> items)
        {
            return items as IList<T> ?? items.ToList();
        }
    }
}
