/*
 * Builds and runs SQL text for cms_menu_application, keyed by an integer id, through static
 * methods that take an SKDBManagerInterface connection. getItem and getList share
 * getTableSelectString and hand its text to the SKDAOBase generic loaders. The single-row writes
 * build a statement from one bean. insertAll numbers a whole list and writes it in batched INSERT
 * ... SELECT statements. getNextId gives the id after the current maximum, so a caller can pass it
 * as insertAll's startIndex.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;

namespace TaltaDex
{
	public class Cms_menu_applicationDAO : SKDAOBase, SKDAOInterface
	{

		public Cms_menu_applicationDAO()
		{
		}



        public static string getTableCreateString(string tableName = null)
        {
            if (tableName == null)
                tableName = "cms_menu_application";

            string sql = @"
 create table " + tableName + @" (
id integer primary key not null
, title character varying
, code character varying
, icon character varying
, intranet_path character varying
, enabled boolean
, keyed boolean
)";

            return sql;
        }

        /// <summary>
        /// This has the same shape as the cms_config select. After "where 1=1" the filter must
        /// begin with "and", "[tb:cms_menu_application]" becomes tbl., and "[fd:" is dropped. With
        /// no order given, the rows sort by id.
        /// </summary>
        public static string getTableSelectString(SKSqlOptions sqlOptions)
        {
            string sql = @"
 select 
 tbl.id as id
, tbl.title as title
, tbl.code as code
, tbl.icon as icon
, tbl.intranet_path as intranet_path
, tbl.enabled as enabled
, tbl.keyed as keyed
 from cms_menu_application tbl
 where 1=1";

            if (!sqlOptions.sqlFilter.Trim().Equals(""))
            {
                string sqlFilter = sqlOptions.sqlFilter;
                sqlFilter = sqlFilter.Replace("[tb:cms_menu_application]", "tbl.");
                sqlFilter = sqlFilter.Replace("[fd:", "");
                sql += "\n" + sqlFilter;
            }

            if (!sqlOptions.sqlGroupBy.Trim().Equals(""))
            {
                string sqlGroup = sqlOptions.sqlGroupBy;
                sqlGroup = sqlGroup.Replace("[tb:cms_menu_application]", "tbl.");
                sqlGroup = sqlGroup.Replace("[fd:", "");
                sql += "\ngroup by " + sqlGroup;
            }

            if (!sqlOptions.sqlOrderBy.Trim().Equals(""))
            {
                string sqlOrder = sqlOptions.sqlOrderBy;
                sqlOrder = sqlOrder.Replace("[tb:cms_menu_application]", "tbl.");
                sqlOrder = sqlOrder.Replace("[fd:", "");
                sql += "\norder by " + sqlOrder;
            }
            else
            {
                sql += "\norder by tbl.id";
            }

            return sql;
        }

        /// <summary>
        /// The integer id is written into the filter directly, with no quotes.
        /// </summary>
        public static Cms_menu_application getItem(SKDBManagerInterface conn, Cms_menu_application_pkey table)
		{

			string sql = getTableSelectString(new SKSqlOptions
            {
                sqlFilter = @"
 and tbl.id = " + table.id.ToString()
            });

            return (Cms_menu_application)getGenericItem(conn,new Cms_menu_application(),  sql);


		}

        public static List<Cms_menu_application> getList(SKDBManagerInterface conn, SKSqlOptions sqlOptions)
        {

            string sql = getTableSelectString(sqlOptions);

            return SKDAOBase.getGenericList(conn,new Cms_menu_application(), sql).ConvertAll<Cms_menu_application>(x => (Cms_menu_application)x);

        }

        /// <summary>
        /// Only id selects the row; the bean's other values are ignored.
        /// </summary>
        public static int delete(SKDBManagerInterface conn, Cms_menu_application table)
        {
            string sql = "delete from " + table.getTableName() + @"
 where 1=1
 and id = " + table.id.ToString();

            return conn.executeUpdate(sql);
        }

        /// <summary>
        /// Strings are escaped and quoted, while booleans go through booleanToSql unquoted.
        /// </summary>
        public static int insert(SKDBManagerInterface conn, Cms_menu_application table)
        {
            string sql = @"
 insert into " + table.getTableName() + @"
(
id
, title
, code
, icon
, intranet_path
, enabled
, keyed
)
 values (
  " + table.id.ToString() + @"
,   '" + SKUtils.stringToSql(table.title) + @"'
,   '" + SKUtils.stringToSql(table.code) + @"'
,   '" + SKUtils.stringToSql(table.icon) + @"'
,   '" + SKUtils.stringToSql(table.intranet_path) + @"'
,   " + SKUtils.booleanToSql(table.enabled) + @"
,   " + SKUtils.booleanToSql(table.keyed) + @"
)";

            return conn.executeUpdate(sql);
        }

        /// <summary>
        /// id is set from the same property it is matched on, so the row always keeps its key.
        /// </summary>
        public static int update(SKDBManagerInterface conn, Cms_menu_application table)
        {
            string sql = @"
 update " + table.getTableName() + @"
 set id =  " + table.id.ToString() + @"
, title =  '" + SKUtils.stringToSql(table.title) + @"'
, code =  '" + SKUtils.stringToSql(table.code) + @"'
, icon =  '" + SKUtils.stringToSql(table.icon) + @"'
, intranet_path =  '" + SKUtils.stringToSql(table.intranet_path) + @"'
, enabled =  " + SKUtils.booleanToSql(table.enabled) + @"
, keyed =  " + SKUtils.booleanToSql(table.keyed) + @"
 where 1=1
 and id = " + table.id.ToString();

            return conn.executeUpdate(sql);
        }


        public static int deleteAll(SKDBManagerInterface conn, string tableName = null)
        {
            if (tableName == null)
                tableName = "cms_menu_application";

            string sql = "delete from " + tableName + @"
 where 1=1";

            return conn.executeUpdate(sql);
        }

        public static int deleteTable(SKDBManagerInterface conn, string tableName = null)
        {
            if (tableName == null)
                tableName = "cms_menu_application";

            string sql = @"DROP TABLE " + tableName + ";";

            return conn.executeUpdate(sql);
        }


        /// <summary>
        /// Writes the whole list in batches and returns the sum of the counts that executeUpdate
        /// reports for each batch.
        /// </summary>
        public static int insertAll(SKDBManagerInterface conn, List<Cms_menu_application> itemList, string tableName = null, int startIndex = 1)
        {
            if (tableName == null)
                tableName = "cms_menu_application";


            StringBuilder sql = new StringBuilder();
            int count = 0;
            int outcount = 0;
            foreach (Cms_menu_application table in itemList)
            {
                // Overwrites each item's id with startIndex plus its position, so the caller's
                // objects end up carrying the ids that were written. With startIndex 1 and three
                // items they get ids 1, 2 and 3.
                table.id = startIndex + count;

                // Positions 0, 500, 1000 and so on each flush the pending statement and then open
                // a new INSERT ... SELECT. For 1200 items this runs three statements of 500, 500
                // and 200 rows.
                if (((count % 500) == 0))
                {
                    if ((sql.Length > 0))
                    {
                        string sqlExec = sql.ToString();
                        outcount += conn.executeUpdate(sqlExec);
                        sql.Clear();
                    }

                    // Only this first SELECT names its columns through aliases. The union selects
                    // after it are matched by position, so their column order must stay the same.
                    sql.AppendFormat("INSERT INTO {0} \n select ", tableName);

                                sql.AppendFormat("{0} as id, ", table.id);
                                sql.AppendFormat("{0} as title, ", SKUtils.stringToQuotedSql(table.title));
                                sql.AppendFormat("{0} as code, ", SKUtils.stringToQuotedSql(table.code));
                                sql.AppendFormat("{0} as icon, ", SKUtils.stringToQuotedSql(table.icon));
                                sql.AppendFormat("{0} as intranet_path, ", SKUtils.stringToQuotedSql(table.intranet_path));
                                sql.AppendFormat("{0} as enabled, ", SKUtils.booleanToSql(table.enabled));
                                sql.AppendFormat("{0} as keyed\n ", SKUtils.booleanToSql(table.keyed));

                }
                else
                {
                    // A plain UNION drops duplicate rows, but the ids assigned above are all
                    // distinct, so no row is lost.
                    sql.Append("union " + "select ");

                                sql.AppendFormat("{0}, ", table.id);
                                sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.title));
                                sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.code));
                                sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.icon));
                                sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.intranet_path));
                                sql.AppendFormat("{0}, ", SKUtils.booleanToSql(table.enabled));
                                sql.AppendFormat("{0}\n ", SKUtils.booleanToSql(table.keyed));

                }

                count += 1;
            }

            // Sends the last partial batch. An empty list builds no SQL and returns 0.
            if ((sql.Length > 0))
            {
                string sqlExec = sql.ToString();
                outcount += conn.executeUpdate(sqlExec);
                sql.Clear();
            }

            return outcount;
        }


        /// <summary>
        /// Reads max(id) through a raw command on getSysConn, and COALESCE turns an empty table's
        /// null into 0. Example: a maximum of 41 returns 42, and an empty table returns 1.
        /// </summary>
        public static int getNextId(SKDBManagerInterface conn, string tableName = null)
        {
            if (tableName == null)
                tableName = "cms_menu_application";

            int lastid = 0;


            string query = " select COALESCE(max(id), 0)   as ultimo from " + tableName + ";";
            DbCommand command = conn.getSysConn().CreateCommand();
            command.CommandText = query;
            DbDataReader reader = command.ExecuteReader();
            if ((reader.Read()))
            {
                lastid = SKUtils.getDBInteger(reader, "ultimo", lastid);
            }

            // The reader is closed before the command is disposed.
            reader.Close();
            reader = null;

            command.Dispose();


            if (lastid <= 0)
                return 1;
            else
                return lastid + 1;
        }
    }
}
