/*
 * Wraps a database reader so that values come back typed by each column's declared type instead of
 * by the storage value the reader returns. SKDAOBase wraps each command's reader in one and hands
 * it to the beans, which read through GetValue, GetValues or the indexers; all of these go through
 * declaredType to pick a conversion. Every other member forwards unchanged to the wrapped reader,
 * and disposing the wrapper disposes it too.
 */
using System;
using System.Collections;
using System.Data.Common;

namespace TaltaDex
{
	/// <summary>
	/// Reader that SKDAOBase hands to the beans. SQLite gives back its storage types; the beans
	/// expect values typed by the declared column type, so GetValue and the indexers convert:
	/// date/datetime/time -> DateTime, boolean -> bool, numeric/real/double/float -> double.
	/// All other calls go to the SQLite reader.
	/// </summary>
	public class SKDataReader : DbDataReader
	{
		private DbDataReader rs;

		public SKDataReader(DbDataReader rs)
		{
			this.rs = rs;
		}

		/// <summary>
		/// Tests the lowercased declared name in order: "datetime" or "timestamp" match the
		/// date/time test first, "boolean" gives bool, "real" or "decimal(10,2)" give double; null
		/// means no conversion, and a null name is read as empty, so it yields null too.
		/// </summary>
		private Type declaredType(int i)
		{
			string type = (rs.GetDataTypeName(i) ?? "").ToLowerInvariant();
			if (type.Contains("date") || type.Contains("time"))
				return typeof(DateTime);
			if (type.StartsWith("bool"))
				return typeof(bool);
			if (type.StartsWith("numeric") || type.StartsWith("real") || type.StartsWith("double") || type.StartsWith("float") || type.StartsWith("decimal"))
				return typeof(double);
			return null;
		}

		public override object GetValue(int i)
		{
			Type type = declaredType(i);
			// An unmapped type or a null value returns the raw value, so DBNull passes through
			// instead of reaching a typed getter.
			if (type == null || rs.IsDBNull(i))
				return rs.GetValue(i);
			if (type == typeof(DateTime))
				return rs.GetDateTime(i);
			if (type == typeof(bool))
				return rs.GetBoolean(i);
			return rs.GetDouble(i);
		}

		public override int GetValues(object[] values)
		{
			// Only as many slots as both the array and the row allow are filled; the count filled
			// is returned.
			int count = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < count; i++)
				values[i] = GetValue(i);
			return count;
		}

		/// <summary>
		/// Reports the mapped type when there is one, so it agrees with what GetValue returns.
		/// </summary>
		public override Type GetFieldType(int i) { return declaredType(i) ?? rs.GetFieldType(i); }
		public override object this[int i] { get { return GetValue(i); } }
		/// <summary>
		/// The name is resolved on the wrapped reader, then the value is converted as GetValue
		/// does.
		/// </summary>
		public override object this[string name] { get { return GetValue(rs.GetOrdinal(name)); } }

		public override int Depth { get { return rs.Depth; } }
		public override int FieldCount { get { return rs.FieldCount; } }
		public override bool HasRows { get { return rs.HasRows; } }
		public override bool IsClosed { get { return rs.IsClosed; } }
		public override int RecordsAffected { get { return rs.RecordsAffected; } }
		public override bool Read() { return rs.Read(); }
		public override bool NextResult() { return rs.NextResult(); }
		public override void Close() { rs.Close(); }
		public override bool GetBoolean(int i) { return rs.GetBoolean(i); }
		public override byte GetByte(int i) { return rs.GetByte(i); }
		public override long GetBytes(int i, long offset, byte[] buffer, int bufferOffset, int length) { return rs.GetBytes(i, offset, buffer, bufferOffset, length); }
		public override char GetChar(int i) { return rs.GetChar(i); }
		public override long GetChars(int i, long offset, char[] buffer, int bufferOffset, int length) { return rs.GetChars(i, offset, buffer, bufferOffset, length); }
		public override string GetDataTypeName(int i) { return rs.GetDataTypeName(i); }
		public override DateTime GetDateTime(int i) { return rs.GetDateTime(i); }
		public override decimal GetDecimal(int i) { return rs.GetDecimal(i); }
		public override double GetDouble(int i) { return rs.GetDouble(i); }
		public override float GetFloat(int i) { return rs.GetFloat(i); }
		public override Guid GetGuid(int i) { return rs.GetGuid(i); }
		public override short GetInt16(int i) { return rs.GetInt16(i); }
		public override int GetInt32(int i) { return rs.GetInt32(i); }
		public override long GetInt64(int i) { return rs.GetInt64(i); }
		public override string GetName(int i) { return rs.GetName(i); }
		public override int GetOrdinal(string name) { return rs.GetOrdinal(name); }
		public override string GetString(int i) { return rs.GetString(i); }
		public override bool IsDBNull(int i) { return rs.IsDBNull(i); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

		protected override void Dispose(bool disposing)
		{
			// Only an explicit Dispose releases the wrapped reader.
			if (disposing)
				rs.Dispose();
			base.Dispose(disposing);
		}
	}
}
