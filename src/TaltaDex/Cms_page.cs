/*
 * Holds one cms_page row, optionally together with its partner. setFields reads each named column,
 * passing the property's current value as the helper's fallback. It builds com_partner and the map
 * coordinates only when the reader has a non-null cp_id. ExternalCodeString and hasValidPosition
 * derive display values from the loaded fields.
 */
using System;
using System.Data.Common;

namespace TaltaDex
{
	public class Cms_page : SKDictionaryBean, SKBeanInterface
    {
		/// <summary>
		/// Stays null unless setFields found a non-null cp_id in the row.
		/// </summary>
		public Com_partner com_partner;
		public int id { get; set; }
        public int id_template { get; set; }
        public int id_com_partner { get; set; }
        public int id_cms_menu { get; set; }
        public int sortby { get; set; }
        public string cate01 { get; set; }
        public string cate02 { get; set; }
        public bool active { get; set; }
        public bool sticky { get; set; }
        public string search_key { get; set; }
        public string title { get; set; }
        public string subtitle { get; set; }
        public string info { get; set; }
        public string times { get; set; }
        public bool ready_for_publication { get; set; }
        public DateTime? date_start_publication { get; set; }
        public DateTime? time_start_publication { get; set; }
        public DateTime? date_end_publication { get; set; }
        public DateTime? time_end_publication { get; set; }
        public bool keyed { get; set; }
        public string owner_tag { get; set; }
        public DateTime? insert_date { get; set; }
        public string last_edit_user { get; set; }
        public DateTime? last_edit_date { get; set; }
        public string id_shop { get; set; }
        public string c_status { get; set; }
        public string agent_id { get; set; }
        public int cod_ateco { get; set; }
        public string cod_rea { get; set; }
        public DateTime? date_start { get; set; }
        public DateTime? date_end { get; set; }
        public DateTime? time_start { get; set; }
        public DateTime? time_end { get; set; }
        public string image_1 { get; set; }
        public string image_2 { get; set; }
        public string image_3 { get; set; }
        public string image_4 { get; set; }
        public string pdf_sheet { get; set; }
        public string ext_code_str { get; set; }
        public int ext_code_int { get; set; }
        public string direct_link { get; set; }
        public string direct_link_type { get; set; }
        public string json_params { get; set; }
        public double geocor_x { get; set; }
        public double geocor_y { get; set; }

        /// <summary>
		///  Costruttore 
		/// </summary>
		public Cms_page()
		{
			tableName = "cms_page";
		}		
		


