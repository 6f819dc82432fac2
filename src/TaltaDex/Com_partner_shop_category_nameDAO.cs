/*
 * Builds SQL for com_partner_shop_category_name and loads its beans in the same way as the
 * category DAO. getTableSelectString selects five columns under alias tbl, rewrites
 * [tb:com_partner_shop_category_name] to tbl. and drops [fd: in the caller's filter, group by and
 * order by. Each getter fills the options, logs the SQL and converts the base-class results to the
 * typed bean.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using TaltaDex;

namespace TaltaDex
{
	public class Com_partner_shop_category_nameDAO : SKDAOBase, SKDAOInterface
	{
		public Com_partner_shop_category_nameDAO()
		{
		}

		public static string getTableSelectString(SKSqlOptions sqlOptions)
		{
			string select = "\nselect " +
				"\n  tbl.id as id" +
				"\n, tbl.title as title" +
				"\n, tbl.sortby as sortby" +
				"\n, tbl.keyed as keyed" +
				"\n, tbl.image as image" +
				"\nfrom com_partner_shop_category_name tbl" +
				"\nwhere 1=1";

			// where condition aggiuntiva
			if (!sqlOptions.sqlFilter.Trim().Equals(""))
			{
				string tempFilter = sqlOptions.sqlFilter;
				tempFilter = tempFilter.Replace("[tb:com_partner_shop_category_name]","tbl.");
				tempFilter = tempFilter.Replace("[fd:","");
				select += "\n" + tempFilter;
			}

			// condizioni di group by
			if (!sqlOptions.sqlGroupBy.Trim().Equals("")) {
				string tempGroupBy = sqlOptions.sqlGroupBy;
				tempGroupBy = tempGroupBy.Replace("[tb:com_partner_shop_category_name]","tbl.");
				tempGroupBy = tempGroupBy.Replace("[fd:","");
				select += "\ngroup by " + tempGroupBy;
			}

			// condizioni di order by
			if (!sqlOptions.sqlOrderBy.Trim().Equals(""))
			{
				// Without a caller order, rows sort by sortby and then by title, so rows with
				// equal sortby values fall back to title order.
				string tempOrderBy = sqlOptions.sqlOrderBy;
				tempOrderBy = tempOrderBy.Replace("[tb:com_partner_shop_category_name]","tbl.");
				tempOrderBy = tempOrderBy.Replace("[fd:","");
				select += "\norder by " + tempOrderBy;
			} else
				select += "\norder by tbl.sortby,tbl.title";

			return select;
		}

		public static Com_partner_shop_category_name getItem(SKDBManagerInterface conn, Com_partner_shop_category_name_pkey pkey)
		{
			SKSqlOptions options = new SKSqlOptions();
			// The int key is appended as plain digits, for example and tbl.id = 12, so no quoting
			// is involved.
			options.sqlFilter = " and tbl.id = " + pkey.id;

			string sqlToExecute = getTableSelectString(options);
			SKLog.debug(sqlToExecute);

			return (Com_partner_shop_category_name)getGenericItem(conn, new Com_partner_shop_category_name(), sqlToExecute);
		}

		public static List<Com_partner_shop_category_name> getList(SKDBManagerInterface conn)
		{
			SKSqlOptions options = new SKSqlOptions();

			string sqlToExecute = getTableSelectString(options);
			SKLog.debug(sqlToExecute);

			return getGenericList(conn, new Com_partner_shop_category_name(), sqlToExecute).ConvertAll<Com_partner_shop_category_name>( x => (Com_partner_shop_category_name)x);
		}

		/// <summary>
		/// Same filter as getItem, but the matches come back as a list instead of a single bean.
		/// </summary>
		public static List<Com_partner_shop_category_name> getList_id(SKDBManagerInterface conn, int id)
		{
			SKSqlOptions options = new SKSqlOptions();
			options.sqlFilter = " and tbl.id = " + id;

			string sqlToExecute = getTableSelectString(options);
			SKLog.debug(sqlToExecute);

			return getGenericList(conn, new Com_partner_shop_category_name(), sqlToExecute).ConvertAll<Com_partner_shop_category_name>( x => (Com_partner_shop_category_name)x);
		}
	}
}
