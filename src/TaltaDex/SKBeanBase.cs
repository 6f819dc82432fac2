using System;
using System.Data.Common;
using System.Reflection;

namespace TaltaDex
{
	/// <summary>
	/// One row of a table.
	/// </summary>
	public interface SKBeanInterface
	{
		void setFields(DbDataReader rs);
		string getTableName();
		void copyValue(SKBeanInterface copy);
	}

	public class SKBeanBase : SKBeanInterface
	{
		protected string tableName;

		public string getTableName()
		{
			return tableName;
		}

		/// <summary>
		/// Reads the current row of the reader into the bean.
		/// </summary>
		public virtual void setFields(DbDataReader rs)
		{
		}

		/// <summary>
		/// Copies every public read/write property from a bean of the same class.
		/// </summary>
		public virtual void copyValue(SKBeanInterface copy)
		{
			foreach (PropertyInfo p in GetType().GetProperties())
			{
				if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
				{
					p.SetValue(this, p.GetValue(copy));
				}
			}
		}

		/// <summary>
		/// The column as text; null for a null column.
		/// </summary>
		protected string getStringValueForColumn(DbDataReader rs, string column)
		{
			object value = rs[column];
			if (value == null || value is DBNull)
			{
				return null;
			}
			return value.ToString();
		}
	}
}