		/// <summary>
		/// Every column read before the try block is fetched by name, so the query must supply each
		/// of them.
		/// </summary>
		public override void setFields(DbDataReader rs)   // Vedi NPGSQLDataReader a System.Data.Common.DbDataReader
		{
            if (rs != null)
            {
                this.id = SKUtils.getDBInteger(rs, "id", this.id);
                this.id_template = SKUtils.getDBInteger(rs, "id_template", this.id_template);
                this.id_com_partner = SKUtils.getDBInteger(rs, "id_com_partner", this.id_com_partner);
                this.id_cms_menu = SKUtils.getDBInteger(rs, "id_cms_menu", this.id_cms_menu);
                this.sortby = SKUtils.getDBInteger(rs, "sortby", this.sortby);
                this.cate01 = (string)SKUtils.notNullObject(rs["cate01"], this.cate01);
                this.cate02 = (string)SKUtils.notNullObject(rs["cate02"], this.cate02);
                this.active = SKUtils.getDBBoolean(rs, "active", this.active);
                this.sticky = SKUtils.getDBBoolean(rs, "sticky", this.sticky);
                this.search_key = (string)SKUtils.notNullObject(rs["search_key"], this.search_key);
                this.title = (string)SKUtils.notNullObject(rs["title"], this.title);
                this.subtitle = (string)SKUtils.notNullObject(rs["subtitle"], this.subtitle);
                this.info = (string)SKUtils.notNullObject(rs["info"], this.info);
                this.times = (string)SKUtils.notNullObject(rs["times"], this.times);
                this.ready_for_publication = SKUtils.getDBBoolean(rs, "ready_for_publication", this.ready_for_publication);
                this.date_start_publication = SKUtils.getDBDate(rs, "date_start_publication", this.date_start_publication);
                this.time_start_publication = SKUtils.getDBDate(rs, "time_start_publication", this.time_start_publication);
                this.date_end_publication = SKUtils.getDBDate(rs, "date_end_publication", this.date_end_publication);
                this.time_end_publication = SKUtils.getDBDate(rs, "time_end_publication", this.time_end_publication);
                this.keyed = SKUtils.getDBBoolean(rs, "keyed", this.keyed);
                this.owner_tag = (string)SKUtils.notNullObject(rs["owner_tag"], this.owner_tag);
                this.insert_date = SKUtils.getDBDate(rs, "insert_date", this.insert_date);
                this.last_edit_user = (string)SKUtils.notNullObject(rs["last_edit_user"], this.last_edit_user);
                this.last_edit_date = SKUtils.getDBDate(rs, "last_edit_date", this.last_edit_date);
                this.id_shop = (string)SKUtils.notNullObject(rs["id_shop"], this.id_shop);
                this.c_status = (string)SKUtils.notNullObject(rs["c_status"], this.c_status);
                this.agent_id = (string)SKUtils.notNullObject(rs["agent_id"], this.agent_id);
                this.cod_ateco = SKUtils.getDBInteger(rs, "cod_ateco", this.cod_ateco);
                this.cod_rea = (string)SKUtils.notNullObject(rs["cod_rea"], this.cod_rea);
                this.date_start = SKUtils.getDBDate(rs, "date_start", this.date_start);
                this.date_end = SKUtils.getDBDate(rs, "date_end", this.date_end);
                this.time_start = SKUtils.getDBDate(rs, "time_start", this.time_start);
                this.time_end = SKUtils.getDBDate(rs, "time_end", this.time_end);
                this.image_1 = (string)SKUtils.notNullObject(rs["image_1"], this.image_1);
                this.image_2 = (string)SKUtils.notNullObject(rs["image_2"], this.image_2);
                this.image_3 = (string)SKUtils.notNullObject(rs["image_3"], this.image_3);
                this.image_4 = (string)SKUtils.notNullObject(rs["image_4"], this.image_4);
                this.pdf_sheet = (string)SKUtils.notNullObject(rs["pdf_sheet"], this.pdf_sheet);
                this.ext_code_str = (string)SKUtils.notNullObject(rs["ext_code_str"], this.ext_code_str);
                this.ext_code_int = SKUtils.getDBInteger(rs, "ext_code_int", this.ext_code_int);
                this.direct_link = (string)SKUtils.notNullObject(rs["direct_link"], this.direct_link);
                this.direct_link_type = (string)SKUtils.notNullObject(rs["direct_link_type"], this.direct_link_type);
                this.json_params = (string)SKUtils.notNullObject(rs["json_params"], this.json_params);
                // DbDataReader's indexer throws on an unknown column name. A query without the
                // partner columns therefore lands in the empty catch, which leaves com_partner and
                // the coordinates as they were.
                try
                {
                    object cpField = rs["cp_id"];
                    if ((cpField != null) && (!(cpField is DBNull)))
                    {
                        // The partner columns share this row, and the "cp_" prefix is passed to
                        // Com_partner together with _values.
                        this.com_partner = new Com_partner(_values, "cp_");

                        // The coordinates come from map_geocor_x and map_geocor_y and are read
                        // only in this branch. A page without a partner therefore keeps its
                        // current coordinates, which are 0 on a new instance, so hasValidPosition
                        // stays false.
                        this.geocor_x = SKUtils.getDBDouble(rs, "map_geocor_x", this.geocor_x);
                        this.geocor_y = SKUtils.getDBDouble(rs, "map_geocor_y", this.geocor_y);

                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Example: ext_code_str "A12" returns "A12". A null or empty ext_code_str with
        /// ext_code_int 0 returns "0".
        /// </summary>
        public string ExternalCodeString
        {

            get
            {
                
                if (!string.IsNullOrEmpty(ext_code_str))
                    return ext_code_str;
                else
                    return ext_code_int.ToString();
            }
        }

        /// <summary>
        /// Both coordinates must be non-zero, so a point such as (0, 9.19) counts as invalid. 0 is
        /// also what a new instance holds when no coordinates were read.
        /// </summary>
        public bool hasValidPosition
        {
            get
            {
                return geocor_x != 0 && geocor_y != 0;
            }
        }

    }
}
