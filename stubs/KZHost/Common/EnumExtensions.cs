// Stand-in for the KZ host's enum extension of texts (TelnoVik.KZ.Common): "Name".ToEnum(defaultValue). The static
// EnumHelpers.ToEnum<T>(text) is the host's TelnoVik.KZ.Core.EnumHelpers.
using System;

namespace TelnoVik.KZ.Common
{
    public static class EnumExtensions
    {
        /// <summary>The member named (or numbered) by value, ignoring case; defaultValue when there is none.</summary>
        public static T ToEnum<T>(this string value, T defaultValue) where T : struct
        {
            if (string.IsNullOrWhiteSpace(value) || !Enum.TryParse(value.Trim(), true, out T result) || !Enum.IsDefined(typeof(T), result))
                return defaultValue;
            return result;
        }
    }
}
