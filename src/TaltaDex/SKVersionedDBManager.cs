using System;
using System.Data.Common;

namespace TaltaDex
{
	/// <summary>
	/// Database manager that keeps its schema version in the file (PRAGMA user_version).
	/// On open: an empty database runs onCreateDb; a stored version lower than the given one runs
	/// onUpdateDb, and the new version is stored only when the update succeeds.
	/// </summary>
	public class SKVersionedDBManager : SKDBManagerBase
	{
		public SKVersionedDBManager(string dbPath, int version) : base(dbPath)
		{
			int oldVersion = Convert.ToInt32(executeScalar("PRAGMA user_version"));
			if (Convert.ToInt64(executeScalar("PRAGMA page_count")) == 0)
			{
				// file nuovo
				onCreateDb();
				setDbVersion(version);
			}
			else if (oldVersion < version)
			{
				if (onUpdateDb(oldVersion, version))
				{
					setDbVersion(version);
				}
			}
		}

		protected virtual void onCreateDb()
		{
		}

		protected virtual bool onUpdateDb(int oldVersion, int newVersion)
		{
			return true;
		}

		private void setDbVersion(int version)
		{
			executeUpdate("PRAGMA user_version = " + version);
		}

		private object executeScalar(string sql)
		{
			using (DbCommand cmd = getSysConn().CreateCommand())
			{
				cmd.CommandText = sql;
				return cmd.ExecuteScalar();
			}
		}
	}
}
