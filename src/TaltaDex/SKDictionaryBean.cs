using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;

namespace TaltaDex
{
	/// <summary>
	/// Bean whose values are kept by column name. The DAO fills the values from every column of
	/// the row before setFields, so a bean can build others from prefixed columns (see Cms_page).
	/// Getters give the default for a missing or null value.
	/// </summary>
	public class SKDictionaryBean : SKBeanBase
	{
		protected Dictionary<string, object> _values = new Dictionary<string, object>();

		public SKDictionaryBean()
		{
		}

		/// <summary>
		/// Takes the values whose key starts with prefix, without the prefix ("cp_name" -> "name").
		/// </summary>
		public SKDictionaryBean(Dictionary<string, object> dbValues, string prefix = "")
		{
			if (dbValues != null)
			{
				foreach (KeyValuePair<string, object> kv in dbValues)
				{
					if (kv.Key.StartsWith(prefix, StringComparison.Ordinal))
					{
						_values[kv.Key.Substring(prefix.Length)] = kv.Value;
					}
				}
			}
		}

		/// <summary>
		/// Loads every column of the current row.
		/// </summary>
		public void setValues(DbDataReader rs)
		{
			for (int i = 0; i < rs.FieldCount; i++)
			{
				_values[rs.GetName(i)] = rs.GetValue(i);
			}
		}

		public override void setFields(DbDataReader rs)
		{
			if (rs != null)
			{
				setValues(rs);
			}
		}

		public void setObject(string key, object value)
		{
			_values[key] = value;
		}

		protected object getObjectForKey(string key)
		{
			object value;
			if (_values.TryGetValue(key, out value) && !(value is DBNull))
			{
				return value;
			}
			return null;
		}

		protected int getIntegerForKey(string key, int defaultValue)
		{
			object value = getObjectForKey(key);
			return value == null ? defaultValue : Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		protected double getDoubleForKey(string key, double defaultValue)
		{
			object value = getObjectForKey(key);
			return value == null ? defaultValue : Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}

		protected string getStringForKey(string key, string defaultValue)
		{
			object value = getObjectForKey(key);
			return value == null ? defaultValue : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		protected DateTime? getDateTimeForKey(string key, DateTime? defaultValue)
		{
			object value = getObjectForKey(key);
			if (value is DateTime)
			{
				return (DateTime)value;
			}
			if (value is string)
			{
				return SKUtils.DateTimeGuessingFormat((string)value) ?? defaultValue;
			}
			return defaultValue;
		}

		protected bool getBooleanForKey(string key, bool defaultValue)
		{
			object value = getObjectForKey(key);
			if (value is string)
			{
				string text = (string)value;
				return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
			}
			return value == null ? defaultValue : Convert.ToBoolean(value, CultureInfo.InvariantCulture);
		}
	}
}
