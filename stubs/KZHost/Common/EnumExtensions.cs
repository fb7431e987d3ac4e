// Stand-in for the KZ host's enum extensions (TelnoVik.KZ.Common): "Name".ToEnum(defaultValue) and a member's
// [Description] text. The static
// EnumHelpers.ToEnum<T>(text) is the host's TelnoVik.KZ.Core.EnumHelpers.
using System;
using System.ComponentModel;
using System.Reflection;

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

        /// <summary>The text of the member's [Description] attribute, else the member's name.</summary>
        public static string Description(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }
    }
}
