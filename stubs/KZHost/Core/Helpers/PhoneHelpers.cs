// Stand-in for the KZ host's phone number helpers (TelnoVik.KZ.Core.Helpers): a Russian phone number split into the
// operator (area) code and the subscriber's number.
using System.Linq;

namespace TelnoVik.KZ.Core.Helpers
{
    public static class PhoneHelpers
    {
        /// <summary>The digits without the country prefix (7 or 8 before ten digits).</summary>
        private static string Digits(string phone)
        {
            var digits = new string((phone ?? "").Where(char.IsDigit).ToArray());
            return digits.Length == 11 && (digits[0] == '7' || digits[0] == '8') ? digits.Substring(1) : digits;
        }

        /// <summary>The operator code: the first three of ten digits; "" for a shorter number.</summary>
        public static string GetPhoneOperatorCode(this string phone)
        {
            var digits = Digits(phone);
            return digits.Length == 10 ? digits.Substring(0, 3) : "";
        }

        /// <summary>The subscriber's number (5 to 7 digits, or the last seven of ten); "" when the text is no such number.</summary>
        public static string GetPhoneMainNumber(this string phone)
        {
            var digits = Digits(phone);
            if (digits.Length == 10)
                return digits.Substring(3);
            return digits.Length >= 5 && digits.Length <= 7 ? digits : "";
        }

        /// <summary>The subscriber's number in groups: 123-45-67, 12-34-56, 1-23-45.</summary>
        public static string GetPhoneMainNumberBeautiful(this string phone)
        {
            var main = GetPhoneMainNumber(phone);
            if (main.Length < 5)
                return main;
            var head = main.Substring(0, main.Length - 4);
            return $"{head}-{main.Substring(main.Length - 4, 2)}-{main.Substring(main.Length - 2)}";
        }
    }
}
