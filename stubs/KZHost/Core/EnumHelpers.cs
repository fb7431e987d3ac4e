// Stand-in for the KZ host's EnumHelpers (TelnoVik.KZ.Core): enum parsing.
using System;

namespace TelnoVik.KZ.Core
{
    public static class EnumHelpers
    {
        /// <summary>A member name (case-insensitive) or its number; a text that is neither throws ArgumentException.</summary>
        public static T ToEnum<T>(string value) where T : struct
        {
            if (!string.IsNullOrWhiteSpace(value) && Enum.TryParse(value.Trim(), true, out T result))
                return result;
            throw new ArgumentException($"Значение \"{value}\" не является значением {typeof(T).Name}");
        }
    }
}
