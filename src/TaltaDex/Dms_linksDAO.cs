/*
 * Builds SQL text for the dms_links table by string concatenation and runs it through an
 * SKDBManagerInterface connection. getTableSelectString is the one select builder: getItem feeds
 * it an id filter and getList passes caller options, and both hand the text to the base class to
 * fill Dms_links beans. insert, update and delete write one bean keyed by its id under the bean's
 * own table name, while createTable, deleteAll, deleteTable, insertAll and getNextId take an
 * optional table name that defaults to dms_links. Ids are never generated by the database; callers
 * set them, for example from getNextId or through insertAll's startIndex.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;


namespace TaltaDex
{
	public class Dms_linksDAO: SKDAOBase, SKDAOInterface
	{
		public Dms_linksDAO()
		{
		}

		/// <summary>
		/// A null tableName falls back to dms_links; columns are listed in the same order the
		/// insert and insertAll statements use.
		/// </summary>
		public static String getTableCreateString(string tableName=null) {
			if(tableName==null) {
			tableName="dms_links";
			}

			String sql=
				"\n" +
				" CREATE TABLE IF NOT EXISTS "+ 
				tableName +
				" ("+ 
				"\n"+ 
				"id integer primary key not null"+ 
				"\n"+ 
				", document_id integer"+ 
				"\n"+ 
				", path character varying"+ 
				"\n"+ 
				", doc_version integer"+ 
				"\n"+ 
				", link_date date"+ 
				"\n"+ 
				", original_name character varying"+ 
				"\n"+ 
				", user character varying"+ 
				"\n"+ 
				", session character varying"+ 
				"\n"+ 
				", deleted boolean"+ 
				"\n"+ 
				", d_user character varying"+ 
				"\n"+ 
				", d_session character varying"+ 
				"\n"+ 
				", d_time date"+ 
				"\n"+ 
				", path_prefix character varying"+ 
				"\n)";

			return sql;
		}

		/// <summary>
		/// Each of the three option strings is trimmed, so a null one throws
		/// NullReferenceException, while an empty or whitespace-only one is left out of the query.
		/// </summary>
		public static String getTableSelectString(SKSqlOptions sqlOptions) {
			String sql=
				"\n select "+ 
				"\n tbl.id as id"+ 
				"\n, tbl.document_id as document_id"+ 
				"\n, tbl.path as path"+ 
				"\n, tbl.doc_version as doc_version"+ 
				"\n, tbl.link_date as link_date"+ 
				"\n, tbl.original_name as original_name"+ 
				"\n, tbl.user as user"+ 
				"\n, tbl.session as session"+ 
				"\n, tbl.deleted as deleted"+ 
				"\n, tbl.d_user as d_user"+ 
				"\n, tbl.d_session as d_session"+ 
				"\n, tbl.d_time as d_time"+ 
				"\n, tbl.path_prefix as path_prefix"+ 
				
				"\n from dms_links tbl"+ 
				"\n where 1=1";

			// Replacing "[tb:dms_links]" with "tbl." and deleting "[fd:" turn placeholder tokens
			// into the tbl alias; the filter is appended right after "where 1=1" with no keyword
			// added, so it must begin with its own "and", as getItem's filter does.
			if (!sqlOptions.sqlFilter.Trim().Equals("")) {
				String sqlFilterStr = sqlOptions.sqlFilter;
				sqlFilterStr = sqlFilterStr.Replace("[tb:dms_links]", "tbl.");
				sqlFilterStr = sqlFilterStr.Replace("[fd:", "");
				sql=sql+"\n"+ sqlFilterStr;
			}

			if (!sqlOptions.sqlGroupBy.Trim().Equals("")) {
				String sqlGroupByStr = sqlOptions.sqlGroupBy;
				sqlGroupByStr = sqlGroupByStr.Replace("[tb:dms_links]", "tbl.");
				sqlGroupByStr = sqlGroupByStr.Replace("[fd:", "");
				// Unlike the filter, group by and order by get their keywords added here, so those
				// option strings hold only the column list.
				sql=sql+"\n" + "group by "+sqlGroupByStr;
			}

			if (!sqlOptions.sqlOrderBy.Trim().Equals("")) {
				String sqlOrderByStr = sqlOptions.sqlOrderBy;
				sqlOrderByStr = sqlOrderByStr.Replace("[tb:dms_links]", "tbl.");
				sqlOrderByStr = sqlOrderByStr.Replace("[fd:", "");
				sql=sql+"\n"+ "order by "+sqlOrderByStr;
			} else {
				// With no order given, rows come back sorted by id.
				sql = sql + "\n" + "order by tbl.id";
			}

			// A limit of zero or below adds no LIMIT clause.
			if (sqlOptions.sqlQueryLimit >0) {
				sql=sql+" LIMIT "+ sqlOptions.sqlQueryLimit;
			}

			return sql;
		}

		public static int createTable(SKDBManagerInterface conn) {

			// Always creates the table under the default name dms_links.
			String sql=getTableCreateString();

			return conn.executeUpdate(sql);
		}

		/// <summary>
		/// For a key with id 7 the filter is "and tbl.id = 7"; getGenericItem fills a fresh
		/// Dms_links from the result.
		/// </summary>
		public static Dms_links getItem(SKDBManagerInterface conn, Dms_links_pkey table) {

			SKSqlOptions sqlOptions=new SKSqlOptions();
			sqlOptions.sqlFilter=
				"\n and tbl.id = "+ 
				table.id
				+"";

			String sql=getTableSelectString(sqlOptions);

			return (Dms_links)getGenericItem(conn, new Dms_links(), sql);
		}

		public static List<Dms_links> getList(SKDBManagerInterface conn, SKSqlOptions sqlOptions) {
			String sql=getTableSelectString(sqlOptions);
			// The base class returns beans typed as the interface; ConvertAll casts each back to
			// Dms_links.
			List<SKBeanInterface> retList=getGenericList(conn, new Dms_links(), sql);
			return retList.ConvertAll(x => (Dms_links)x);
		}

		/// <summary>
		/// Removes the row whose id matches the bean's id, in the table named by the bean's
		/// getTableName; no other field is checked.
		/// </summary>
		public static int delete(SKDBManagerInterface conn, Dms_links table) {

			String sql="delete from "+table.getTableName()+
			"\n where 1=1"+			
			"\n and id = "+ 
			table.id
			+"";

			return conn.executeUpdate(sql);
		}

		public static int insert(SKDBManagerInterface conn, Dms_links table) {
			// Column names and the value list below must stay in the same order, since values are
			// matched by position.
			String sql=
				"\n insert into "+table.getTableName()+
				"\n("+			
				"\n"+ 
				"id"+ 
				"\n"+ 
				", document_id"+ 
				"\n"+ 
				", path"+ 
				"\n"+ 
				", doc_version"+ 
				"\n"+ 
				", link_date"+ 
				"\n"+ 
				", original_name"+ 
				"\n"+ 
				", user"+ 
				"\n"+ 
				", session"+ 
				"\n"+ 
				", deleted"+ 
				"\n"+ 
				", d_user"+ 
				"\n"+ 
				", d_session"+ 
				"\n"+ 
				", d_time"+ 
				"\n"+ 
				", path_prefix"+ 
				"\n)" +
				"\n values (" +
				"\n" + "  ";

			// String values are passed through SKUtils.stringToSql and wrapped in single quotes
			// here, while dates and booleans are rendered by SKUtils with no quotes added in this
			// method.
			sql = sql+table.id.ToString() + //INT
				"\n" + ",   "+table.document_id.ToString() + //INT
				"\n" + ",   '"+SKUtils.stringToSql(table.path) +"'"  + //STR
				"\n" + ",   "+table.doc_version.ToString() + //INT
				"\n" + ",   "+ SKUtils.dateTimeToSQL(table.link_date) + //STR
				"\n" + ",   '"+SKUtils.stringToSql(table.original_name) +"'"  + //STR
				"\n" + ",   '"+SKUtils.stringToSql(table.user) +"'"  + //STR
				"\n" + ",   '"+SKUtils.stringToSql(table.session) +"'"  + //STR
				"\n" + ",   "+ SKUtils.booleanToSql(table.deleted) + //BOOL
				"\n" + ",   '"+SKUtils.stringToSql(table.d_user) +"'"  + //STR
				"\n" + ",   '"+SKUtils.stringToSql(table.d_session) +"'"  + //STR
				"\n" + ",   "+ SKUtils.dateTimeToSQL(table.d_time) + //STR
				"\n" + ",   '"+SKUtils.stringToSql(table.path_prefix) +"'"  //STR
				 +	"\n)";
			return conn.executeUpdate(sql);
		}
		public static int update(SKDBManagerInterface conn, Dms_links table) {
			// Every column, id included, is set from the bean, and the row is chosen by that same
			// id, so the id itself never changes through this method.
			String sql=
				"\n" +
				" update "+table.getTableName()+
				"\n set "+
				"id"+ 
				" =  "+ 
				table.id.ToString() //INT
				+"" +
				"\n" +
				", "+ 
				"document_id"+ 
				" =  "+ 
				table.document_id.ToString() //INT
								+"" +
				"\n" +
				", "+ 
				"path"+ 
				" =  "+ 
				"'"+SKUtils.stringToSql(table.path) +"'"  //STR
								+"" +
				"\n" +
				", "+ 
				"doc_version"+ 
				" =  "+ 
				table.doc_version.ToString() //INT
								+"" +
				"\n" +
				", "+ 
				"link_date"+ 
				" =  "+ 
				SKUtils.dateTimeToSQL(table.link_date) //STR
				+"" +
				"\n" +
				", "+ 
				"original_name"+ 
				" =  "+ 
				"'"+SKUtils.stringToSql(table.original_name) +"'"  //STR
								+"" +
				"\n" +
				", "+ 
				"user"+ 
				" =  "+ 
				"'"+SKUtils.stringToSql(table.user) +"'"  //STR
								+"" +
				"\n" +
				", "+ 
				"session"+ 
				" =  "+ 
				"'"+SKUtils.stringToSql(table.session) +"'"  //STR
								+"" +
				"\n" +
				", "+ 
				"deleted"+ 
				" =  "+ 
				SKUtils.booleanToSql(table.deleted) //BOOL
				+"" +
				"\n" +
				", "+ 
				"d_user"+ 
				" =  "+ 
				"'"+SKUtils.stringToSql(table.d_user) +"'"  //STR
								+"" +
				"\n" +
				", "+ 
				"d_session"+ 
				" =  "+ 
				"'"+SKUtils.stringToSql(table.d_session) +"'"  //STR
								+"" +
				"\n" +
				", "+ 
				"d_time"+ 
				" =  "+ 
				SKUtils.dateTimeToSQL(table.d_time) //STR
				+"" +
				"\n" +
				", "+ 
				"path_prefix"+ 
				" =  "+ 
				"'"+SKUtils.stringToSql(table.path_prefix) +"'"  //STR
								+"" + 			
				"\n" +" where 1=1"+			
				"\n" +" and id = "+ 
				table.id
				+"";
			return conn.executeUpdate(sql);
		}

		/// <summary>
		/// The where clause "1=1" matches every row, so the table is emptied but kept.
		/// </summary>
		public static int deleteAll(SKDBManagerInterface conn, string tableName=null) {
			if(tableName==null){
				tableName="dms_links";
			}

			String sql="delete from "+tableName+
				"\n" +
				" where 1=1";

			return conn.executeUpdate(sql);
		}

		public static int deleteTable(SKDBManagerInterface conn, string tableName=null) {
			if(tableName==null){
				tableName="dms_links";
			}

			// Unlike createTable there is no IF EXISTS, so the statement is sent as written even
			// when the table is missing.
			String sql="DROP TABLE "+tableName+";";

			return conn.executeUpdate(sql);
		}

		/// <summary>
		/// Each item's id is overwritten with startIndex plus its position, so ids already on the
		/// beans are discarded: with startIndex 1 and 1200 items the ids become 1 to 1200. Rows are
		/// grouped into one INSERT ... select statement per 500, and retVal adds up what
		/// executeUpdate returns for each.
		/// </summary>
		public static int insertAll(SKDBManagerInterface conn, List<Dms_links> itemList, string tableName=null, int startIndex=1) {
			if(tableName==null){
				tableName="dms_links";
			}

			StringBuilder sqlBigIns=new StringBuilder();


			int index=0;
			int retVal=0;
			foreach(Dms_links table in itemList){
				// This changes the caller's bean objects, not copies of them.
				table.id=startIndex+index;
				//Substitui as cada 500 linhas
				if (index%500==0) {
					// At index 0 the builder is still empty, so nothing is sent; at 500, 1000 and
					// so on the previous batch is run and cleared before a new statement starts.
					if (sqlBigIns.Length > 0) {
						String sql = sqlBigIns.ToString();
						retVal += conn.executeUpdate(sql);
						sqlBigIns.Clear();
					}
					sqlBigIns.AppendFormat(
						"INSERT INTO {0} \n" + 
						" select ", tableName);

					sqlBigIns.AppendFormat("{0} as id, ", table.id);
					sqlBigIns.AppendFormat("{0} as document_id, ", table.document_id);
					sqlBigIns.AppendFormat("{0} as path, ", 
						SKUtils.stringToQuotedSql(table.path , false)); // STR
					sqlBigIns.AppendFormat("{0} as doc_version, ", table.doc_version);
					sqlBigIns.AppendFormat("{0} as link_date, ", 
						SKUtils.dateTimeToSQL(table.link_date) ); // STR
					sqlBigIns.AppendFormat("{0} as original_name, ", 
						SKUtils.stringToQuotedSql(table.original_name , false)); // STR
					sqlBigIns.AppendFormat("{0} as user, ", 
						SKUtils.stringToQuotedSql(table.user , false)); // STR
					sqlBigIns.AppendFormat("{0} as session, ", 
						SKUtils.stringToQuotedSql(table.session , false)); // STR
					sqlBigIns.AppendFormat("{0} as deleted, ", 
						SKUtils.booleanToSql(table.deleted) ); // BOOL
					sqlBigIns.AppendFormat("{0} as d_user, ", 
						SKUtils.stringToQuotedSql(table.d_user , false)); // STR
					sqlBigIns.AppendFormat("{0} as d_session, ", 
						SKUtils.stringToQuotedSql(table.d_session , false)); // STR
					sqlBigIns.AppendFormat("{0} as d_time, ", 
						SKUtils.dateTimeToSQL(table.d_time) ); // STR
					sqlBigIns.AppendFormat("{0} as path_prefix\n ", 
						SKUtils.stringToQuotedSql(table.path_prefix , false)); // STR
				} else {
					// Later rows add "union select" with no aliases; their values line up with the
					// first row's named columns by position, so the order here must match the
					// block above.
					sqlBigIns.Append("union select ");
					sqlBigIns.AppendFormat("{0}, ", table.id);
					sqlBigIns.AppendFormat("{0}, ", table.document_id);
					sqlBigIns.AppendFormat("{0}, ", 
						SKUtils.stringToQuotedSql(table.path , false)); // STR
					sqlBigIns.AppendFormat("{0}, ", table.doc_version);
					sqlBigIns.AppendFormat("{0}, ", 
						SKUtils.dateTimeToSQL(table.link_date) ); // STR 
					sqlBigIns.AppendFormat("{0}, ", 
						SKUtils.stringToQuotedSql(table.original_name , false)); // STR
					sqlBigIns.AppendFormat("{0}, ", 
						SKUtils.stringToQuotedSql(table.user , false)); // STR
					sqlBigIns.AppendFormat("{0}, ", 
						SKUtils.stringToQuotedSql(table.session , false)); // STR
					sqlBigIns.AppendFormat("{0}, ", 
						SKUtils.booleanToSql(table.deleted) ); // BOOL
					sqlBigIns.AppendFormat("{0}, ", 
						SKUtils.stringToQuotedSql(table.d_user , false)); // STR
					sqlBigIns.AppendFormat("{0}, ", 
						SKUtils.stringToQuotedSql(table.d_session , false)); // STR
					sqlBigIns.AppendFormat("{0}, ", 
						SKUtils.dateTimeToSQL(table.d_time) ); // STR
					sqlBigIns.AppendFormat("{0}\n ", 
						SKUtils.stringToQuotedSql(table.path_prefix , false)); // STR
				}
				index++;
			}
			// Sends the last partial batch; with 1200 items this is rows 1001 to 1200, and with an
			// empty list nothing is sent and 0 is returned.
			if (sqlBigIns.Length > 0) {
				//Pode ter sobrado algum?
				String sql = sqlBigIns.ToString();
				retVal += conn.executeUpdate(sql);
				sqlBigIns.Clear();
			}

			return retVal;
		}


		/// <summary>
		/// Returns one more than the highest id in the table, or 1 when the table is empty: a
		/// maximum of 41 gives 42.
		/// </summary>
		public static int getNextId(SKDBManagerInterface conn, string tableName=null) {
			if(tableName==null) {
				tableName="dms_links";
			}
			int next=0;
			// COALESCE turns the max of an empty table into 0, so the query always yields a
			// number.
			String sql=" select COALESCE(max(id), 0)   as ultimo from "+
				tableName+";";

			// Reads the result through a command on getSysConn, because executeUpdate returns only
			// a count and this query needs a row.
			DbCommand cmd = conn.getSysConn().CreateCommand();
			cmd.CommandText = sql;
			DbDataReader rs = cmd.ExecuteReader ();
			if (rs.Read ()) {
				next = SKUtils.getDBInteger (rs, "ultimo", next);
			}
			// The reader is closed and the command released here only when no exception was thrown.
			rs.Close ();
			cmd.Dispose ();

			// A maximum of zero or below also gives 1, so the returned id is at least 1.
			if (next <= 0) {
				next = 1;
			} else {
				next = next + 1;
			}

			return next;
		}

	}
}
