/*
 * Converts dates to and from invariant-culture round-trip text, falling back to a given default
 * when a value is absent or does not parse.
 */
using System;
using System.Globalization;

namespace TELTATRO.CoreKit
{
	/// <summary>
	/// Conversions between values and the culture-invariant text they are stored as.
	/// </summary>
	public static class Value
	{
		public static string GetStringValue(DateTime value)
		{
			return value.ToString("o", CultureInfo.InvariantCulture);
		}

		public static string GetStringValue(string value, string def)
		{
			return value ?? def;
		}

		public static DateTime GetDateTimeValue(string value, DateTime def)
		{
			DateTime v;
			// RoundtripKind keeps the Kind written by the 'o' format, so a UTC time reads back as
			// UTC.
			return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out v) ? v : def;
		}

		public static bool EqualStringValue(string value, object other)
		{
			return string.Equals(value, other == null ? null : other.ToString());
		}
	}
}
