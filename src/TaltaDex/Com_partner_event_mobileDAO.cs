/*
 * Builds and runs SQL text for the com_partner_event_mobile table through an SKDBManagerInterface
 * connection, all in static methods. getTableSelectString is the shared query builder: the list
 * and item readers pass it SKSqlOptions with filter, order and limit fragments, then hand the text
 * to getGenericList or getGenericItem and cast each returned bean back to
 * Com_partner_event_mobile. insert, update and delete build one statement each from a bean's
 * fields by string concatenation. insertAll packs many beans into multi-row statements and
 * renumbers their ids. Several methods take a physical table name and fall back to the standard
 * name when it is null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Linq;
using TaltaDex;


#region Generated code: DA NON MODIFICARE
//Generato da MyGeneration sabato 2 maggio 2020 alle ore 15:56:12
//Come da configurazione, questo file viene sovrascritto.
// IMPORTANTE: In alcune tabelle le SQl potrebbero dar luogo ad errori di esecuzione.
//             Questi errori vanno corretti manualmente, in quanto il file viene sovrascritto.
//
namespace TaltaDex
{
    /**
     * Generazione classe accesso DB per la tabella com_partner_event_mobile.
     */
    public class Com_partner_event_mobileDAO : SKDAOBase, SKDAOInterface 
    {
        public Com_partner_event_mobileDAO()
            : base()
        {
        }

        /**
         * Resistuisce la SQL di creazione della tabella
         * 
         * @param tableName Specifica il nome fisico della tabella da utilizzare.
         *        Se null, viene utilizzato il nome standard della tabella.
         *        Parametro introdotto per consentire a client in grado di generare 
         *        tabelle dinamiche di poter utilizzare le funzioni statiche dei DAO 
         *        specificando la tabella fisica da utilizzare. Vedi il SKSqlObjectUtils
         *        per un esempio di utilizzo.
         */
        public static string getTableCreateString(string tableName=null) {
            // A null name selects the standard table; any other string is put into the SQL as
            // given.
            if (tableName==null) {
                tableName="com_partner_event_mobile";
            }
            // The column list mirrors the fields read by getTableSelectString and written by
            // insert, update and insertAll, so a column added here has to be added in all of them
            // in the same position.
            return 
            "\n create table "+tableName+" ("+
            "\nid integer primary key not null"+
            "\n, cate01 character varying"+
            "\n, cate02 character varying"+
            "\n, title character varying"+
            "\n, subtitle character varying"+
            "\n, content_1 character varying"+
            "\n, date_start date"+
            "\n, date_end date"+
            "\n, time_start date"+
            "\n, time_end date"+
            "\n, image_1 character varying"+
            "\n, image_2 character varying"+
            "\n, image_3 character varying"+
            "\n, search_key character varying"+
            "\n, sticky boolean"+
            "\n, sortby integer"+
            "\n, name character varying"+
            "\n, address character varying"+
            "\n, city character varying"+
            "\n, region character varying"+
            "\n, state character varying"+
            "\n, cap character varying"+
            "\n, country character varying"+
            "\n, web character varying"+
            "\n, email character varying"+
            "\n, mobile character varying"+
            "\n, fax character varying"+
            "\n, phone character varying"+
            "\n, latitude numeric"+
            "\n, longitude numeric"+
            "\n, date_start_publication date"+
            "\n, time_start_publication date"+
            "\n, deadline date"+
            "\n, disable_date_view boolean"+
            "\n, facebook character varying"+
            "\n, twitter character varying"+
            "\n)";
        }
        
        /**
         * Restituisce la SQL di select standard
         */ 
        public static string getTableSelectString(SKSqlOptions sqlOptions) {
            // Starts with where 1=1 so that each caller's filter fragment can begin with and and
            // be appended as is; the select always reads from the standard table name, even when
            // other methods were given a different one.
            string sql="\n select "+
            "\n tbl.id as id"+
            "\n, tbl.cate01 as cate01"+
            "\n, tbl.cate02 as cate02"+
            "\n, tbl.title as title"+
            "\n, tbl.subtitle as subtitle"+
            "\n, tbl.content_1 as content_1"+
            "\n, tbl.date_start as date_start"+
            "\n, tbl.date_end as date_end"+
            "\n, tbl.time_start as time_start"+
            "\n, tbl.time_end as time_end"+
            "\n, tbl.image_1 as image_1"+
            "\n, tbl.image_2 as image_2"+
            "\n, tbl.image_3 as image_3"+
            "\n, tbl.search_key as search_key"+
            "\n, tbl.sticky as sticky"+
            "\n, tbl.sortby as sortby"+
            "\n, tbl.name as name"+
            "\n, tbl.address as address"+
            "\n, tbl.city as city"+
            "\n, tbl.region as region"+
            "\n, tbl.state as state"+
            "\n, tbl.cap as cap"+
            "\n, tbl.country as country"+
            "\n, tbl.web as web"+
            "\n, tbl.email as email"+
            "\n, tbl.mobile as mobile"+
            "\n, tbl.fax as fax"+
            "\n, tbl.phone as phone"+
            "\n, tbl.latitude as latitude"+
            "\n, tbl.longitude as longitude"+
            "\n, tbl.date_start_publication as date_start_publication"+
            "\n, tbl.time_start_publication as time_start_publication"+
            "\n, tbl.deadline as deadline"+
            "\n, tbl.disable_date_view as disable_date_view"+
            "\n, tbl.facebook as facebook"+
            "\n, tbl.twitter as twitter"+
            "\n from com_partner_event_mobile tbl"+
            "\n where 1=1";
            // Each of the three fragments is used only when it is not blank after trimming; the
            // two replacements rewrite the [tb:com_partner_event_mobile] marker to the tbl. alias
            // and strip the [fd: marker, leaving the rest of the text untouched.
            if (!sqlOptions.sqlFilter.Trim().Equals("")) {
                string out_sqlFilter=sqlOptions.sqlFilter;
                out_sqlFilter=out_sqlFilter.Replace("[tb:com_partner_event_mobile]","tbl."); 
                out_sqlFilter=out_sqlFilter.Replace("[fd:",""); 
                sql+="\n"+out_sqlFilter;
            }
            // group by is appended only for a non-blank fragment, after the filter and before the
            // order.
            if (!sqlOptions.sqlGroupBy.Trim().Equals("")) {
                string out_sqlGroupBy=sqlOptions.sqlGroupBy;
                out_sqlGroupBy=out_sqlGroupBy.Replace("[tb:com_partner_event_mobile]","tbl."); 
                out_sqlGroupBy=out_sqlGroupBy.Replace("[fd:",""); 
                sql+="\ngroup by "+out_sqlGroupBy;
            }
            // Without an explicit order the rows come back sorted by id, which gives list results
            // a stable order.
            if (!sqlOptions.sqlOrderBy.Trim().Equals("")) {
                string out_sqlOrderBy=sqlOptions.sqlOrderBy;
                out_sqlOrderBy=out_sqlOrderBy.Replace("[tb:com_partner_event_mobile]","tbl."); 
                out_sqlOrderBy=out_sqlOrderBy.Replace("[fd:",""); 
                sql+="\norder by "+out_sqlOrderBy;
            } else {
                sql+="\norder by tbl.id";
            }
            // A limit of zero or less adds no clause; a limit of 20 appends limit 20, which
            // getList_formap uses to cap its second query.
            if (sqlOptions.sqlQueryLimit>0) {
                sql+="\nlimit "+sqlOptions.sqlQueryLimit;
            }
            return sql;
        }

        /**
         * Estrae una lista di valori
         */
        public static List<Com_partner_event_mobile> getList(SKDBManagerInterface conn, SKSqlOptions sqlOptions)
        {
            // The given options go straight to the select builder, so filters passed here use the
            // same markers and and-prefixed fragments.
            string sql=getTableSelectString(sqlOptions);
            // getGenericList receives an empty bean as the row model and returns base-typed items;
            // ConvertAll casts each one back to the concrete type, giving a new list of the same
            // length.
            return getGenericList(conn, new Com_partner_event_mobile(), sql).ConvertAll<Com_partner_event_mobile>(x => (Com_partner_event_mobile)x);
        }
        
        
        
        /**
         * Cancellazione di un record dal database
		 * @return il numero di record processati
         */
        public static int delete(SKDBManagerInterface conn, Com_partner_event_mobile table)
        {
            // Deletes by id alone, in the table the bean reports through getTableName, so only the
            // bean's id decides which row goes.
            string sql = "delete from " + table.getTableName() +
                      "\n where 1=1" + 
            "\n and id = " + table.id;
            // The count from executeUpdate is returned unchanged; zero means no row had that id.
            return conn.executeUpdate(sql);
        }


        /**
         * Inserimento di un record nel database
		 * @return il numero di record processati
         */
        public static int insert(SKDBManagerInterface conn, Com_partner_event_mobile table)
        {
            // The id is written as the bean holds it, with nothing generated here, so the caller
            // has to set a unique one beforehand, for instance from getNextId. Text values go
            // through SKUtils.stringToSql and are wrapped in single quotes here, while dates,
            // booleans and doubles use their own SKUtils converters with no added quotes.
            string sql=
            "\n insert into "+table.getTableName()+
            "\n("+
            "\nid"+
            "\n, cate01"+
            "\n, cate02"+
            "\n, title"+
            "\n, subtitle"+
            "\n, content_1"+
            "\n, date_start"+
            "\n, date_end"+
            "\n, time_start"+
            "\n, time_end"+
            "\n, image_1"+
            "\n, image_2"+
            "\n, image_3"+
            "\n, search_key"+
            "\n, sticky"+
            "\n, sortby"+
            "\n, name"+
            "\n, address"+
            "\n, city"+
            "\n, region"+
            "\n, state"+
            "\n, cap"+
            "\n, country"+
            "\n, web"+
            "\n, email"+
            "\n, mobile"+
            "\n, fax"+
            "\n, phone"+
            "\n, latitude"+
            "\n, longitude"+
            "\n, date_start_publication"+
            "\n, time_start_publication"+
            "\n, deadline"+
            "\n, disable_date_view"+
            "\n, facebook"+
            "\n, twitter"+
            "\n)"+
            "\n values ("+
            "\n  "+table.id+
            "\n,   '"+SKUtils.stringToSql(table.cate01)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.cate02)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.title)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.subtitle)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.content_1)+"'"+
            "\n,   "+SKUtils.dateTimeToSQL(table.date_start)+
            "\n,   "+SKUtils.dateTimeToSQL(table.date_end)+
            "\n,   "+SKUtils.dateTimeToSQL(table.time_start)+
            "\n,   "+SKUtils.dateTimeToSQL(table.time_end)+
            "\n,   '"+SKUtils.stringToSql(table.image_1)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.image_2)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.image_3)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.search_key)+"'"+
            "\n,   "+SKUtils.booleanToSql(table.sticky)+
            "\n,   "+table.sortby+
            "\n,   '"+SKUtils.stringToSql(table.name)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.address)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.city)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.region)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.state)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.cap)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.country)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.web)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.email)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.mobile)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.fax)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.phone)+"'"+
            "\n,   "+SKUtils.doubleToSql(table.latitude)+
            "\n,   "+SKUtils.doubleToSql(table.longitude)+
            "\n,   "+SKUtils.dateTimeToSQL(table.date_start_publication)+
            "\n,   "+SKUtils.dateTimeToSQL(table.time_start_publication)+
            "\n,   "+SKUtils.dateTimeToSQL(table.deadline)+
            "\n,   "+SKUtils.booleanToSql(table.disable_date_view)+
            "\n,   '"+SKUtils.stringToSql(table.facebook)+"'"+
            "\n,   '"+SKUtils.stringToSql(table.twitter)+"'"+
            "\n)";
            // Returns the count executeUpdate reports for this single-row insert.
            return conn.executeUpdate(sql);
        }


        /**
         * Allineamento di un record sul database
		 * @return il numero di record processati
         */
        public static int update(SKDBManagerInterface conn, Com_partner_event_mobile table)
        {
            // Every column, id included, is rewritten from the bean; because the where clause
            // matches the same id, set id keeps its value and the bean's id picks which row
            // changes.
            string sql=
            "\n update "+table.getTableName()+
            "\n set id =  "+table.id+
            "\n, cate01 =  '"+SKUtils.stringToSql(table.cate01)+"'"+
            "\n, cate02 =  '"+SKUtils.stringToSql(table.cate02)+"'"+
            "\n, title =  '"+SKUtils.stringToSql(table.title)+"'"+
            "\n, subtitle =  '"+SKUtils.stringToSql(table.subtitle)+"'"+
            "\n, content_1 =  '"+SKUtils.stringToSql(table.content_1)+"'"+
            "\n, date_start =  "+SKUtils.dateTimeToSQL(table.date_start)+
            "\n, date_end =  "+SKUtils.dateTimeToSQL(table.date_end)+
            "\n, time_start =  "+SKUtils.dateTimeToSQL(table.time_start)+
            "\n, time_end =  "+SKUtils.dateTimeToSQL(table.time_end)+
            "\n, image_1 =  '"+SKUtils.stringToSql(table.image_1)+"'"+
            "\n, image_2 =  '"+SKUtils.stringToSql(table.image_2)+"'"+
            "\n, image_3 =  '"+SKUtils.stringToSql(table.image_3)+"'"+
            "\n, search_key =  '"+SKUtils.stringToSql(table.search_key)+"'"+
            "\n, sticky =  "+SKUtils.booleanToSql(table.sticky)+
            "\n, sortby =  "+table.sortby+
            "\n, name =  '"+SKUtils.stringToSql(table.name)+"'"+
            "\n, address =  '"+SKUtils.stringToSql(table.address)+"'"+
            "\n, city =  '"+SKUtils.stringToSql(table.city)+"'"+
            "\n, region =  '"+SKUtils.stringToSql(table.region)+"'"+
            "\n, state =  '"+SKUtils.stringToSql(table.state)+"'"+
            "\n, cap =  '"+SKUtils.stringToSql(table.cap)+"'"+
            "\n, country =  '"+SKUtils.stringToSql(table.country)+"'"+
            "\n, web =  '"+SKUtils.stringToSql(table.web)+"'"+
            "\n, email =  '"+SKUtils.stringToSql(table.email)+"'"+
            "\n, mobile =  '"+SKUtils.stringToSql(table.mobile)+"'"+
            "\n, fax =  '"+SKUtils.stringToSql(table.fax)+"'"+
            "\n, phone =  '"+SKUtils.stringToSql(table.phone)+"'"+
            "\n, latitude =  "+SKUtils.doubleToSql(table.latitude)+
            "\n, longitude =  "+SKUtils.doubleToSql(table.longitude)+
            "\n, date_start_publication =  "+SKUtils.dateTimeToSQL(table.date_start_publication)+
            "\n, time_start_publication =  "+SKUtils.dateTimeToSQL(table.time_start_publication)+
            "\n, deadline =  "+SKUtils.dateTimeToSQL(table.deadline)+
            "\n, disable_date_view =  "+SKUtils.booleanToSql(table.disable_date_view)+
            "\n, facebook =  '"+SKUtils.stringToSql(table.facebook)+"'"+
            "\n, twitter =  '"+SKUtils.stringToSql(table.twitter)+"'"+
            "\n where 1=1" + 
            "\n and id = "+table.id;
            // A result of zero means no row with that id exists, and nothing is inserted in that
            // case.
            return conn.executeUpdate(sql);
        }
        
		/**
		 * Cancellazione di tutti i valori nella tabella
		 * @return il numero di record processati
		 * 
		 * @param tableName Specifica il nome fisico della tabella da utilizzare.
		 *        Se null, viene utilizzato il nome standard della tabella.
		 *        Parametro introdotto per consentire a client in grado di generare 
		 *        tabelle dinamiche di poter utilizzare le funzioni statiche dei DAO 
		 *        specificando la tabella fisica da utilizzare. Vedi il SKSqlObjectUtils
		 *        per un esempio di utilizzo.
		 */
        public static int deleteAll(SKDBManagerInterface conn, string tableName=null) {
            // Removes every row but keeps the table itself, unlike deleteTable.
            if (tableName==null) {
                tableName="com_partner_event_mobile";
            }
            string sql = "delete from " + tableName +
                      "\n where 1=1";
            return conn.executeUpdate(sql);
        }

		/**
		 * Cancellazione della tabella
		 * @return il numero di record processati
		 * 
		 * @param tableName Specifica il nome fisico della tabella da utilizzare.
		 *        Se null, viene utilizzato il nome standard della tabella.
		 *        Parametro introdotto per consentire a client in grado di generare 
		 *        tabelle dinamiche di poter utilizzare le funzioni statiche dei DAO 
		 *        specificando la tabella fisica da utilizzare. Vedi il SKSqlObjectUtils
		 *        per un esempio di utilizzo.
		 */
        public static int deleteTable(SKDBManagerInterface conn, string tableName=null) {
            if (tableName==null) {
                tableName="com_partner_event_mobile";
            }
            // Drops the whole table, structure included; getTableCreateString gives the text to
            // build it again.
            string sql = "DROP TABLE "+ tableName +";";
            return conn.executeUpdate(sql);
        }

        /**
         * Inserimento di una lista di valori in un altro database.
         * Operazione ottimizzata di import massivo, da usare in fase di sincronizzazione
         * quando il numero di record è molto grande, per evitare il rallentamento dovuto
         * alle singole insert.
         * @return il numero di record processati
         * 
         * @param tableName Specifica il nome fisico della tabella da utilizzare.
         *        Se null, viene utilizzato il nome standard della tabella.
         *        Parametro introdotto per consentire a client in grado di generare 
         *        tabelle dinamiche di poter utilizzare le funzioni statiche dei DAO 
         *        specificando la tabella fisica da utilizzare. Vedi il SKSqlObjectUtils
         *        per un esempio di utilizzo.
         */
        public static int insertAll(SKDBManagerInterface conn, List<Com_partner_event_mobile> itemList, string tableName=null, int startIndex=1) {
            // Every item's id is overwritten with startIndex plus its position, so the caller's
            // beans are changed and their earlier ids are lost; with startIndex 1 and 1200 items
            // the ids become 1 to 1200.
            if (tableName==null) {
                tableName="com_partner_event_mobile";
            }
            StringBuilder sql=new StringBuilder();
            int i=0; //Il contatore dei record letti (parte da 0 e incrementa fino a itemList.Count
            int j=0; //Il contatore dei record processati
            foreach (Com_partner_event_mobile r in itemList) {
                r.id=startIndex + i;
                // Rows are grouped 500 per statement: at positions 0, 500, 1000 and so on, the
                // statement built so far is run and a new INSERT ... select is begun, and every
                // other row joins it with union select. For 1200 items three statements run,
                // holding 500, 500 and 200 rows, the last one after the loop. Rows in one batch
                // carry distinct ids, so union drops none of them.
                if (i%500==0) { 
                    if (sql.Length>0) {
                        string sqlInsert=sql.ToString();
                        j+=conn.executeUpdate(sqlInsert);
                        sql.Clear();
                    }
                    // Only the first select of a batch names its columns with as aliases; the
                    // union rows after it line up by position, so both branches must list the
                    // fields in the same order.
                    sql.AppendFormat("INSERT INTO {0} \n select ", tableName);
                    sql.AppendFormat("{0} as id, ", r.id);
                    // stringToQuotedSql is called with false for each text field and its output is
                    // inserted with no extra quotes, unlike insert and update, which add quotes
                    // around stringToSql.
                    sql.AppendFormat("{0} as cate01, ", SKUtils.stringToQuotedSql(r.cate01, false));
                    sql.AppendFormat("{0} as cate02, ", SKUtils.stringToQuotedSql(r.cate02, false));
                    sql.AppendFormat("{0} as title, ", SKUtils.stringToQuotedSql(r.title, false));
                    sql.AppendFormat("{0} as subtitle, ", SKUtils.stringToQuotedSql(r.subtitle, false));
                    sql.AppendFormat("{0} as content_1, ", SKUtils.stringToQuotedSql(r.content_1, false));
                    sql.AppendFormat("{0} as date_start, ", SKUtils.dateTimeToSQL(r.date_start));
                    sql.AppendFormat("{0} as date_end, ", SKUtils.dateTimeToSQL(r.date_end));
                    sql.AppendFormat("{0} as time_start, ", SKUtils.dateTimeToSQL(r.time_start));
                    sql.AppendFormat("{0} as time_end, ", SKUtils.dateTimeToSQL(r.time_end));
                    sql.AppendFormat("{0} as image_1, ", SKUtils.stringToQuotedSql(r.image_1, false));
                    sql.AppendFormat("{0} as image_2, ", SKUtils.stringToQuotedSql(r.image_2, false));
                    sql.AppendFormat("{0} as image_3, ", SKUtils.stringToQuotedSql(r.image_3, false));
                    sql.AppendFormat("{0} as search_key, ", SKUtils.stringToQuotedSql(r.search_key, false));
                    sql.AppendFormat("{0} as sticky, ", SKUtils.booleanToSql(r.sticky));
                    sql.AppendFormat("{0} as sortby, ", r.sortby);
                    sql.AppendFormat("{0} as name, ", SKUtils.stringToQuotedSql(r.name, false));
                    sql.AppendFormat("{0} as address, ", SKUtils.stringToQuotedSql(r.address, false));
                    sql.AppendFormat("{0} as city, ", SKUtils.stringToQuotedSql(r.city, false));
                    sql.AppendFormat("{0} as region, ", SKUtils.stringToQuotedSql(r.region, false));
                    sql.AppendFormat("{0} as state, ", SKUtils.stringToQuotedSql(r.state, false));
                    sql.AppendFormat("{0} as cap, ", SKUtils.stringToQuotedSql(r.cap, false));
                    sql.AppendFormat("{0} as country, ", SKUtils.stringToQuotedSql(r.country, false));
                    sql.AppendFormat("{0} as web, ", SKUtils.stringToQuotedSql(r.web, false));
                    sql.AppendFormat("{0} as email, ", SKUtils.stringToQuotedSql(r.email, false));
                    sql.AppendFormat("{0} as mobile, ", SKUtils.stringToQuotedSql(r.mobile, false));
                    sql.AppendFormat("{0} as fax, ", SKUtils.stringToQuotedSql(r.fax, false));
                    sql.AppendFormat("{0} as phone, ", SKUtils.stringToQuotedSql(r.phone, false));
                    sql.AppendFormat("{0} as latitude, ", SKUtils.doubleToSql(r.latitude));
                    sql.AppendFormat("{0} as longitude, ", SKUtils.doubleToSql(r.longitude));
                    sql.AppendFormat("{0} as date_start_publication, ", SKUtils.dateTimeToSQL(r.date_start_publication));
                    sql.AppendFormat("{0} as time_start_publication, ", SKUtils.dateTimeToSQL(r.time_start_publication));
                    sql.AppendFormat("{0} as deadline, ", SKUtils.dateTimeToSQL(r.deadline));
                    sql.AppendFormat("{0} as disable_date_view, ", SKUtils.booleanToSql(r.disable_date_view));
                    sql.AppendFormat("{0} as facebook, ", SKUtils.stringToQuotedSql(r.facebook, false));
                    sql.AppendFormat("{0} as twitter\n ", SKUtils.stringToQuotedSql(r.twitter, false));
                } else {
                    // Each row ends with a newline and a space, so this union keyword stays
                    // separated from the row before it.
                    sql.Append("union select ");
                    sql.AppendFormat("{0}, ", r.id);
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.cate01, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.cate02, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.title, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.subtitle, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.content_1, false));
                    sql.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(r.date_start));
                    sql.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(r.date_end));
                    sql.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(r.time_start));
                    sql.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(r.time_end));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.image_1, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.image_2, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.image_3, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.search_key, false));
                    sql.AppendFormat("{0}, ", SKUtils.booleanToSql(r.sticky));
                    sql.AppendFormat("{0}, ", r.sortby);
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.name, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.address, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.city, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.region, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.state, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.cap, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.country, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.web, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.email, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.mobile, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.fax, false));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.phone, false));
                    sql.AppendFormat("{0}, ", SKUtils.doubleToSql(r.latitude));
                    sql.AppendFormat("{0}, ", SKUtils.doubleToSql(r.longitude));
                    sql.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(r.date_start_publication));
                    sql.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(r.time_start_publication));
                    sql.AppendFormat("{0}, ", SKUtils.dateTimeToSQL(r.deadline));
                    sql.AppendFormat("{0}, ", SKUtils.booleanToSql(r.disable_date_view));
                    sql.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(r.facebook, false));
                    sql.AppendFormat("{0}\n ", SKUtils.stringToQuotedSql(r.twitter, false));
                }
                i++;
            }
            // In caso di ultimo ciclo, esegue l'istruzione
            if (sql.Length>0) {
                // For an empty list nothing was built, so no statement runs and the method returns
                // 0.
                string sqlInsert=sql.ToString();
                j+=conn.executeUpdate(sqlInsert);
                sql.Clear();
            }
            // j is the sum of the counts executeUpdate reported for each batch statement.
            return j;
        }


        /**
         * Restituisce il prossimo id disponibile
         */
        public static int getNextId(SKDBManagerInterface conn, string tableName=null) {
            if (tableName==null) {
                tableName="com_partner_event_mobile";
            }
            int ultimo=0;
            // COALESCE turns the max of an empty table into 0, so the query returns one row either
            // way.
            string sql = " select COALESCE(max(id), 0)   as ultimo from "+tableName+";";
            // Reads through the raw connection from getSysConn instead of executeUpdate, because a
            // value must be read back; the reader is closed and the command disposed before
            // returning.
            DbCommand cmd = conn.getSysConn().CreateCommand();
            cmd.CommandText = sql;
            DbDataReader reader=cmd.ExecuteReader();
            if (reader.Read()) {
                // getDBInteger receives ultimo as its default value, which is still 0 here.
                ultimo=SKUtils.getDBInteger(reader, "ultimo", ultimo);
            }
            reader.Close();reader=null;cmd.Dispose();
            
            // An empty table gives 0 and returns 1; a maximum id of 41 returns 42; a negative
            // maximum also returns 1.
            return (ultimo <= 0) ? 1 : ultimo + 1;
        }


