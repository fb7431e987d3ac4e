// Stand-in support: the conversion of the text kept in KZ_HOME files to the values the host's services hand out
// (numbers with '.' or ',', dates as "dd.MM.yyyy", enums by name or number, flags as 0/1).
using System;
using System.Globalization;

namespace TelnoVik.KZ.Core
{
    internal static class ValueConverter
    {
        public static T To<T>(string text)
        {
            return (T)To(typeof(T), text);
        }

        public static object To(Type type, string text)
        {
            var value = (text ?? "").Trim();
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string))
                return text ?? "";
            if (value.Length == 0)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (target == typeof(DateTime))
                return value.ToKDate();
            if (target == typeof(bool))
                return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase) || value.Equals("да", StringComparison.OrdinalIgnoreCase);
            if (target.IsEnum)
                return Enum.Parse(target, value, true);
            if (target == typeof(double) || target == typeof(float) || target == typeof(decimal))
                return Convert.ChangeType(double.Parse(value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture), target, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        public static string ToText(object value, string format = null)
        {
            switch (value)
            {
                case null:
                    return "";
                case DateTime date:
                    return format != null ? (date.IsValid() ? date.ToString(format, CultureInfo.InvariantCulture) : "") : date.ToKDateString();
                case bool flag:
                    return flag ? "1" : "0";
                case IFormattable formattable:
                    return formattable.ToString(format, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }
    }
}
