/*
 * Builds and runs SQL text for the com_partner table from Com_partner records. It covers creating
 * and dropping the table, selecting with caller-supplied filter, grouping and ordering, inserting,
 * updating or deleting one row by id, bulk-inserting in union batches, and finding the next id.
 * Every statement is built by string concatenation, with values turned into SQL literals by
 * SKUtils helpers. Methods that touch the database run their SQL through the SKDBManagerInterface
 * connection they are given. Reads go through getTableSelectString and the inherited generic item
 * and list readers. The class keeps no fields, so calls need no order. insert writes table.id as
 * given, so the caller must supply it, for example from getNextId. insertAll numbers rows itself
 * from startIndex.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;

namespace TaltaDex
{
#region DAO
	public class Com_partnerDAO :SKDAOBase, SKDAOInterface {
		public Com_partnerDAO(){}
		//TABLE
		public static string getTableCreateString(string tableName = null){
			// A null name falls back to com_partner. Any other string, even an empty one, is
			// spliced into the DDL unchanged.
			if (tableName == null) {
				tableName = "com_partner";
			}
			// For a table created from this text, this column order is the physical order that
			// insertAll relies on. Its INSERT names no columns and fills them by position from its
			// select list.
			string ret = @"
 create table " + tableName + @" (
id integer primary key not null
, name character varying
, address character varying
, city character varying
, region character varying
, state character varying
, cap character varying
, country character varying
, vat_country character varying
, vat_code character varying
, fiscal_code character varying
, iban_county character varying
, iban_iban character varying
, iban_bban character varying
, iban_abi character varying
, iban_cab character varying
, vat_rate integer
, vat_register integer
, credit_line numeric
, payment_code integer
, web character varying
, email character varying
, mobile character varying
, fax character varying
, phone character varying
, customer boolean
, supplyer boolean
, employee boolean
, iban_num character varying
, facebook character varying
, twitter character varying
, social_security boolean
, pensioner boolean
, birthday date
, birthplace character varying
, nationality character varying
, identity_card_number character varying
, id_released_by character varying
, id_validity date
, gender character varying
, id_card character varying
, avatar character varying
, delivery_code character varying
, email_for_invoice character varying
, name_extension character varying
, country_adm character varying
)";
			// Only the statement text is returned; nothing is executed here.
			return ret;
		}
		public static string getTableSelectString(SKSqlOptions sqlOptions){
			// The select always reads com_partner under the alias tbl, regardless of the names
			// other methods accept. The where 1=1 lets a filter be appended as one or more
			// and-clauses without treating the first one specially.
			string ret = @"
 select 
 tbl.id as id
, tbl.name as name
, tbl.address as address
, tbl.city as city
, tbl.region as region
, tbl.state as state
, tbl.cap as cap
, tbl.country as country
, tbl.vat_country as vat_country
, tbl.vat_code as vat_code
, tbl.fiscal_code as fiscal_code
, tbl.iban_county as iban_county
, tbl.iban_iban as iban_iban
, tbl.iban_bban as iban_bban
, tbl.iban_abi as iban_abi
, tbl.iban_cab as iban_cab
, tbl.vat_rate as vat_rate
, tbl.vat_register as vat_register
, tbl.credit_line as credit_line
, tbl.payment_code as payment_code
, tbl.web as web
, tbl.email as email
, tbl.mobile as mobile
, tbl.fax as fax
, tbl.phone as phone
, tbl.customer as customer
, tbl.supplyer as supplyer
, tbl.employee as employee
, tbl.iban_num as iban_num
, tbl.facebook as facebook
, tbl.twitter as twitter
, tbl.social_security as social_security
, tbl.pensioner as pensioner
, tbl.birthday as birthday
, tbl.birthplace as birthplace
, tbl.nationality as nationality
, tbl.identity_card_number as identity_card_number
, tbl.id_released_by as id_released_by
, tbl.id_validity as id_validity
, tbl.gender as gender
, tbl.id_card as id_card
, tbl.avatar as avatar
, tbl.delivery_code as delivery_code
, tbl.email_for_invoice as email_for_invoice
, tbl.name_extension as name_extension
, tbl.country_adm as country_adm
 from com_partner tbl
 where 1=1";
			// Each of the three option strings is trimmed before it is tested, so none may be null
			// when this runs. Trimming is used only for the emptiness test; the untrimmed text is
			// what gets appended.
			if (! sqlOptions.sqlFilter.Trim ().Equals ("")) {
				string filter = sqlOptions.sqlFilter;
				// Every [tb:com_partner] token becomes the alias prefix tbl., and every [fd:
				// marker is deleted. Tokens naming other tables pass through untouched.
				filter = filter.Replace ("[tb:com_partner]", "tbl.");
				filter = filter.Replace ("[fd:", "");
				// The filter lands on its own line after where 1=1, so it has to begin with a
				// connective such as and.
				ret += "\n" + filter;
			}
			if (! sqlOptions.sqlGroupBy.Trim ().Equals ("")) {
				string groupBy = sqlOptions.sqlGroupBy;
				groupBy = groupBy.Replace ("[tb:com_partner]", "tbl.");
				groupBy = groupBy.Replace ("[fd:", "");
				// The group-by text gets the same token rewriting and is placed after the group by
				// keyword. The caller supplies only the column list.
				ret += "\ngroup by " + groupBy;
			}
			if (! sqlOptions.sqlOrderBy.Trim ().Equals ("")) {
				string orderBy = sqlOptions.sqlOrderBy;
				orderBy = orderBy.Replace ("[tb:com_partner]", "tbl.");
				orderBy = orderBy.Replace ("[fd:", "");
				ret += "\norder by " + orderBy;
			} else {
				// Without an explicit ordering, rows come back sorted by id. For example, getList
				// with all three options empty returns every partner in ascending id order.
				ret += "\norder by tbl.id";//default order by PRIMARY KEY
			}
			return ret;
		}
		//READ single record
		public static Com_partner getItem(SKDBManagerInterface conn, Com_partner_pkey table ){
			// For key id 42 the filter is "and tbl.id = 42". The full query therefore ends with
			// where 1=1, then that clause, then the default order by tbl.id, because no ordering
			// was given.
			string sql = getTableSelectString (new SKSqlOptions {sqlFilter = @"
 and tbl.id = " + table.id.ToString()});
			// The fresh Com_partner is the object handed to the generic reader. Its result is cast
			// back to Com_partner.
			return (Com_partner) getGenericItem (conn, new Com_partner (), sql);
		}
		//Read list
		public static List<Com_partner> getList(SKDBManagerInterface conn, SKSqlOptions sqlOptions){
			string sql = getTableSelectString (sqlOptions);
			// ConvertAll builds a new typed list by casting each element that the generic reader
			// returned.
			return getGenericList (conn, new Com_partner (), sql).ConvertAll (x=>(Com_partner)x);
		}
		//Delete single record
		public static int delete(SKDBManagerInterface conn, Com_partner table ){
			// Only the record's table name and id are used; all other fields are ignored. Whatever
			// executeUpdate reports is returned to the caller.
			string sql = "delete from " + table.getTableName() +
				@"
 where 1=1
 and id = " + table.id.ToString();
			return conn.executeUpdate (sql);
		}
		//Insert single record
		public static int insert(SKDBManagerInterface conn, Com_partner table ){
			// Text columns are passed through stringToSql and wrapped in single quotes here.
			// Integers use ToString, credit_line uses doubleToSql, and flags use booleanToSql. The
			// two dates use dateTimeToSQL without surrounding quotes, so that helper supplies the
			// whole literal. The value list must stay in the same order as the column list above
			// it.
			string sql = @"
 insert into " + table.getTableName() + @"
(
id
, name
, address
, city
, region
, state
, cap
, country
, vat_country
, vat_code
, fiscal_code
, iban_county
, iban_iban
, iban_bban
, iban_abi
, iban_cab
, vat_rate
, vat_register
, credit_line
, payment_code
, web
, email
, mobile
, fax
, phone
, customer
, supplyer
, employee
, iban_num
, facebook
, twitter
, social_security
, pensioner
, birthday
, birthplace
, nationality
, identity_card_number
, id_released_by
, id_validity
, gender
, id_card
, avatar
, delivery_code
, email_for_invoice
, name_extension
, country_adm
)
 values (
  " + table.id.ToString()+ @"
,   '" + SKUtils.stringToSql( table.name)+ @"'
,   '" + SKUtils.stringToSql( table.address)+ @"'
,   '" + SKUtils.stringToSql( table.city)+ @"'
,   '" + SKUtils.stringToSql( table.region)+ @"'
,   '" + SKUtils.stringToSql( table.state)+ @"'
,   '" + SKUtils.stringToSql( table.cap)+ @"'
,   '" + SKUtils.stringToSql( table.country)+ @"'
,   '" + SKUtils.stringToSql( table.vat_country)+ @"'
,   '" + SKUtils.stringToSql( table.vat_code)+ @"'
,   '" + SKUtils.stringToSql( table.fiscal_code)+ @"'
,   '" + SKUtils.stringToSql( table.iban_county)+ @"'
,   '" + SKUtils.stringToSql( table.iban_iban)+ @"'
,   '" + SKUtils.stringToSql( table.iban_bban)+ @"'
,   '" + SKUtils.stringToSql( table.iban_abi)+ @"'
,   '" + SKUtils.stringToSql( table.iban_cab)+ @"'
,   " + table.vat_rate.ToString()+ @"
,   " + table.vat_register.ToString()+ @"
,   " + SKUtils.doubleToSql( table.credit_line)+ @"
,   " + table.payment_code.ToString()+ @"
,   '" + SKUtils.stringToSql( table.web)+ @"'
,   '" + SKUtils.stringToSql( table.email)+ @"'
,   '" + SKUtils.stringToSql( table.mobile)+ @"'
,   '" + SKUtils.stringToSql( table.fax)+ @"'
,   '" + SKUtils.stringToSql( table.phone)+ @"'
,   " + SKUtils.booleanToSql( table.customer)+ @"
,   " + SKUtils.booleanToSql( table.supplyer)+ @"
,   " + SKUtils.booleanToSql( table.employee)+ @"
,   '" + SKUtils.stringToSql( table.iban_num)+ @"'
,   '" + SKUtils.stringToSql( table.facebook)+ @"'
,   '" + SKUtils.stringToSql( table.twitter)+ @"'
,   " + SKUtils.booleanToSql( table.social_security)+ @"
,   " + SKUtils.booleanToSql( table.pensioner)+ @"
,   " + SKUtils.dateTimeToSQL( table.birthday)+ @"
,   '" + SKUtils.stringToSql( table.birthplace)+ @"'
,   '" + SKUtils.stringToSql( table.nationality)+ @"'
,   '" + SKUtils.stringToSql( table.identity_card_number)+ @"'
,   '" + SKUtils.stringToSql( table.id_released_by)+ @"'
,   " + SKUtils.dateTimeToSQL( table.id_validity)+ @"
,   '" + SKUtils.stringToSql( table.gender)+ @"'
,   '" + SKUtils.stringToSql( table.id_card)+ @"'
,   '" + SKUtils.stringToSql( table.avatar)+ @"'
,   '" + SKUtils.stringToSql( table.delivery_code)+ @"'
,   '" + SKUtils.stringToSql( table.email_for_invoice)+ @"'
,   '" + SKUtils.stringToSql( table.name_extension)+ @"'
,   '" + SKUtils.stringToSql( table.country_adm)+ @"'
)";
			// The id is written exactly as held by the record; nothing here generates or checks
			// it.
			return conn.executeUpdate (sql);
		}
		//Update single record
		public static int update(SKDBManagerInterface conn, Com_partner table ){
			// The set list includes id = its own value, and the where clause matches on that same
			// id. So this method can change every column except the key. A record whose id has no
			// row changes nothing.
			string sql = @"
 update " + table.getTableName() + @"
 set id =  " + table.id.ToString()+ @"
, name =  '" + SKUtils.stringToSql( table.name)+ @"'
, address =  '" + SKUtils.stringToSql( table.address)+ @"'
, city =  '" + SKUtils.stringToSql( table.city)+ @"'
, region =  '" + SKUtils.stringToSql( table.region)+ @"'
, state =  '" + SKUtils.stringToSql( table.state)+ @"'
, cap =  '" + SKUtils.stringToSql( table.cap)+ @"'
, country =  '" + SKUtils.stringToSql( table.country)+ @"'
, vat_country =  '" + SKUtils.stringToSql( table.vat_country)+ @"'
, vat_code =  '" + SKUtils.stringToSql( table.vat_code)+ @"'
, fiscal_code =  '" + SKUtils.stringToSql( table.fiscal_code)+ @"'
, iban_county =  '" + SKUtils.stringToSql( table.iban_county)+ @"'
, iban_iban =  '" + SKUtils.stringToSql( table.iban_iban)+ @"'
, iban_bban =  '" + SKUtils.stringToSql( table.iban_bban)+ @"'
, iban_abi =  '" + SKUtils.stringToSql( table.iban_abi)+ @"'
, iban_cab =  '" + SKUtils.stringToSql( table.iban_cab)+ @"'
, vat_rate =  " + table.vat_rate.ToString()+ @"
, vat_register =  " + table.vat_register.ToString()+ @"
, credit_line =  " + SKUtils.doubleToSql( table.credit_line)+ @"
, payment_code =  " + table.payment_code.ToString()+ @"
, web =  '" + SKUtils.stringToSql( table.web)+ @"'
, email =  '" + SKUtils.stringToSql( table.email)+ @"'
, mobile =  '" + SKUtils.stringToSql( table.mobile)+ @"'
, fax =  '" + SKUtils.stringToSql( table.fax)+ @"'
, phone =  '" + SKUtils.stringToSql( table.phone)+ @"'
, customer =  " + SKUtils.booleanToSql( table.customer)+ @"
, supplyer =  " + SKUtils.booleanToSql( table.supplyer)+ @"
, employee =  " + SKUtils.booleanToSql( table.employee)+ @"
, iban_num =  '" + SKUtils.stringToSql( table.iban_num)+ @"'
, facebook =  '" + SKUtils.stringToSql( table.facebook)+ @"'
, twitter =  '" + SKUtils.stringToSql( table.twitter)+ @"'
, social_security =  " + SKUtils.booleanToSql( table.social_security)+ @"
, pensioner =  " + SKUtils.booleanToSql( table.pensioner)+ @"
, birthday =  " + SKUtils.dateTimeToSQL( table.birthday)+ @"
, birthplace =  '" + SKUtils.stringToSql( table.birthplace)+ @"'
, nationality =  '" + SKUtils.stringToSql( table.nationality)+ @"'
, identity_card_number =  '" + SKUtils.stringToSql( table.identity_card_number)+ @"'
, id_released_by =  '" + SKUtils.stringToSql( table.id_released_by)+ @"'
, id_validity =  " + SKUtils.dateTimeToSQL( table.id_validity)+ @"
, gender =  '" + SKUtils.stringToSql( table.gender)+ @"'
, id_card =  '" + SKUtils.stringToSql( table.id_card)+ @"'
, avatar =  '" + SKUtils.stringToSql( table.avatar)+ @"'
, delivery_code =  '" + SKUtils.stringToSql( table.delivery_code)+ @"'
, email_for_invoice =  '" + SKUtils.stringToSql( table.email_for_invoice)+ @"'
, name_extension =  '" + SKUtils.stringToSql( table.name_extension)+ @"'
, country_adm =  '" + SKUtils.stringToSql( table.country_adm)+ @"'
 where 1=1
 and id = " + table.id.ToString();
			// Whatever executeUpdate reports for the statement is returned.
			return conn.executeUpdate (sql);
		}
		//Delete all records
		public static int deleteAll(SKDBManagerInterface conn, string tableName = null){
			// As with the other table-level methods, null selects com_partner and any other name
			// is used verbatim.
			if (tableName == null) {
				tableName = "com_partner";
			}
			// Removes every row but keeps the table and its definition, unlike deleteTable.
			string sql = "delete from " + tableName + @"
 where 1=1";
			return conn.executeUpdate (sql);
		}
		//Drop table
		public static int deleteTable(SKDBManagerInterface conn, string tableName = null){
			if (tableName == null) {
				tableName = "com_partner";
			}
			// Drops the table itself, so later inserts or selects against it need
			// getTableCreateString run again first.
			string sql = "DROP TABLE " + tableName + ";";
			return conn.executeUpdate (sql);
		}
		//insert all records in batches
		public static int insertAll(SKDBManagerInterface conn, List<Com_partner> itemList, string tableName = null, int startIndex = 1) {
			if (tableName == null) {
				tableName = "com_partner";
			}
			StringBuilder csv = new StringBuilder();
			int i = 0;
			int ret = 0;
			foreach (Com_partner table in itemList) {
				// Each record's id is overwritten in the caller's own object with consecutive
				// numbers from startIndex. For example, startIndex 1 gives ids 1, 2, 3 and so on,
				// whatever ids the records held before.
				table.id = startIndex + i;
				// A new statement starts at every 500th record. With 1200 records and startIndex
				// 1, three statements run: ids 1 to 500, 501 to 1000, and 1001 to 1200.
				if (i % 500 == 0) {
					// On the first record the builder is empty, so nothing is flushed. From the
					// 500th record on, the finished batch is executed and cleared before the next
					// one begins.
					if (csv.Length > 0) {
						string sql = csv.ToString ();
						ret += conn.executeUpdate (sql);
						csv.Clear ();
					}
					// The INSERT names no columns, so the selected values fill the target table's
					// columns by position. The order below must therefore match the table's column
					// order.
					csv.AppendFormat ("INSERT INTO {0} \n select ", tableName);
					csv.AppendFormat ("{0} as id, ", table.id);
					// stringToQuotedSql returns the literal with its quotes, so no quotes are
					// added around the placeholder, unlike in insert.
					csv.AppendFormat ("{0} as name, ", SKUtils.stringToQuotedSql( table.name, false));
					csv.AppendFormat ("{0} as address, ", SKUtils.stringToQuotedSql( table.address, false));
					csv.AppendFormat ("{0} as city, ", SKUtils.stringToQuotedSql( table.city, false));
					csv.AppendFormat ("{0} as region, ", SKUtils.stringToQuotedSql( table.region, false));
					csv.AppendFormat ("{0} as state, ", SKUtils.stringToQuotedSql( table.state, false));
					csv.AppendFormat ("{0} as cap, ", SKUtils.stringToQuotedSql( table.cap, false));
					csv.AppendFormat ("{0} as country, ", SKUtils.stringToQuotedSql( table.country, false));
					csv.AppendFormat ("{0} as vat_country, ", SKUtils.stringToQuotedSql( table.vat_country, false));
					csv.AppendFormat ("{0} as vat_code, ", SKUtils.stringToQuotedSql( table.vat_code, false));
					csv.AppendFormat ("{0} as fiscal_code, ", SKUtils.stringToQuotedSql( table.fiscal_code, false));
					csv.AppendFormat ("{0} as iban_county, ", SKUtils.stringToQuotedSql( table.iban_county, false));
					csv.AppendFormat ("{0} as iban_iban, ", SKUtils.stringToQuotedSql( table.iban_iban, false));
					csv.AppendFormat ("{0} as iban_bban, ", SKUtils.stringToQuotedSql( table.iban_bban, false));
					csv.AppendFormat ("{0} as iban_abi, ", SKUtils.stringToQuotedSql( table.iban_abi, false));
					csv.AppendFormat ("{0} as iban_cab, ", SKUtils.stringToQuotedSql( table.iban_cab, false));
					csv.AppendFormat ("{0} as vat_rate, ", table.vat_rate);
					csv.AppendFormat ("{0} as vat_register, ", table.vat_register);
					csv.AppendFormat ("{0} as credit_line, ", SKUtils.doubleToSql( table.credit_line));
					csv.AppendFormat ("{0} as payment_code, ", table.payment_code);
					csv.AppendFormat ("{0} as web, ", SKUtils.stringToQuotedSql( table.web, false));
					csv.AppendFormat ("{0} as email, ", SKUtils.stringToQuotedSql( table.email, false));
					csv.AppendFormat ("{0} as mobile, ", SKUtils.stringToQuotedSql( table.mobile, false));
					csv.AppendFormat ("{0} as fax, ", SKUtils.stringToQuotedSql( table.fax, false));
					csv.AppendFormat ("{0} as phone, ", SKUtils.stringToQuotedSql( table.phone, false));
					csv.AppendFormat ("{0} as customer, ", SKUtils.booleanToSql( table.customer));
					csv.AppendFormat ("{0} as supplyer, ", SKUtils.booleanToSql( table.supplyer));
					csv.AppendFormat ("{0} as employee, ", SKUtils.booleanToSql( table.employee));
					csv.AppendFormat ("{0} as iban_num, ", SKUtils.stringToQuotedSql( table.iban_num, false));
					csv.AppendFormat ("{0} as facebook, ", SKUtils.stringToQuotedSql( table.facebook, false));
					csv.AppendFormat ("{0} as twitter, ", SKUtils.stringToQuotedSql( table.twitter, false));
					csv.AppendFormat ("{0} as social_security, ", SKUtils.booleanToSql( table.social_security));
					csv.AppendFormat ("{0} as pensioner, ", SKUtils.booleanToSql( table.pensioner));
					csv.AppendFormat ("{0} as birthday, ", SKUtils.dateTimeToSQL( table.birthday));
					csv.AppendFormat ("{0} as birthplace, ", SKUtils.stringToQuotedSql( table.birthplace, false));
					csv.AppendFormat ("{0} as nationality, ", SKUtils.stringToQuotedSql( table.nationality, false));
					csv.AppendFormat ("{0} as identity_card_number, ", SKUtils.stringToQuotedSql( table.identity_card_number, false));
					csv.AppendFormat ("{0} as id_released_by, ", SKUtils.stringToQuotedSql( table.id_released_by, false));
					csv.AppendFormat ("{0} as id_validity, ", SKUtils.dateTimeToSQL( table.id_validity));
					csv.AppendFormat ("{0} as gender, ", SKUtils.stringToQuotedSql( table.gender, false));
					csv.AppendFormat ("{0} as id_card, ", SKUtils.stringToQuotedSql( table.id_card, false));
					csv.AppendFormat ("{0} as avatar, ", SKUtils.stringToQuotedSql( table.avatar, false));
					csv.AppendFormat ("{0} as delivery_code, ", SKUtils.stringToQuotedSql( table.delivery_code, false));
					csv.AppendFormat ("{0} as email_for_invoice, ", SKUtils.stringToQuotedSql( table.email_for_invoice, false));
					csv.AppendFormat ("{0} as name_extension, ", SKUtils.stringToQuotedSql( table.name_extension, false));
					// The column aliases appear only in the batch's first select; the following
					// union selects take their column names from it.
					csv.AppendFormat ("{0} as country_adm\n ", SKUtils.stringToQuotedSql( table.country_adm, false));
				} else {
					// UNION discards duplicate rows. Every row in a batch carries a distinct id,
					// though, so no record is lost to it.
					csv.Append("union select ");
					csv.AppendFormat ("{0}, ", table.id);
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.name, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.address, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.city, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.region, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.state, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.cap, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.country, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.vat_country, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.vat_code, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.fiscal_code, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.iban_county, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.iban_iban, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.iban_bban, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.iban_abi, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.iban_cab, false));
					csv.AppendFormat ("{0}, ", table.vat_rate);
					csv.AppendFormat ("{0}, ", table.vat_register);
					csv.AppendFormat ("{0}, ", SKUtils.doubleToSql( table.credit_line));
					csv.AppendFormat ("{0}, ", table.payment_code);
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.web, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.email, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.mobile, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.fax, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.phone, false));
					csv.AppendFormat ("{0}, ", SKUtils.booleanToSql( table.customer));
					csv.AppendFormat ("{0}, ", SKUtils.booleanToSql( table.supplyer));
					csv.AppendFormat ("{0}, ", SKUtils.booleanToSql( table.employee));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.iban_num, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.facebook, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.twitter, false));
					csv.AppendFormat ("{0}, ", SKUtils.booleanToSql( table.social_security));
					csv.AppendFormat ("{0}, ", SKUtils.booleanToSql( table.pensioner));
					csv.AppendFormat ("{0}, ", SKUtils.dateTimeToSQL( table.birthday));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.birthplace, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.nationality, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.identity_card_number, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.id_released_by, false));
					csv.AppendFormat ("{0}, ", SKUtils.dateTimeToSQL( table.id_validity));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.gender, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.id_card, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.avatar, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.delivery_code, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.email_for_invoice, false));
					csv.AppendFormat ("{0}, ", SKUtils.stringToQuotedSql( table.name_extension, false));
					csv.AppendFormat ("{0}\n ", SKUtils.stringToQuotedSql( table.country_adm, false));
				}
				i++;
			}
			// This flushes the last, possibly partial, batch. An empty list never starts a
			// statement, so nothing runs and 0 is returned.
			if (csv.Length > 0) {
				string sql = csv.ToString ();
				ret += conn.executeUpdate (sql);
				csv.Clear ();
			}
			return ret;
		}
		//get new id
		public static int getNextId(SKDBManagerInterface conn, string tableName = null){
			if (tableName == null) {
				tableName = "com_partner";
			}
			int ret = 0;
			// COALESCE turns the null max of an empty table into 0.
			String sql = " select COALESCE(max(id), 0)   as ultimo from " + tableName + @";";
			// A raw command on the system connection is used because a value has to be read back,
			// not just a count of changed rows.
			DbCommand cmd = conn.getSysConn().CreateCommand();
			cmd.CommandText = sql;
			DbDataReader rs = cmd.ExecuteReader();
			if (rs.Read()) {
				// If the row or column yields nothing usable, the helper is handed 0 as the value
				// to fall back on.
				ret = SKUtils.getDBInteger (rs, "ultimo", ret);
			}
			rs.Close();
			cmd.Dispose();
			// An empty table gives 0 and returns 1, and so does a maximum id of zero or below. A
			// maximum of 57 returns 58.
			if (ret <= 0) {
				return 1;
			}
			return ret + 1;
		}
	}
#endregion DAO
}
