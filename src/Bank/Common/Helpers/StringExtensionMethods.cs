/*
 * Gets the field at position idx of a split string, or an empty string past the end. GetDigits
 * keeps only the digit characters.
 */
using System.Linq;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
	public static class StringExtensionMethods
	{
		public static string Get(this string value, int idx, char separator = ' ')
		{
			string[] arrStr = value.Split(separator);
			// For example, "a b".Get(5) returns "", while "a b".Get(1) returns "b".
			return idx <= arrStr.Length - 1 ? arrStr[idx] : "";
		}

		public static string GetDigits(this string str)
		{
			return string.Join("", str.ToCharArray().Where(char.IsDigit));
		}
	}
}
