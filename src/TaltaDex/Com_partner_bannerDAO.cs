/*
 * Reads and deletes rows of the com_partner_banner table. getTableSelectString builds a single
 * select whose column aliases match what Com_partner_banner.setFields reads. getItem and getList
 * pass that text to the shared SKDAOBase readers and cast the results back, while delete issues
 * its own parameterized command.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace TaltaDex
{
    public class Com_partner_bannerDAO : SKDAOBase, SKDAOInterface
    {

        public Com_partner_bannerDAO()
        {
        }

        /// <summary>
        /// Starts from a fixed select ending in where 1=1 so that a filter can be appended as it
        /// is, which means the filter must start with and, as getItem's does. The group by and
        /// order by keywords are added here, and an empty order-by text falls back to ordering by
        /// id.
        /// </summary>
        public static string getTableSelectString(SKSqlOptions sqlOptions)
        {
            string result = @"
select 
  tbl.id as id
, tbl.title as title
, tbl.img1 as img1
, tbl.img2 as img2
, tbl.duration as duration
, tbl.rotation_rate as rotation_rate
, tbl.url as url
, tbl.date_start as date_start
, tbl.date_end as date_end
from com_partner_banner tbl
where 1=1";
            if (!sqlOptions.sqlFilter.Trim().Equals(""))
            {
                string sqlFilter = sqlOptions.sqlFilter;
                // Only two placeholder substrings are rewritten: the table token becomes the alias
                // prefix tbl. and every opening field token [fd: is dropped. The same rewrite runs
                // on all three clauses.
                sqlFilter = sqlFilter.Replace("[tb:com_partner_banner]", "tbl.");
                sqlFilter = sqlFilter.Replace("[fd:", "");
                result += "\n" + sqlFilter;
            }
            if (!sqlOptions.sqlGroupBy.Trim().Equals(""))
            {
                string sqlGroupBy = sqlOptions.sqlGroupBy;
                sqlGroupBy = sqlGroupBy.Replace("[tb:com_partner_banner]", "tbl.");
                sqlGroupBy = sqlGroupBy.Replace("[fd:", "");
                result += "\ngroup by " + sqlGroupBy;
            }
            if (!sqlOptions.sqlOrderBy.Trim().Equals(""))
            {
                string sqlOrderBy = sqlOptions.sqlOrderBy;
                sqlOrderBy = sqlOrderBy.Replace("[tb:com_partner_banner]", "tbl.");
                sqlOrderBy = sqlOrderBy.Replace("[fd:", "");
                result += "\norder by " + sqlOrderBy;
            }
            else
            {
                result += "\norder by tbl.id";
            }

            return result;
        }

        public static Com_partner_banner getItem(SKDBManagerInterface conn, Com_partner_banner_pkey pkey)
        {
            // The key's integer is written straight into the filter text, so id 42 yields the
            // clause and tbl.id = 42.
            string query = getTableSelectString(new SKSqlOptions
            {
                sqlFilter = " and tbl.id = " + pkey.id.ToString()               
            });

            SKLog.debug(query);
            return (Com_partner_banner)SKDAOBase.getGenericItem(conn, new Com_partner_banner(), query);

        }

        public static List<Com_partner_banner> getList(SKDBManagerInterface conn, SKSqlOptions options)
        {
            string query = getTableSelectString(options);
            SKLog.debug(query);
            // The shared reader returns base-typed entries, and ConvertAll builds a new list that
            // casts each entry back to Com_partner_banner.
            return SKDAOBase.getGenericList(conn, new Com_partner_banner(), query)
                            .ConvertAll(x => (Com_partner_banner)x);
        }

        public static int delete(SKDBManagerInterface conn, Com_partner_banner obj)
        {
            // The delete matches on id alone, passed as a parameter, and returns the number of rows removed.
            using (DbCommand command = conn.getSysConn().CreateCommand())
            {
                command.CommandText = "delete from com_partner_banner where id = @id";
                DbParameter id = command.CreateParameter();
                id.ParameterName = "@id";
                id.Value = obj.id;
                command.Parameters.Add(id);
                return command.ExecuteNonQuery();
            }
        }

        public static int insert(SKDBManagerInterface conn, SKBeanInterface obj)
        {
            return 0;
        }

        public static int update(SKDBManagerInterface conn, SKBeanInterface obj)
        {
            return 0;
        }

    }
}
