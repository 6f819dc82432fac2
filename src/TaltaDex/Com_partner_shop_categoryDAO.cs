/*
 * Builds SQL text for com_partner_shop_category and loads beans through the base-class helpers.
 * getTableSelectString selects the five columns under the alias tbl and appends the caller's
 * filter, group by and order by after rewriting their placeholders. Each public getter only fills
 * an SKSqlOptions, builds the string, logs it at debug level and passes a fresh bean with the SQL
 * to getGenericItem or getGenericList. String arguments pass through sqlLiteral before
 * concatenation.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using TaltaDex;

namespace TaltaDex
{
	public class Com_partner_shop_categoryDAO : SKDAOBase, SKDAOInterface
	{
		public Com_partner_shop_categoryDAO()
		{
		}

		/// <summary>
		/// Quotes a string as an SQL literal by doubling each single quote, so it's becomes
		/// 'it''s'; null gives the bare word NULL.
		/// </summary>
		private static string sqlLiteral(string value)
		{
			if (value == null) {
				return "NULL";
			}
			return "'" + value.Replace("'", "''") + "'";
		}

		public static string getTableSelectString(SKSqlOptions sqlOptions)
		{
			// where 1=1 lets every optional filter begin with and, without checking whether it is
			// the first condition.
			string select = "\nselect " +
				"\n  tbl.id as id" +
				"\n, tbl.title as title" +
				"\n, tbl.category_id as category_id" +
				"\n, tbl.image as image" +
				"\n, tbl.sortby as sortby" +
				"\nfrom com_partner_shop_category tbl" +
				"\nwhere 1=1";

			// where condition aggiuntiva
			if (!sqlOptions.sqlFilter.Trim().Equals(""))
			{
				// Each [tb:com_partner_shop_category] becomes tbl. and each [fd: is deleted; all
				// other text, closing brackets included, passes through unchanged.
				string tempFilter = sqlOptions.sqlFilter;
				tempFilter = tempFilter.Replace("[tb:com_partner_shop_category]","tbl.");
				tempFilter = tempFilter.Replace("[fd:","");
				select += "\n" + tempFilter;
			}

			// condizioni di group by
			if (!sqlOptions.sqlGroupBy.Trim().Equals("")) {
				string tempGroupBy = sqlOptions.sqlGroupBy;
				tempGroupBy = tempGroupBy.Replace("[tb:com_partner_shop_category]","tbl.");
				tempGroupBy = tempGroupBy.Replace("[fd:","");
				select += "\ngroup by " + tempGroupBy;
			}

			// condizioni di order by
			if (!sqlOptions.sqlOrderBy.Trim().Equals(""))
			{
				// A caller order replaces the default; without one, rows come sorted by tbl.id.
				string tempOrderBy = sqlOptions.sqlOrderBy;
				tempOrderBy = tempOrderBy.Replace("[tb:com_partner_shop_category]","tbl.");
				tempOrderBy = tempOrderBy.Replace("[fd:","");
				select += "\norder by " + tempOrderBy;
			} else
				select += "\norder by tbl.id";

			return select;
		}

		public static Com_partner_shop_category getItem(SKDBManagerInterface conn, Com_partner_shop_category_pkey pkey)
		{
			SKSqlOptions options = new SKSqlOptions();
			// Both key columns are matched: id is quoted by sqlLiteral, while the int category_id
			// is appended as digits, giving for example and tbl.id = 'a1' and tbl.category_id = 7.
			options.sqlFilter = " and tbl.id = " + sqlLiteral(pkey.id) + " and tbl.category_id = " + pkey.category_id;

			string sqlToExecute = getTableSelectString(options);
			SKLog.debug(sqlToExecute);

			return (Com_partner_shop_category)getGenericItem(conn, new Com_partner_shop_category(), sqlToExecute);
		}

		public static List<Com_partner_shop_category> getList(SKDBManagerInterface conn)
		{
			SKSqlOptions options = new SKSqlOptions();

			string sqlToExecute = getTableSelectString(options);
			SKLog.debug(sqlToExecute);

			// ConvertAll casts each base-typed element back to Com_partner_shop_category, so the
			// caller gets a typed list.
			return getGenericList(conn, new Com_partner_shop_category(), sqlToExecute).ConvertAll<Com_partner_shop_category>( x => (Com_partner_shop_category)x);
		}

		public static List<Com_partner_shop_category> getList_categoryid(SKDBManagerInterface conn, String category_id)
		{
			SKSqlOptions options = new SKSqlOptions();
			options.sqlFilter = " and tbl.category_id = " + sqlLiteral(category_id);
			// Same filter as getList_categoryid_banner; only the order differs, title ascending
			// here and sortby descending there.
			options.sqlOrderBy="title asc";

			string sqlToExecute = getTableSelectString(options);
			SKLog.debug(sqlToExecute);

			return getGenericList(conn, new Com_partner_shop_category(), sqlToExecute).ConvertAll<Com_partner_shop_category>( x => (Com_partner_shop_category)x);
		}

		public static List<Com_partner_shop_category> getList_categoryid_banner(SKDBManagerInterface conn, String category_id)
		{
			SKSqlOptions options = new SKSqlOptions();
			options.sqlFilter = " and tbl.category_id = " + sqlLiteral(category_id);
			options.sqlOrderBy="sortby desc";

			string sqlToExecute = getTableSelectString(options);
			SKLog.debug(sqlToExecute);

			return getGenericList(conn, new Com_partner_shop_category(), sqlToExecute).ConvertAll<Com_partner_shop_category>( x => (Com_partner_shop_category)x);
		}

		/// <summary>
		/// Filters on the same two columns as getItem but returns every matching row as a list
		/// instead of one bean.
		/// </summary>
		public static List<Com_partner_shop_category> getList_categoryid_name(SKDBManagerInterface conn, string id, String category_id)
		{
			SKSqlOptions options = new SKSqlOptions();
			options.sqlFilter = " and tbl.category_id = " + sqlLiteral(category_id) + " and tbl.id = "+ sqlLiteral(id);

			string sqlToExecute = getTableSelectString(options);
			SKLog.debug(sqlToExecute);

			return getGenericList(conn, new Com_partner_shop_category(), sqlToExecute).ConvertAll<Com_partner_shop_category>( x => (Com_partner_shop_category)x);
		}
	}
}
