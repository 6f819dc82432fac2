/*
 * Builds and runs SQL text for the cms_config table, which has one row per company_id, through
 * static methods that take an SKDBManagerInterface connection. getItem and getList both build
 * their query with getTableSelectString, then hand the text to the SKDAOBase generic loaders that
 * fill Cms_config beans. The write methods build an insert, update or delete statement from a bean
 * and return the count that executeUpdate reports. On create, deleteAll and deleteTable a null
 * tableName falls back to "cms_config". The select always reads cms_config, and the row writes use
 * the bean's getTableName().
 */
using System;
using System.Collections.Generic;
using System.Data.Common;


namespace TaltaDex
{
	public class Cms_configDAO : SKDAOBase, SKDAOInterface
	{

		public Cms_configDAO()
		{
		}



        /// <summary>
        /// Only this create text takes a table name, so a table created under another name is not
        /// read by getTableSelectString, which is fixed to cms_config.
        /// </summary>
        public static string getTableCreateString(string tableName = null)
        {
            if (tableName == null)
                tableName = "cms_config";

            string sql = @"
 create table " + tableName + @" (
company_id character varying primary key not null
, template_path character varying
, tags_path character varying
, res_path character varying
, contact_email_template_id integer
, contact_email_receivers character varying
, default_lang character varying
)";

            return sql;
        }

        /// <summary>
        /// "where 1=1" gives every optional filter a clause to extend, so a filter must begin with
        /// "and", as getItem's does. In the filter, group by and order by alike, "[tb:cms_config]"
        /// becomes the tbl. alias and the "[fd:" prefix is dropped. Each part is appended only when
        /// it is not blank after trimming.
        /// </summary>
        public static string getTableSelectString(SKSqlOptions sqlOptions)
        {
            string sql = @"
 select 
 tbl.company_id as company_id
, tbl.template_path as template_path
, tbl.tags_path as tags_path
, tbl.res_path as res_path
, tbl.contact_email_template_id as contact_email_template_id
, tbl.contact_email_receivers as contact_email_receivers
, tbl.default_lang as default_lang
 from cms_config tbl
 where 1=1";

            if (!sqlOptions.sqlFilter.Trim().Equals(""))
            {
                string sqlFilter = sqlOptions.sqlFilter;
                sqlFilter = sqlFilter.Replace("[tb:cms_config]", "tbl.");
                sqlFilter = sqlFilter.Replace("[fd:", "");
                sql += "\n" + sqlFilter;
            }

            if (!sqlOptions.sqlGroupBy.Trim().Equals(""))
            {
                string sqlGroup = sqlOptions.sqlGroupBy;
                sqlGroup = sqlGroup.Replace("[tb:cms_config]", "tbl.");
                sqlGroup = sqlGroup.Replace("[fd:", "");
                sql += "\ngroup by " + sqlGroup;
            }

            if (!sqlOptions.sqlOrderBy.Trim().Equals(""))
            {
                string sqlOrder = sqlOptions.sqlOrderBy;
                sqlOrder = sqlOrder.Replace("[tb:cms_config]", "tbl.");
                sqlOrder = sqlOrder.Replace("[fd:", "");
                sql += "\norder by " + sqlOrder;
            }
            else
            {
                // With no explicit order the rows come back sorted by the primary key, so repeated
                // getList calls return the same order.
                sql += "\norder by tbl.company_id";
            }

            return sql;
        }

        /// <summary>
        /// Builds a one-row filter on company_id, escaped with stringToSql and wrapped in single
        /// quotes, then casts the generic result to Cms_config.
        /// </summary>
        public static Cms_config getItem(SKDBManagerInterface conn, Cms_config_pkey table)
		{

			string sql = getTableSelectString(new SKSqlOptions
            {
                sqlFilter = @"
 and tbl.company_id = '" + SKUtils.stringToSql(table.company_id) + "'"
            });

            return (Cms_config)getGenericItem(conn,new Cms_config(),  sql);


		}

        /// <summary>
        /// The options pass straight into getTableSelectString, so a caller's filter uses the same
        /// tokens and leading "and". Each generic element is cast back to Cms_config.
        /// </summary>
        public static List<Cms_config> getList(SKDBManagerInterface conn, SKSqlOptions sqlOptions)
        {

            string sql = getTableSelectString(sqlOptions);

            return SKDAOBase.getGenericList(conn,new Cms_config(), sql).ConvertAll<Cms_config>(x => (Cms_config)x);

        }

        /// <summary>
        /// Matches only on company_id; the bean's other fields play no part in which row is
        /// removed.
        /// </summary>
        public static int delete(SKDBManagerInterface conn, Cms_config table)
        {
            string sql = "delete from " + table.getTableName() + @"
 where 1=1
 and company_id = '" + SKUtils.stringToSql(table.company_id) + "'";

            return conn.executeUpdate(sql);
        }

        /// <summary>
        /// contact_email_template_id is written unquoted as a plain integer, while every string
        /// column is escaped and quoted.
        /// </summary>
        public static int insert(SKDBManagerInterface conn, Cms_config table)
        {
            string sql = @"
 insert into " + table.getTableName() + @"
(
company_id
, template_path
, tags_path
, res_path
, contact_email_template_id
, contact_email_receivers
, default_lang
)
 values (
  '" + SKUtils.stringToSql(table.company_id) + @"'
,   '" + SKUtils.stringToSql(table.template_path) + @"'
,   '" + SKUtils.stringToSql(table.tags_path) + @"'
,   '" + SKUtils.stringToSql(table.res_path) + @"'
,   " + table.contact_email_template_id.ToString() + @"
,   '" + SKUtils.stringToSql(table.contact_email_receivers) + @"'
,   '" + SKUtils.stringToSql(table.default_lang) + @"'
)";

            return conn.executeUpdate(sql);
        }

        /// <summary>
        /// company_id comes from the same property in both SET and WHERE, so this rewrites the
        /// other columns but can never move a row to a new key.
        /// </summary>
        public static int update(SKDBManagerInterface conn, Cms_config table)
        {
            string sql = @"
 update " + table.getTableName() + @"
 set company_id =  '" + SKUtils.stringToSql(table.company_id) + @"'
, template_path =  '" + SKUtils.stringToSql(table.template_path) + @"'
, tags_path =  '" + SKUtils.stringToSql(table.tags_path) + @"'
, res_path =  '" + SKUtils.stringToSql(table.res_path) + @"'
, contact_email_template_id =  " + table.contact_email_template_id.ToString() + @"
, contact_email_receivers =  '" + SKUtils.stringToSql(table.contact_email_receivers) + @"'
, default_lang =  '" + SKUtils.stringToSql(table.default_lang) + @"'
 where 1=1
 and company_id = '" + SKUtils.stringToSql(table.company_id) + "'";

            return conn.executeUpdate(sql);
        }


        /// <summary>
        /// Empties the table but keeps its definition, unlike deleteTable, which drops it.
        /// </summary>
        public static int deleteAll(SKDBManagerInterface conn, string tableName = null)
        {
            if (tableName == null)
                tableName = "cms_config";

            string sql = "delete from " + tableName + @"
 where 1=1";

            return conn.executeUpdate(sql);
        }

        public static int deleteTable(SKDBManagerInterface conn, string tableName = null)
        {
            if (tableName == null)
                tableName = "cms_config";

            string sql = @"DROP TABLE " + tableName + ";";

            return conn.executeUpdate(sql);
        }




    }
}