/**
 * Restituisce un item, oppure genera una eccezione
 */
public static Com_partner_event_mobile getItem(SKDBManagerInterface conn, Com_partner_event_mobile_pkey pkey)
{
	// The key's id goes into the shared select as an and-prefixed filter on tbl.id, so with id as
	// the primary key the query matches at most one row.
	string sql = getTableSelectString(new SKSqlOptions { sqlFilter  =" and tbl.id = "+pkey.id+""});
	SKLog.debug(sql);
	// getGenericItem builds the bean from that query with the empty instance as model, and the
	// cast returns the concrete type.
	return (Com_partner_event_mobile) getGenericItem(conn, new Com_partner_event_mobile(), sql);
}

/**
 * Estrae una lista di valori, usata generalmente dagli adapter
 */
public static List<Com_partner_event_mobile> getList(SKDBManagerInterface conn)
{
	// Sets no filter, order or limit here, so when the options leave those fragments blank the
	// builder's fallback of ordering by id applies and the whole table is listed.
	string sql = getTableSelectString(new SKSqlOptions());
	SKLog.debug(sql);
	return getGenericList(conn, new Com_partner_event_mobile(), sql).ConvertAll<Com_partner_event_mobile>(x =>(Com_partner_event_mobile)x);
}

/**
 * Estrae una lista di valori, usata generalmente dagli adapter
 */
