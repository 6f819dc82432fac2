using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace TaltaDex
{
	/// <summary>
	/// A connection to one SQLite database, used by every DAO.
	/// </summary>
	public interface SKDBManagerInterface
	{
		int executeUpdate(string sql);
		DbConnection getSysConn();
	}

	/// <summary>
	/// Opens the database file and keeps the connection open. The file is created when missing,
	/// unless failsIfNotExists is set: then opening a missing file throws.
	/// </summary>
	public class SKDBManagerBase : SKDBManagerInterface
	{
		protected string dbPath;
		private SqliteConnection conn;

		public SKDBManagerBase(string dbPath, bool failsIfNotExists = false)
		{
			this.dbPath = dbPath;
			SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
			builder.DataSource = dbPath;
			builder.Mode = failsIfNotExists ? SqliteOpenMode.ReadWrite : SqliteOpenMode.ReadWriteCreate;
			conn = new SqliteConnection(builder.ToString());
			conn.Open();
		}

		/// <summary>
		/// Runs a statement and returns the number of rows it changed.
		/// </summary>
		public int executeUpdate(string sql)
		{
			using (DbCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText = sql;
				return cmd.ExecuteNonQuery();
			}
		}

		public DbConnection getSysConn()
		{
			return conn;
		}
	}
}
