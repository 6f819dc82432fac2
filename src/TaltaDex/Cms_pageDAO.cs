/*
 * Builds SQL text for the cms_page table and runs it through an SKDBManagerInterface connection:
 * schema creation and drop, reads, single-row insert, update and delete, batched bulk insert and
 * next-id lookup. Reads build a select with getTableSelectString, which joins partner and map
 * data, then hand it to the inherited getGenericItem or getGenericList, which fill Cms_page
 * objects. Writes build the whole statement and pass it to conn.executeUpdate. Every value is
 * spliced into the SQL text, with strings, booleans and dates passed through SKUtils helpers. All
 * methods are static and keep no state between calls.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data.Common;

namespace TaltaDex
{
    // ----
    // ---- file: Classes/TaltaDex/MyModules/Cms_page/Cms_pageDAO.cs
    // ---- Data Access Object: database access
    // ----


    public class Cms_pageDAO : SKDAOBase, SKDAOInterface
    {
		// ---- Costruttore di default
        public Cms_pageDAO()
        {
        }

        /**
         * Ritorna la stringa per creare la tabella
         */
        public static string getTableCreateString(string tableName = null)
        {
            // A null name falls back to cms_page, so the same column layout can also be created
            // under another name, such as a table later filled by insertAll.
            if (tableName == null)
            {
		        tableName = "cms_page";
            }
            // The name is placed into the statement as given. Columns whose names start with time_
            // are declared as date, the same type as the date_ columns. lang_id is the last
            // column; the select lists, insert and update of this class leave it out, insertAll
            // writes null into it, and only the translated queries filter on it.
            string sql = @"
 create table " + tableName + @" (
id integer primary key not null
, id_template integer
, id_com_partner integer
, id_cms_menu integer
, sortby integer
, cate01 character varying
, cate02 character varying
, active boolean
, sticky boolean
, search_key character varying
, title character varying
, subtitle character varying
, info character varying
, times character varying
, ready_for_publication boolean
, date_start_publication date
, time_start_publication date
, date_end_publication date
, time_end_publication date
, keyed boolean
, owner_tag character varying
, insert_date date
, last_edit_user character varying
, last_edit_date date
, id_shop character varying
, c_status character varying
, agent_id character varying
, cod_ateco integer
, cod_rea character varying
, date_start date
, date_end date
, time_start date
, time_end date
, image_1 character varying
, image_2 character varying
, image_3 character varying
, image_4 character varying
, pdf_sheet character varying
, ext_code_str character varying
, ext_code_int integer
, direct_link character varying
, direct_link_type character varying
, json_params character varying
, lang_id character varying
)";
            return sql;
        }
        
        // ----
        // Return table SELECT string - for items having view as source table
		// ----
		public static string getTableSelectString(SKSqlOptions sqlOptions)
        {
            // The left joins keep every page row even when id_com_partner matches no partner or
            // map row; the joined columns are then null. Partner columns carry a cp_ prefix and
            // map coordinates a map_ prefix, so they don't collide with page columns of the same
            // name, such as id. A partner with several shlcli rows yields one result row per
            // match. The fixed where 1=1 lets every filter begin with and.
            string sql = @"
 select 
 tbl.id as id
, tbl.id_template as id_template
, tbl.id_com_partner as id_com_partner
, tbl.id_cms_menu as id_cms_menu
, tbl.sortby as sortby
, tbl.cate01 as cate01
, tbl.cate02 as cate02
, tbl.active as active
, tbl.sticky as sticky
, tbl.search_key as search_key
, tbl.title as title
, tbl.subtitle as subtitle
, tbl.info as info
, tbl.times as times
, tbl.ready_for_publication as ready_for_publication
, tbl.date_start_publication as date_start_publication
, tbl.time_start_publication as time_start_publication
, tbl.date_end_publication as date_end_publication
, tbl.time_end_publication as time_end_publication
, tbl.keyed as keyed
, tbl.owner_tag as owner_tag
, tbl.insert_date as insert_date
, tbl.last_edit_user as last_edit_user
, tbl.last_edit_date as last_edit_date
, tbl.id_shop as id_shop
, tbl.c_status as c_status
, tbl.agent_id as agent_id
, tbl.cod_ateco as cod_ateco
, tbl.cod_rea as cod_rea
, tbl.date_start as date_start
, tbl.date_end as date_end
, tbl.time_start as time_start
, tbl.time_end as time_end
, tbl.image_1 as image_1
, tbl.image_2 as image_2
, tbl.image_3 as image_3
, tbl.image_4 as image_4
, tbl.pdf_sheet as pdf_sheet
, tbl.ext_code_str as ext_code_str
, tbl.ext_code_int as ext_code_int
, tbl.direct_link as direct_link
, tbl.direct_link_type as direct_link_type
, tbl.json_params as json_params
, cp.id as cp_id
, cp.name as cp_name
, cp.address as cp_address
, cp.city as cp_city
, cp.region as cp_region
, cp.state as cp_state
, cp.cap as cp_cap
, cp.country as cp_country
, cp.country_adm as cp_country_adm
, cp.web as cp_web
, cp.email as cp_email
, cp.email_for_invoice as cp_email_for_invoice
, cp.mobile as cp_mobile
, cp.fax as cp_fax
, cp.phone as cp_phone
, cp.customer as cp_customer
, cp.supplyer as cp_supplyer
, cp.employee as cp_employee
, cp.facebook as cp_facebook
, cp.twitter as cp_twitter
, cp.social_security as cp_social_security
, cp.pensioner as cp_pensioner
, cp.birthday as cp_birthday
, cp.birthplace as cp_birthplace
, cp.nationality as cp_nationality
, cp.identity_card_number as cp_identity_card_number
, cp.id_released_by as cp_id_released_by
, cp.id_validity as cp_id_validity
, cp.fiscal_code as cp_fiscal_code
, cp.vat_country as cp_vat_country
, cp.vat_code as cp_vat_code
, cp.gender as cp_gender
, cp.id_card as cp_id_card
, cp.avatar as cp_avatar
, cp.delivery_code as cp_delivery_code
, cp.name_extension as cp_name_extension
, map.geocor_x as map_geocor_x
, map.geocor_y as map_geocor_y
 from cms_page tbl
 left join com_partner cp on tbl.id_com_partner = cp.id
 left join shlcli map on tbl.id_com_partner = map.partner_id
 where 1=1"
 ;
                // Each of the three option strings is trimmed before use, so none of them may be
                // null. Placeholders are rewritten before the text is appended: [tb:cms_page]
                // becomes the tbl. alias and [fd: is removed, so [tb:cms_page]title becomes
                // tbl.title. The filter is appended with no keyword, so it must begin with and or
                // another clause that can follow where 1=1.
                if(!sqlOptions.sqlFilter.Trim().Equals("")) {
                    string filter = sqlOptions.sqlFilter;
                    filter = filter.Replace("[tb:cms_page]", "tbl.");
                    filter = filter.Replace("[fd:", "");
                    sql += "\n" + filter;
                }
                // Unlike the filter, the group by keyword is written here, so sqlGroupBy holds
                // only the column list, after the same placeholder rewriting.
                if(!sqlOptions.sqlGroupBy.Trim().Equals("")) {
                    string groupBy = sqlOptions.sqlGroupBy;
                    groupBy = groupBy.Replace("[tb:cms_page]", "tbl.");
                    groupBy = groupBy.Replace("[fd:", "");
                    sql += "\ngroup by " + groupBy;
                }
                // An empty order option still yields rows sorted by tbl.id, ascending by default,
                // so list results keep a fixed order.
                if(!sqlOptions.sqlOrderBy.Trim().Equals("")) {
                    string orderBy = sqlOptions.sqlOrderBy;
                    orderBy = orderBy.Replace("[tb:cms_page]", "tbl.");
                    orderBy = orderBy.Replace("[fd:", "");
                    sql += "\norder by " + orderBy;
                } else {
                    sql += "\norder by tbl.id";
                }
			return sql;
        }

        // ----
        // Simple table select - for de-normalization
		// ----
		public static string getTableSimpleSelectString(SKSqlOptions sqlOptions)
        {
            // Uses the same column list and option handling as getTableSelectString but reads
            // cms_page alone, with no partner or map columns, so the result has exactly one row
            // per matching page.
            string sql = @"
 select 
 tbl.id as id
, tbl.id_template as id_template
, tbl.id_com_partner as id_com_partner
, tbl.id_cms_menu as id_cms_menu
, tbl.sortby as sortby
, tbl.cate01 as cate01
, tbl.cate02 as cate02
, tbl.active as active
, tbl.sticky as sticky
, tbl.search_key as search_key
, tbl.title as title
, tbl.subtitle as subtitle
, tbl.info as info
, tbl.times as times
, tbl.ready_for_publication as ready_for_publication
, tbl.date_start_publication as date_start_publication
, tbl.time_start_publication as time_start_publication
, tbl.date_end_publication as date_end_publication
, tbl.time_end_publication as time_end_publication
, tbl.keyed as keyed
, tbl.owner_tag as owner_tag
, tbl.insert_date as insert_date
, tbl.last_edit_user as last_edit_user
, tbl.last_edit_date as last_edit_date
, tbl.id_shop as id_shop
, tbl.c_status as c_status
, tbl.agent_id as agent_id
, tbl.cod_ateco as cod_ateco
, tbl.cod_rea as cod_rea
, tbl.date_start as date_start
, tbl.date_end as date_end
, tbl.time_start as time_start
, tbl.time_end as time_end
, tbl.image_1 as image_1
, tbl.image_2 as image_2
, tbl.image_3 as image_3
, tbl.image_4 as image_4
, tbl.pdf_sheet as pdf_sheet
, tbl.ext_code_str as ext_code_str
, tbl.ext_code_int as ext_code_int
, tbl.direct_link as direct_link
, tbl.direct_link_type as direct_link_type
, tbl.json_params as json_params
 from cms_page tbl
 where 1=1"
 ;
                // Placeholder handling mirrors getTableSelectString: [tb:cms_page] becomes tbl.,
                // [fd: is dropped, and an empty order falls back to tbl.id.
                if(!sqlOptions.sqlFilter.Trim().Equals("")) {
                    string filter = sqlOptions.sqlFilter;
                    filter = filter.Replace("[tb:cms_page]", "tbl.");
                    filter = filter.Replace("[fd:", "");
                    sql += "\n" + filter;
                }
                if(!sqlOptions.sqlGroupBy.Trim().Equals("")) {
                    string groupBy = sqlOptions.sqlGroupBy;
                    groupBy = groupBy.Replace("[tb:cms_page]", "tbl.");
                    groupBy = groupBy.Replace("[fd:", "");
                    sql += "\ngroup by " + groupBy;
                }
                if(!sqlOptions.sqlOrderBy.Trim().Equals("")) {
                    string orderBy = sqlOptions.sqlOrderBy;
                    orderBy = orderBy.Replace("[tb:cms_page]", "tbl.");
                    orderBy = orderBy.Replace("[fd:", "");
                    sql += "\norder by " + orderBy;
                } else {
                    sql += "\norder by tbl.id";
                }
			return sql;
        }

		// ----
		// Get single row - table Cms_page
		// ----
		public static Cms_page getItem(
            SKDBManagerInterface conn
            , Cms_page_pkey table) {
		// Reuses the joined select with a filter on the key; for example id 7 adds and tbl.id = 7
		// to the where clause. Only sqlFilter is set on the options. getGenericItem gets a fresh
		// Cms_page to fill, and its result is cast back to Cms_page.
		string sql = getTableSelectString(
			new SKSqlOptions(){
				sqlFilter = "\n and tbl.id = " + table.id.ToString()
			});
			return (Cms_page) getGenericItem(conn, new Cms_page(), sql);
		}
		
		// ----
		// Get list of items - table Cms_page
		// ----
		public static List<Cms_page> getList(
			SKDBManagerInterface conn
            , SKSqlOptions sqlOptions)
        {
			// The caller's options go straight into the joined select; getGenericList returns
			// base-typed items, and ConvertAll casts each one to Cms_page in a new list.
			string sql = getTableSelectString(sqlOptions);
			return getGenericList(
			conn, new Cms_page()
			, sql).ConvertAll(x => (Cms_page) x);
		}

		// ----
		// Delete - table Cms_page
		// ----
		public static int delete(
            SKDBManagerInterface conn
            , Cms_page table)
        {	
			// The table name comes from the item's getTableName, and the row is chosen by id
			// alone; the item's other fields play no part. The method returns whatever
			// conn.executeUpdate returns.
			string sql  = "delete from " + table.getTableName() 
				+ @"
 where 1=1
 and id = " + table.id.ToString();
			return conn.executeUpdate(sql);
		}
		
		// ----
		// Insert - table Cms_page
		// ----
		public static int insert(
			SKDBManagerInterface conn
			, Cms_page table)
        {	
			// Column names and values appear in the same order and must stay aligned when a column
			// is added. Integer fields are written with ToString and no quotes, text fields go
			// through SKUtils.stringToSql inside single quotes, and booleans and dates go through
			// booleanToSql and dateTimeToSQL. id is written exactly as the item holds it, so a
			// caller that needs a fresh key can get one from getNextId first. lang_id is not
			// listed, so the new row takes the column's default.
			string sql = @"
 insert into " + table.getTableName() + @"
(
id
, id_template
, id_com_partner
, id_cms_menu
, sortby
, cate01
, cate02
, active
, sticky
, search_key
, title
, subtitle
, info
, times
, ready_for_publication
, date_start_publication
, time_start_publication
, date_end_publication
, time_end_publication
, keyed
, owner_tag
, insert_date
, last_edit_user
, last_edit_date
, id_shop
, c_status
, agent_id
, cod_ateco
, cod_rea
, date_start
, date_end
, time_start
, time_end
, image_1
, image_2
, image_3
, image_4
, pdf_sheet
, ext_code_str
, ext_code_int
, direct_link
, direct_link_type
, json_params
)
 values (
  " + table.id.ToString() + @"
,   " + table.id_template.ToString() + @"
,   " + table.id_com_partner.ToString() + @"
,   " + table.id_cms_menu.ToString() + @"
,   " + table.sortby.ToString() + @"
,   '" + SKUtils.stringToSql(table.cate01) + @"'
,   '" + SKUtils.stringToSql(table.cate02) + @"'
,   " + SKUtils.booleanToSql(table.active) + @"
,   " + SKUtils.booleanToSql(table.sticky) + @"
,   '" + SKUtils.stringToSql(table.search_key) + @"'
,   '" + SKUtils.stringToSql(table.title) + @"'
,   '" + SKUtils.stringToSql(table.subtitle) + @"'
,   '" + SKUtils.stringToSql(table.info) + @"'
,   '" + SKUtils.stringToSql(table.times) + @"'
,   " + SKUtils.booleanToSql(table.ready_for_publication) + @"
,   " + SKUtils.dateTimeToSQL(table.date_start_publication) + @"
,   " + SKUtils.dateTimeToSQL(table.time_start_publication) + @"
,   " + SKUtils.dateTimeToSQL(table.date_end_publication) + @"
,   " + SKUtils.dateTimeToSQL(table.time_end_publication) + @"
,   " + SKUtils.booleanToSql(table.keyed) + @"
,   '" + SKUtils.stringToSql(table.owner_tag) + @"'
,   " + SKUtils.dateTimeToSQL(table.insert_date) + @"
,   '" + SKUtils.stringToSql(table.last_edit_user) + @"'
,   " + SKUtils.dateTimeToSQL(table.last_edit_date) + @"
,   '" + SKUtils.stringToSql(table.id_shop) + @"'
,   '" + SKUtils.stringToSql(table.c_status) + @"'
,   '" + SKUtils.stringToSql(table.agent_id) + @"'
,   " + table.cod_ateco.ToString() + @"
,   '" + SKUtils.stringToSql(table.cod_rea) + @"'
,   " + SKUtils.dateTimeToSQL(table.date_start) + @"
,   " + SKUtils.dateTimeToSQL(table.date_end) + @"
,   " + SKUtils.dateTimeToSQL(table.time_start) + @"
,   " + SKUtils.dateTimeToSQL(table.time_end) + @"
,   '" + SKUtils.stringToSql(table.image_1) + @"'
,   '" + SKUtils.stringToSql(table.image_2) + @"'
,   '" + SKUtils.stringToSql(table.image_3) + @"'
,   '" + SKUtils.stringToSql(table.image_4) + @"'
,   '" + SKUtils.stringToSql(table.pdf_sheet) + @"'
,   '" + SKUtils.stringToSql(table.ext_code_str) + @"'
,   " + table.ext_code_int.ToString() + @"
,   '" + SKUtils.stringToSql(table.direct_link) + @"'
,   '" + SKUtils.stringToSql(table.direct_link_type) + @"'
,   '" + SKUtils.stringToSql(table.json_params) + @"'
)";
			return conn.executeUpdate(sql);
		}
		
		// ----
		// Update - table Cms_page
		// ----
		public static int update(
            SKDBManagerInterface conn
            , Cms_page table)
        {	
			// Every column, id included, is rewritten from the item, and the where clause matches
			// on that same id, so this can't move a row to a new id: an item with id 9 updates the
			// row whose id is 9. Values are formatted the same way as in insert.
			string sql = @"
 update " + table.getTableName() + @"
 set id =  " + table.id.ToString() + @"
, id_template =  " + table.id_template.ToString() + @"
, id_com_partner =  " + table.id_com_partner.ToString() + @"
, id_cms_menu =  " + table.id_cms_menu.ToString() + @"
, sortby =  " + table.sortby.ToString() + @"
, cate01 =  '" + SKUtils.stringToSql(table.cate01) + @"'
, cate02 =  '" + SKUtils.stringToSql(table.cate02) + @"'
, active =  " + SKUtils.booleanToSql(table.active) + @"
, sticky =  " + SKUtils.booleanToSql(table.sticky) + @"
, search_key =  '" + SKUtils.stringToSql(table.search_key) + @"'
, title =  '" + SKUtils.stringToSql(table.title) + @"'
, subtitle =  '" + SKUtils.stringToSql(table.subtitle) + @"'
, info =  '" + SKUtils.stringToSql(table.info) + @"'
, times =  '" + SKUtils.stringToSql(table.times) + @"'
, ready_for_publication =  " + SKUtils.booleanToSql(table.ready_for_publication) + @"
, date_start_publication =  " + SKUtils.dateTimeToSQL(table.date_start_publication) + @"
, time_start_publication =  " + SKUtils.dateTimeToSQL(table.time_start_publication) + @"
, date_end_publication =  " + SKUtils.dateTimeToSQL(table.date_end_publication) + @"
, time_end_publication =  " + SKUtils.dateTimeToSQL(table.time_end_publication) + @"
, keyed =  " + SKUtils.booleanToSql(table.keyed) + @"
, owner_tag =  '" + SKUtils.stringToSql(table.owner_tag) + @"'
, insert_date =  " + SKUtils.dateTimeToSQL(table.insert_date) + @"
, last_edit_user =  '" + SKUtils.stringToSql(table.last_edit_user) + @"'
, last_edit_date =  " + SKUtils.dateTimeToSQL(table.last_edit_date) + @"
, id_shop =  '" + SKUtils.stringToSql(table.id_shop) + @"'
, c_status =  '" + SKUtils.stringToSql(table.c_status) + @"'
, agent_id =  '" + SKUtils.stringToSql(table.agent_id) + @"'
, cod_ateco =  " + table.cod_ateco.ToString() + @"
, cod_rea =  '" + SKUtils.stringToSql(table.cod_rea) + @"'
, date_start =  " + SKUtils.dateTimeToSQL(table.date_start) + @"
, date_end =  " + SKUtils.dateTimeToSQL(table.date_end) + @"
, time_start =  " + SKUtils.dateTimeToSQL(table.time_start) + @"
, time_end =  " + SKUtils.dateTimeToSQL(table.time_end) + @"
, image_1 =  '" + SKUtils.stringToSql(table.image_1) + @"'
, image_2 =  '" + SKUtils.stringToSql(table.image_2) + @"'
, image_3 =  '" + SKUtils.stringToSql(table.image_3) + @"'
, image_4 =  '" + SKUtils.stringToSql(table.image_4) + @"'
, pdf_sheet =  '" + SKUtils.stringToSql(table.pdf_sheet) + @"'
, ext_code_str =  '" + SKUtils.stringToSql(table.ext_code_str) + @"'
, ext_code_int =  " + table.ext_code_int.ToString() + @"
, direct_link =  '" + SKUtils.stringToSql(table.direct_link) + @"'
, direct_link_type =  '" + SKUtils.stringToSql(table.direct_link_type) + @"'
, json_params =  '" + SKUtils.stringToSql(table.json_params) + @"'
 where 1=1
 and id = " + table.id.ToString();
			return conn.executeUpdate(sql);
		}

        // ----
        // delete all rows of the table
		// ----
        public static int deleteAll(
			SKDBManagerInterface conn
			, string tableName = null)
        {
            if (tableName == null)
            {
		        tableName = "cms_page";
            }
            // With only where 1=1 the statement removes every row but keeps the table; deleteTable
            // below drops the table itself.
            string sql =  "delete from " + tableName + @"
 where 1=1";
            return conn.executeUpdate(sql);
        }

        // ----
        // drop the table
		// ----
        public static int deleteTable(
			SKDBManagerInterface conn
			, string tableName = null)
        {
            if (tableName == null)
            {
		        tableName = "cms_page";
            }
            string sql =  "DROP TABLE " + tableName + ";";
            return conn.executeUpdate(sql);
        }

		// ----
		// Insert List - table Cms_page
		// ---- local cache management
		// ----
		public static int insertAll(
			SKDBManagerInterface conn
			, List<Cms_page> itemList
			, string tableName = null, int startIndex = 1)
        {	
			// Bulk loader for a table laid out by getTableCreateString, named cms_page unless
			// tableName is given. Rows are grouped into statements of up to 500: the first row of
			// a group opens INSERT ... select, and each later row adds a union select. The return
			// value is the sum of executeUpdate results over all statements; an empty list sends
			// nothing and returns 0.
			if (tableName == null)
            {
		        tableName = "cms_page";
            }

			StringBuilder sb = new StringBuilder();
			int i = 0;
			int count = 0;
			foreach (Cms_page table in itemList)
			{
				// Each item's id is overwritten in the caller's own objects: with startIndex 1,
				// three items get ids 1, 2 and 3, whatever ids they held before.
				table.id = startIndex + i; //assign a sequence id starting from startIndex
				// ---- Writing
				if (i % 500 == 0) //write prepared data
				{
					// At positions 0, 500, 1000 and so on, the group built so far is sent before a
					// new statement starts; the empty-builder check skips this at position 0. For
					// 1,200 items this sends 500 rows at position 500, 500 more at 1000, and the
					// last 200 after the loop.
					if (sb.Length > 0) 
					{	string sql = sb.ToString();
						count += conn.executeUpdate(sql);
						// limpia la memoria del stringbuild y recicla
						sb.Clear();
					}
					// The first row of each group carries the column aliases, and the union select
					// rows below match them only by position, so both lists must keep the same
					// column order. Strings go through SKUtils.stringToQuotedSql with no quotes
					// added here, and lang_id is always written as null.
					sb.AppendFormat("INSERT INTO {0} \n select ", tableName);
					sb.AppendFormat("{0} as id, ", table.id);
					sb.AppendFormat("{0} as id_template, ", table.id_template);
					sb.AppendFormat("{0} as id_com_partner, ", table.id_com_partner);
					sb.AppendFormat("{0} as id_cms_menu, ", table.id_cms_menu);
					sb.AppendFormat("{0} as sortby, ", table.sortby);
					sb.AppendFormat("{0} as cate01, ", SKUtils.stringToQuotedSql(table.cate01, false));
					sb.AppendFormat("{0} as cate02, ", SKUtils.stringToQuotedSql(table.cate02, false));
					sb.AppendFormat("{0} as active, ", SKUtils.booleanToSql(table.active));
					sb.AppendFormat("{0} as sticky, ", SKUtils.booleanToSql(table.sticky));
					sb.AppendFormat("{0} as search_key, ", SKUtils.stringToQuotedSql(table.search_key, false));
					sb.AppendFormat("{0} as title, ", SKUtils.stringToQuotedSql(table.title, false));
					sb.AppendFormat("{0} as subtitle, ", SKUtils.stringToQuotedSql(table.subtitle, false));
					sb.AppendFormat("{0} as info, ", SKUtils.stringToQuotedSql(table.info, false));
					sb.AppendFormat("{0} as times, ", SKUtils.stringToQuotedSql(table.times, false));
					sb.AppendFormat("{0} as ready_for_publication, ", SKUtils.booleanToSql(table.ready_for_publication));
					sb.AppendFormat("{0} as date_start_publication, ", SKUtils.dateTimeToSQL(table.date_start_publication));
					sb.AppendFormat("{0} as time_start_publication, ", SKUtils.dateTimeToSQL(table.time_start_publication));
					sb.AppendFormat("{0} as date_end_publication, ", SKUtils.dateTimeToSQL(table.date_end_publication));
					sb.AppendFormat("{0} as time_end_publication, ", SKUtils.dateTimeToSQL(table.time_end_publication));
					sb.AppendFormat("{0} as keyed, ", SKUtils.booleanToSql(table.keyed));
					sb.AppendFormat("{0} as owner_tag, ", SKUtils.stringToQuotedSql(table.owner_tag, false));
					sb.AppendFormat("{0} as insert_date, ", SKUtils.dateTimeToSQL(table.insert_date));
					sb.AppendFormat("{0} as last_edit_user, ", SKUtils.stringToQuotedSql(table.last_edit_user, false));
					sb.AppendFormat("{0} as last_edit_date, ", SKUtils.dateTimeToSQL(table.last_edit_date));
					sb.AppendFormat("{0} as id_shop, ", SKUtils.stringToQuotedSql(table.id_shop, false));
					sb.AppendFormat("{0} as c_status, ", SKUtils.stringToQuotedSql(table.c_status, false));
					sb.AppendFormat("{0} as agent_id, ", SKUtils.stringToQuotedSql(table.agent_id, false));
					sb.AppendFormat("{0} as cod_ateco, ", table.cod_ateco);
					sb.AppendFormat("{0} as cod_rea, ", SKUtils.stringToQuotedSql(table.cod_rea, false));
					sb.AppendFormat("{0} as date_start, ", SKUtils.dateTimeToSQL(table.date_start));
					sb.AppendFormat("{0} as date_end, ", SKUtils.dateTimeToSQL(table.date_end));
					sb.AppendFormat("{0} as time_start, ", SKUtils.dateTimeToSQL(table.time_start));
					sb.AppendFormat("{0} as time_end, ", SKUtils.dateTimeToSQL(table.time_end));
					sb.AppendFormat("{0} as image_1, ", SKUtils.stringToQuotedSql(table.image_1, false));
					sb.AppendFormat("{0} as image_2, ", SKUtils.stringToQuotedSql(table.image_2, false));
					sb.AppendFormat("{0} as image_3, ", SKUtils.stringToQuotedSql(table.image_3, false));
					sb.AppendFormat("{0} as image_4, ", SKUtils.stringToQuotedSql(table.image_4, false));
					sb.AppendFormat("{0} as pdf_sheet, ", SKUtils.stringToQuotedSql(table.pdf_sheet, false));
					sb.AppendFormat("{0} as ext_code_str, ", SKUtils.stringToQuotedSql(table.ext_code_str, false));
					sb.AppendFormat("{0} as ext_code_int, ", table.ext_code_int);
					sb.AppendFormat("{0} as direct_link, ", SKUtils.stringToQuotedSql(table.direct_link, false));
					sb.AppendFormat("{0} as direct_link_type, ", SKUtils.stringToQuotedSql(table.direct_link_type, false));
					sb.AppendFormat("{0} as json_params, null as lang_id\n ", SKUtils.stringToQuotedSql(table.json_params, false));
				} else {
					// Later rows add unaliased values in the same order, and the trailing null
					// fills lang_id. union removes rows that are identical in every column, but
					// the distinct ids assigned above keep each row of a group unique.
					sb.Append("union select ");
					sb.AppendFormat("{0}, ", table.id);
					sb.AppendFormat("{0}, ", table.id_template);
					sb.AppendFormat("{0}, ", table.id_com_partner);
					sb.AppendFormat("{0}, ", table.id_cms_menu);
					sb.AppendFormat("{0}, ", table.sortby);
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.cate01, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.cate02, false));
					sb.AppendFormat("{0}, ", SKUtils.booleanToSql(table.active));
					sb.AppendFormat("{0}, ", SKUtils.booleanToSql(table.sticky));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.search_key, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.title, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.subtitle, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.info, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.times, false));
					sb.AppendFormat("{0}, ", SKUtils.booleanToSql(table.ready_for_publication));
					sb.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(table.date_start_publication));
					sb.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(table.time_start_publication));
					sb.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(table.date_end_publication));
					sb.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(table.time_end_publication));
					sb.AppendFormat("{0}, ", SKUtils.booleanToSql(table.keyed));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.owner_tag, false));
					sb.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(table.insert_date));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.last_edit_user, false));
					sb.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(table.last_edit_date));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.id_shop, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.c_status, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.agent_id, false));
					sb.AppendFormat("{0}, ", table.cod_ateco);
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.cod_rea, false));
					sb.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(table.date_start));
					sb.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(table.date_end));
					sb.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(table.time_start));
					sb.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(table.time_end));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.image_1, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.image_2, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.image_3, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.image_4, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.pdf_sheet, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.ext_code_str, false));
					sb.AppendFormat("{0}, ", table.ext_code_int);
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.direct_link, false));
					sb.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(table.direct_link_type, false));
					sb.AppendFormat("{0}, null\n ", SKUtils.stringToQuotedSql(table.json_params, false));
				}
				i = i + 1;
			}
			// Sends the last group, which holds between 1 and 500 rows, so the tail of the list is
			// always written.
			if (sb.Length > 0) 
			{	
				string sql = sb.ToString();
				count += conn.executeUpdate(sql);
				// limpia la memoria del stringbuild e ricicla
				sb.Clear();
			}
			return count;
      }
		
        // ----
        // GET NEXT PROGR (max(ID)
		// ----
		public static int getNextId(
			SKDBManagerInterface conn
			, string tableName = null)
        {	
			if (tableName == null)
            {
		        tableName = "cms_page";
            }

			int new_ID = 0;
			// COALESCE turns the max of an empty table into 0. The query runs on the raw
			// connection from conn.getSysConn instead of executeUpdate, since a value has to be
			// read back.
			string sql =  " select COALESCE(max(id), 0)   as ultimo from " + tableName + ";";
			DbCommand com = conn.getSysConn().CreateCommand();
			com.CommandText = sql;
			DbDataReader reader = com.ExecuteReader();
			if (reader.Read())
			{
				new_ID = SKUtils.getDBInteger(reader, "ultimo", new_ID);
			}
			reader.Close();
			reader = null;
			com.Dispose();
			// Turns the maximum into the next id: 41 gives 42, and an empty table or a maximum of
			// 0 or less gives 1, so the result is never below 1.
			if (new_ID <= 0) 
			{	
				return 1;
			} else {
				return new_ID + 1;
		}
      }

        
		// ----
		// Get list of items - table Cms_page - translated
		// ----
		public static List<Cms_page> getTranslatedList(
			SKDBManagerInterface conn
            , SKSqlOptions sqlOptions, string lang_id)
        {
			// When lang_id is given, rows in that language and rows whose lang_id is null or empty
			// are both kept, so untranslated pages show up for every language. The condition is
			// appended to the caller's sqlOptions object and stays there after the call. A null or
			// empty lang_id adds nothing, and the result is the same as getList.
			if (!string.IsNullOrEmpty(lang_id)) {
				sqlOptions.sqlFilter += "\n and (tbl.lang_id = '" + SKUtils.stringToSql(lang_id) + "'\n or tbl.lang_id is null \n or tbl.lang_id ='')";
			}
			string sql = getTableSelectString(sqlOptions);
			return getGenericList(
			conn, new Cms_page()
			, sql).ConvertAll(x => (Cms_page) x);
		}

		// ----
		// Get single row - table Cms_page - translated
		// ----
		public static Cms_page getTranslatedItem(
            SKDBManagerInterface conn
            , Cms_page_pkey table, string lang_id) {
			// A fresh options object is built, so no caller state changes; the id filter and the
			// optional language filter are joined with and. If the page with that id has a
			// different language, no row matches and getGenericItem is given an empty result.
			SKSqlOptions sqlOptions = new SKSqlOptions();
			sqlOptions.sqlFilter += "\n and tbl.id = " + table.id.ToString();
			if (!string.IsNullOrEmpty(lang_id)) {
				sqlOptions.sqlFilter += "\n and (tbl.lang_id = '" + SKUtils.stringToSql(lang_id) + "'\n or tbl.lang_id is null \n or tbl.lang_id ='')";
			}
			string sql = getTableSelectString(sqlOptions);
			return (Cms_page) getGenericItem(conn, new Cms_page(), sql);
		}
    }
}
