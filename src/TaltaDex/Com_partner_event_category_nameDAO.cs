/*
 * Builds SQL text for the com_partner_event_category_name table (id, title, sortby, keyed) and
 * runs it through an SKDBManagerInterface connection, covering table creation and dropping,
 * filtered selects, single-row writes, batched inserts and next-id lookup. Every select goes
 * through getTableSelectString, and its SQL is passed to SKDAOBase.getGenericList or
 * getGenericItem with a fresh bean as a template, the SKBeanInterface results being cast back to
 * Com_partner_event_category_name. Write methods splice field values into the SQL, formatting
 * title and keyed through SKUtils helpers, and return the count from conn.executeUpdate. The
 * methods shown keep no state of their own between calls.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Data.Common;
using System.Text;
using System.Runtime.Serialization.Json;
using TaltaDex;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace TaltaDex
{
	public class Com_partner_event_category_nameDAO:SKDAOBase,SKDAOInterface
	{

	public Com_partner_event_category_nameDAO():base()
		{
		}
	/// <summary>
	/// A null tableName falls back to com_partner_event_category_name, so the same column layout
	/// can be created under another name.
	/// </summary>
	public static String getTableCreateString(String tableName=null)
	{
		if(tableName==null)
			tableName = "com_partner_event_category_name";
		return("\n create table "+tableName+" (\n"
		      +"id integer primary key not null\n"
		      +", title character varying\n"
		      +", sortby integer\n"
		      +", keyed boolean\n"
		      +")");
	}
	

	/// <summary>
	/// The fixed "where 1=1" lets a filter be appended as a run of "and ..." clauses. In filter,
	/// group and order text, the token "[tb:com_partner_event_category_name]" becomes the alias
	/// "tbl." and the prefix "[fd:" is removed; the rest is appended unchanged.
	/// </summary>
	public static String getTableSelectString(SKSqlOptions sqlOptions)
	{
		 String sql =   "\n select " 
				+ "\n tbl.id as id"
				+ "\n, tbl.title as title"
				+ "\n, tbl.sortby as sortby"
				+ "\n, tbl.keyed as keyed"
				+ "\n from com_partner_event_category_name tbl"
				+ "\n where 1=1"
				;

            // The filter is appended with no keyword of its own, so it has to start with a
            // connector such as "and" to follow "where 1=1".
            if (!sqlOptions.sqlFilter.Trim().Equals("")) {
                string strWhere = sqlOptions.sqlFilter;
                strWhere = strWhere.Replace("[tb:com_partner_event_category_name]", "tbl.");
                strWhere = strWhere.Replace("[fd:", "");
				sql = sql + "\n" + strWhere;
			} 

            if (!sqlOptions.sqlGroupBy.Trim().Equals("")) {
				String strGroup = sqlOptions.sqlGroupBy;
                strGroup = strGroup.Replace("[tb:com_partner_event_category_name]", "tbl.");
                strGroup = strGroup.Replace("[fd:", "");
				sql = sql + "\ngroup by " + strGroup;
			} 
            
		 	if (!sqlOptions.sqlOrderBy.Trim().Equals("")) {
				String strOrder = sqlOptions.sqlOrderBy;
                strOrder = strOrder.Replace("[tb:com_partner_event_category_name]", "tbl.");
                strOrder = strOrder.Replace("[fd:", "");
				sql = sql + "\norder by " + strOrder;
			}
			else
			{
				// With no order given, rows come back sorted by id, so list order is predictable.
				sql = sql + "\norder by tbl.id";
			}
	        return(sql);
	}
	
	public static List <Com_partner_event_category_name> getList(SKDBManagerInterface conn
	                                                 ,SKSqlOptions sqlOptions
	                                                 )
	{
	     String sql = Com_partner_event_category_nameDAO.getTableSelectString(sqlOptions); 
	   return SKDAOBase.getGenericList(conn,new Com_partner_event_category_name(),sql).ConvertAll(
                    delegate(SKBeanInterface x)
                    {
                        return (Com_partner_event_category_name)x;
                    }
                    );
	}

	/// <summary>
	/// Only table.id selects the row; the other fields are ignored, and the table name comes from
	/// the bean's getTableName.
	/// </summary>
	public static int delete( SKDBManagerInterface conn
     							, Com_partner_event_category_name table)
    {
      String sql = "delete from " + table.getTableName() 
       		+ "\n where 1=1"
			+ "\n and id = " + table.id
       		;
         return(conn.executeUpdate(sql));
    }

	public static int insert( SKDBManagerInterface conn
     							, Com_partner_event_category_name table)
    {
      // id and sortby go in as bare numbers, while the title is wrapped in single quotes around
      // the text returned by SKUtils.stringToSql.
      String sql = "\n insert into " + table.getTableName() 
            + "\n(" 
			+ "\nid" 
			+ "\n, title" 
			+ "\n, sortby" 
			+ "\n, keyed" 
			+ "\n)\n values (" 
			+ "\n  " + table.id
			+ "\n,   '" + SKUtils.stringToSql(table.title) + "'"
			+ "\n,   " + table.sortby
			+ "\n,   " + SKUtils.booleanToSql(table.keyed)
			+ "\n)"; 
         return(conn.executeUpdate(sql));
    }

	public static int update( SKDBManagerInterface conn
     							, Com_partner_event_category_name table)
    {
      // id is set to the same value the where clause matches on, so the key never changes through
      // this method.
      String sql = "\n update " + table.getTableName() 
      	    + "\n set id =  " + table.id
            + "\n, title =  '" + SKUtils.stringToSql(table.title) + "'"
            + "\n, sortby =  " + table.sortby
            + "\n, keyed =  " + SKUtils.booleanToSql(table.keyed)
       		+ "\n where 1=1"
			+ "\n and id = " + table.id
			;
         return(conn.executeUpdate(sql));
    }

	/// <summary>
	/// Removes every row but keeps the table; deleteTable below drops the table itself.
	/// </summary>
	public static int deleteAll( SKDBManagerInterface conn 
	                                 ,String tableName=null)
	{
		if(tableName==null)
			tableName = "com_partner_event_category_name";
    	String sql = "delete from " + tableName 
       		+ "\n where 1=1"
       		;
        return(conn.executeUpdate(sql));
	}

	public static int deleteTable(SKDBManagerInterface conn 
	                                 ,String tableName=null)
	{
		if(tableName==null)
			tableName = "com_partner_event_category_name";
    	String sql = "DROP TABLE " + tableName +";";
        return(conn.executeUpdate(sql));
	}

	/// <summary>
	/// Sends the rows as "INSERT INTO ... select ... union select ..." statements of up to 500 rows
	/// each and returns the sum of the update counts. An empty list sends nothing and returns 0.
	/// For example, 1201 items give three statements of 500, 500 and 201 rows.
	/// </summary>
	public static int insertAll(SKDBManagerInterface conn 
	                           ,List<Com_partner_event_category_name> itemList 
	                           ,String tableName=null
	                           ,int startIndex=1)
	{
		if(tableName==null)
			tableName = "com_partner_event_category_name";
		StringBuilder sb = new StringBuilder();
		int x=0;
		int n=0;
		foreach (Com_partner_event_category_name table in itemList)
		{
			// Overwrites each caller's item id with startIndex plus its position, e.g. startIndex
			// 1 gives ids 1, 2, 3. Distinct ids also keep union from merging otherwise identical
			// rows.
			table.id=startIndex+x;
			// At positions 0, 500, 1000 and so on, the pending statement is executed and a new
			// INSERT begins. Only that first select carries the column aliases; the union selects
			// match by position.
			if (x%500 == 0)
			{
				if(sb.Length > 0)
				{
				 	String s = sb.ToString();
				 	n += conn.executeUpdate(s);
				 	sb.Clear();
				}
				sb.AppendFormat("INSERT INTO {0} ",tableName);
				sb.Append("\n select ");
				sb.AppendFormat("{0} as id, ",table.id);
				sb.AppendFormat("{0} as title, ",SKUtils.stringToQuotedSql(table.title,false));
				sb.AppendFormat("{0} as sortby, ",table.sortby);
				sb.AppendFormat("{0} as keyed\n ",SKUtils.booleanToSql(table.keyed));
			}
			else
			{
				sb.Append("union select ");
				sb.AppendFormat("{0}, ",table.id);
				sb.AppendFormat("{0}, ",SKUtils.stringToQuotedSql(table.title,false));
				sb.AppendFormat("{0}, ",table.sortby);
				sb.AppendFormat("{0}\n ",SKUtils.booleanToSql(table.keyed));
			}
			x++;
		}
		// Sends the last, partly filled batch.
		if(sb.Length > 0)
		{
		 	String s = sb.ToString();
		 	n += conn.executeUpdate(s);
		 	sb.Clear();
		}
        return(n);
	}

	
	/// <summary>
	/// Reads max(id) through a raw DbCommand on getSysConn. COALESCE turns an empty table into 0,
	/// which yields 1; a maximum of 7 yields 8, and any maximum of 0 or less also yields 1.
	/// </summary>
	public static int getNextId(SKDBManagerInterface conn 
	                         ,String tableName=null)
	{
		if(tableName==null)
			tableName = "com_partner_event_category_name";
		int ultimo=0;
		String strsql=" select COALESCE(max(id), 0)   as ultimo from " + tableName + ";";
		DbCommand cm = conn.getSysConn().CreateCommand();
		cm.CommandText=strsql;
		DbDataReader reader = cm.ExecuteReader();
		if (reader.Read())
		{
		    ultimo = SKUtils.getDBInteger(reader, "ultimo", ultimo);
		}
		reader.Close();
		reader=null;
		cm.Dispose();
		if(ultimo <= 0) return(1);
		return(ultimo+1);
	}

	/// <summary>
	/// Selects by pkey.id through the shared select builder and casts the single bean that
	/// getGenericItem returns.
	/// </summary>
	public static Com_partner_event_category_name getItem(SKDBManagerInterface conn
	                                         ,Com_partner_event_category_name_pkey pkey)
	{
        SKSqlOptions sqlOptions = new SKSqlOptions();
        sqlOptions.sqlFilter = ""
        		+" and tbl.id = " + pkey.id 
        		;
		String sql = Com_partner_event_category_nameDAO.getTableSelectString(sqlOptions);
		SKLog.debug(sql);
        return (Com_partner_event_category_name)SKDAOBase.getGenericItem(conn,new Com_partner_event_category_name(),sql);
	}


	/// <summary>
	/// Uses default options, so it reads the whole table ordered by id.
	/// </summary>
	public static List<Com_partner_event_category_name> getList(SKDBManagerInterface conn)
	{
        SKSqlOptions sqlOptions = new SKSqlOptions();
		String sql = Com_partner_event_category_nameDAO.getTableSelectString(sqlOptions);
		SKLog.debug(sql);
		return(SKDAOBase.getGenericList(conn,new Com_partner_event_category_name(),sql).ConvertAll(
                                    delegate(SKBeanInterface x)
                                    {
                                        return (Com_partner_event_category_name)x;
                                    }
                                    )
                          );
	}

    /// <summary>
    /// Filters on id like getItem, but returns the matches as a list instead of a single bean.
    /// </summary>
    public static List<Com_partner_event_category_name> getList_id(SKDBManagerInterface conn, int id)
    {
        SKSqlOptions sqlOptions = new SKSqlOptions();
        sqlOptions.sqlFilter = ""
         		+" and tbl.id = " + id
         		;
		String sql = Com_partner_event_category_nameDAO.getTableSelectString(sqlOptions);
		SKLog.debug(sql);
		return(SKDAOBase.getGenericList(conn,new Com_partner_event_category_name(),sql).ConvertAll(
                                    delegate(SKBeanInterface x)
                                    {
                                        return (Com_partner_event_category_name)x;
                                    }
                                    )
                          );
    }

	}
}
