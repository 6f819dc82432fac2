/*
 * Supplies creation and upgrade hooks for a versioned database at the given path, and each hook
 * locks the system connection when one exists.
 */
using System.Data.Common;
using TaltaDex;

namespace FormsApp.Core
{
    public class AppDbManager : SKVersionedDBManager
    {
        public AppDbManager(string db_path) : base(db_path, 0)
        {
        }

        protected override void onCreateDb()
        {
            DbConnection db = getSysConn();
            if (db != null)
            {
                lock (db)
                {

                }
            }
        }

        protected override bool onUpdateDb(int oldVersion, int newVersion)
        {
            DbConnection db = getSysConn();
            if (db != null)
            {
                lock (db)
                {

                }

                return true;
            }

            // Reached only when getSysConn returns null, and the version arguments never change
            // the result.
            return false;
        }
    }
}
