// Stand-in for the KZ host's IReference (TelnoVik.KZ.Core): a reference (справочник) of values by key.
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public interface IReference<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
    {
    }

    public static class ReferenceHelpers
    {
        /// <summary>The external code kept for the internal one; "" when the reference has no such code.</summary>
        public static string IntToExtOrDefault(this IReference<int, string> reference, int intCode)
        {
            return reference.TryGetValue(intCode, out var ext) ? ext ?? "" : "";
        }
    }
}
