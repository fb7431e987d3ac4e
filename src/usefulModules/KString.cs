/*
 * Static string helpers for converting between code pages 866 and 1251, lenient number parsing and
 * backslash doubling.
 */
using System;
using System.Text;
using System.Globalization;

namespace TelnoVik.KZ.COM.usefulModules
{
	class KString
	{
		public static string ToWin(string dosStr)
		{
			byte[] bytesDos = Encoding.GetEncoding(1251).GetBytes(dosStr);
			byte[] bytesWin = Encoding.Convert(
				Encoding.GetEncoding(866), Encoding.GetEncoding(1251), bytesDos);

			return Encoding.GetEncoding(1251).GetString(bytesWin);
		}

		public static string ToDos(string str)
		{
			byte[] bytesWin = Encoding.GetEncoding(1251).GetBytes(str);
			byte[] bytesDos = Encoding.Convert(
				Encoding.GetEncoding(1251), Encoding.GetEncoding(866), bytesWin);

			return Encoding.GetEncoding(1251).GetString(bytesDos);
		}

		public static int ToInt(string str)
		{
			int retVal;
			int.TryParse(str, out retVal);

			return retVal;
		}

		public static double ToDouble(string str)
		{
			double retVal;
			double.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out retVal);

			return retVal;
		}

		public static string DoubleSlash(string str)
		{
			// Doubles every backslash: a\b becomes a\\b.
			str = str.Replace("\\", "\\\\");
			return str;
		}

		public static string ExToString(Exception ex)
		{
			return "Message: " + ex.Message + "\nStackTrace: " + ex.StackTrace + "\nSource: " + ex.Source;
		}
	}
}
