// Stand-in for the KZ host's SnilsHelpers (TelnoVik.KZ.Core): the insurance number (СНИЛС) forms.
using System.Linq;

namespace TelnoVik.KZ.Core
{
    public static class SnilsHelpers
    {
        /// <summary>The 11 digits as "123-456-789 01"; a text with another number of digits is returned trimmed.</summary>
        public static string ConvertSnilsToFormat(this string snils)
        {
            var digits = new string((snils ?? "").Where(char.IsDigit).ToArray());
            if (digits.Length != 11)
                return (snils ?? "").Trim();
            return $"{digits.Substring(0, 3)}-{digits.Substring(3, 3)}-{digits.Substring(6, 3)} {digits.Substring(9, 2)}";
        }
    }
}
