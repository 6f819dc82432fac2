using System;
using System.Collections.Generic;
using System.Data.Common;

namespace TaltaDex
{
	/// <summary>
	/// The SKUtils reader and SQL helpers as extension methods.
	/// </summary>
	public static class SKExtensions
	{
		public static int getDBInteger(this DbDataReader rs, string key, int defaultValue)
		{
			return SKUtils.getDBInteger(rs, key, defaultValue);
		}

		public static bool getDBBoolean(this DbDataReader rs, string key, bool defaultValue)
		{
			return SKUtils.getDBBoolean(rs, key, defaultValue);
		}

		public static string doubleToSql(this double dbl)
		{
			return SKUtils.doubleToSql(dbl);
		}
	}
}

namespace TaltaDex.extensions
{
	public static class StringExtensions
	{
		/// <summary>
		/// Splits the text into parts of at most partLength characters.
		/// </summary>
		public static IEnumerable<string> SplitInParts(this string s, int partLength)
		{
			for (int i = 0; i < s.Length; i += partLength)
			{
				yield return s.Substring(i, Math.Min(partLength, s.Length - i));
			}
		}
	}
}