public static List<Com_partner_event_mobile> getList_id_gruppo(SKDBManagerInterface conn, string id_gruppo)
{
	// Selects rows whose cate01 equals the given value, earliest date_start first; the order text
	// carries no markers and is used as is.
	string sql = getTableSelectString(new SKSqlOptions { 
		sqlFilter = " and tbl.cate01 = '" + SKUtils.stringToSql(id_gruppo) + "'",
		sqlOrderBy = "date(date_start) ASC"
	});
	SKLog.debug(sql);
	return getGenericList(conn, new Com_partner_event_mobile(), sql).ConvertAll<Com_partner_event_mobile>(x =>(Com_partner_event_mobile)x);
}

		/**
		 * Estrae una lista di valori in base al titolo e al sottotitolo, usata generalmente dagli adapter
		 */
		public static List<Com_partner_event_mobile> getList_titolo(SKDBManagerInterface conn, string titolo, string sottotitolo, bool newerFirst=false)
		{
			// The filter starts as empty text so each optional clause can be appended; with both
			// arguments empty no filter is added and all rows are listed.
			SKSqlOptions sqlOptions = new SKSqlOptions();
			sqlOptions.sqlFilter = "";
			if (!string.IsNullOrEmpty(titolo)) {
				// Matching is a case-insensitive contains: the value goes through
				// SKUtils.stringToSql and is lower-cased, then compared inside %...% with the
				// lower-cased column, so titolo Fest matches a title such as Summer Festival.
				sqlOptions.sqlFilter += string.Format("and lower(tbl.title) like '%{0}%'", SKUtils.stringToSql(titolo).ToLower());
			}
			if (!string.IsNullOrEmpty(sottotitolo)) {
				sqlOptions.sqlFilter += string.Format("and lower(tbl.subtitle) like '%{0}%'", SKUtils.stringToSql(sottotitolo).ToLower());
			}
			if (newerFirst) {
				// Newest first sorts by date_start descending, then by time_start descending for
				// events on the same day; otherwise date_start ascending is the only key.
				sqlOptions.sqlOrderBy = "date(date_start) DESC, time(time_start) DESC";
			} else {
				sqlOptions.sqlOrderBy = "date(date_start) ASC";
			}
			string sql = getTableSelectString(sqlOptions);
			SKLog.debug(sql);
			return getGenericList(conn, new Com_partner_event_mobile(), sql).ConvertAll<Com_partner_event_mobile>(x =>(Com_partner_event_mobile)x);
		}

