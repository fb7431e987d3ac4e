/*
 * Converts strings and ints to enum values. CheckIsEnum rejects a non-enum T at run time, because
 * the string overload has no constraint and struct alone allows any value type.
 */
using System;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
	public static class ExtensionMethods
	{
		
		public static T ToEnum<T>(this string value)
		{
			CheckIsEnum<T>();
			return (T) Enum.Parse(typeof(T), value);
		}

		public static T ToEnum<T>(this int value, T defaulValue) where T : struct
		{
			CheckIsEnum<T>();
			// A value not defined in T returns defaulValue, for example 99 for an enum with no
			// member 99; a defined value is turned into T with Enum.ToObject.
			return (!Enum.IsDefined(typeof(T), value)) ? defaulValue : (T) Enum.ToObject(typeof(T), value);
		}

		private static void CheckIsEnum<T>()
		{
			if (!typeof(T).IsEnum)
			{
				throw new ArgumentException("T must be an enumerated type");
			}
		}
	}
}
