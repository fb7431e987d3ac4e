/*
 * Wraps GenericSerializer so that failures never throw. Any exception while reading yields a new
 * default T, and any exception while writing yields null.
 */
using System;
using JetBrains.Annotations;
using TelnoVik.KZ.Common.XmlSerialization;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
	public class SaveGenericSerializer<T> where T : class, new()
	{
		public static T Deserialize([NotNull] string dataStr)
		{
			try
			{
				return GenericSerializer<T>.Deserialize(dataStr);
			}
			catch (Exception)
			{
				// Callers cannot tell unreadable input apart from freshly defaulted settings.
				return new T();
			}
		}

		public static string Serialize(T data)
		{
			try
			{
				return GenericSerializer<T>.Serialize(data);
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