/// <summary>
/// Returns the sticky event with the latest date_start among those whose date_end falls after the
/// current date, or null when none qualifies; the whole matching list is loaded and only its first
/// item is kept.
/// </summary>
public static Com_partner_event_mobile getItemInRilievo(SKDBManagerInterface conn)
{
	// Both sides are compared as whole days, so an event whose date_end is today no longer
	// qualifies.
	SKSqlOptions sqlOptions = new SKSqlOptions { sqlFilter = " and date(date_end) > date('now')" };
	sqlOptions.sqlFilter += " and tbl.sticky = 1";
	sqlOptions.sqlOrderBy += "date(date_start) DESC";
	string sql=getTableSelectString(sqlOptions);
	SKLog.debug(sql);
	var itemList=getGenericList(conn, new Com_partner_event_mobile(), sql).ConvertAll<Com_partner_event_mobile>(x =>(Com_partner_event_mobile)x);
	if (itemList.Count>0) {
		return itemList.First<Com_partner_event_mobile>();
	} else {
		return null;
	}
}

/// <summary>
/// Collects events with coordinates for a map, optionally limited to one cate01 value: first every
/// such row with a non-empty image_1, then, when fewer than maxCoordinates were found, rows with an
/// empty image_1 to fill the gap.
/// </summary>
public static List<Com_partner_event_mobile> getList_formap(SKDBManagerInterface conn, string id_gruppo = "")
{
	var maxCoordinates = 50; 
	int sqlQueryLimit;
	
	// Coordinate corrette e map_image presenti
	SKSqlOptions sqlOptions = new SKSqlOptions();
	// A row counts as placed when either coordinate is non-zero; this first query has no limit, so
	// more than 50 rows can come back, and in that case no second query runs.
	sqlOptions.sqlFilter = " and (tbl.latitude != 0.0 or tbl.longitude != 0.0) and tbl.image_1 != ''";
	if (!string.IsNullOrEmpty(id_gruppo)) {
		sqlOptions.sqlFilter += " and tbl.cate01 = '" + SKUtils.stringToSql(id_gruppo) + "'";
	}
	
	string sql=getTableSelectString(sqlOptions);
	SKLog.debug(sql);
	var itemList=getGenericList(conn, new Com_partner_event_mobile(), sql).ConvertAll<Com_partner_event_mobile>(x =>(Com_partner_event_mobile)x);

	var countCoordinates = itemList.Count;
	// For example 30 rows with an image leave room for 20, so the second query gets limit 20 and
	// the result holds at most 50 rows.
	if (countCoordinates < maxCoordinates) {
		sqlQueryLimit = maxCoordinates - countCoordinates;
		// Coordinate corrette senza map_image 
		sqlOptions = new SKSqlOptions();
		// The second query repeats the coordinate and group tests but asks for image_1 equal to
		// empty text, so no row can appear in both lists.
		sqlOptions.sqlFilter = " and (tbl.latitude != 0.0 or tbl.longitude != 0.0) and tbl.image_1 = ''";
		if (!string.IsNullOrEmpty(id_gruppo)) {
			sqlOptions.sqlFilter += " and tbl.cate01 = '" + SKUtils.stringToSql(id_gruppo) + "'";
		}
		sqlOptions.sqlQueryLimit = sqlQueryLimit;
		sql=getTableSelectString(sqlOptions);

		SKLog.debug(sql);
		var moreItemList=getGenericList(conn, new Com_partner_event_mobile(), sql).ConvertAll<Com_partner_event_mobile>(x =>(Com_partner_event_mobile)x);
		// Rows without an image follow those with one, and each part keeps the id order the select
		// builder applies.
		itemList.AddRange(moreItemList);
	}

	return itemList;
}

} // Fine
}
#endregion
