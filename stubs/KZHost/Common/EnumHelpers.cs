// Stand-in for the KZ host's EnumHelpers (TelnoVik.KZ.Common): enum values from texts.
using System;

namespace TelnoVik.KZ.Common
{
    public static class EnumHelpers
    {
        /// <summary>The member named (or numbered) by value, ignoring case; an unknown one throws ArgumentException.</summary>
        public static T ToEnum<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), (value ?? "").Trim(), true);
        }

        /// <summary>The member named (or numbered) by value, ignoring case; defaultValue when there is none.</summary>
        public static T ToEnum<T>(this string value, T defaultValue) where T : struct
        {
            if (string.IsNullOrWhiteSpace(value) || !Enum.TryParse(value.Trim(), true, out T result) || !Enum.IsDefined(typeof(T), result))
                return defaultValue;
            return result;
        }
    }
}
