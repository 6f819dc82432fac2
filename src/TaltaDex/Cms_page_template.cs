/*
 * Holds one cms_page_template row and fills its properties from a database reader.
 */
using System.Data.Common;

namespace TaltaDex
{
	public class Cms_page_template : SKBeanBase, SKBeanInterface
	{
        public int id { get; set; }
        public string title { get; set; }
        public string code { get; set; }
        public bool keyed { get; set; }
        public string html_template { get; set; }
        public string lang_id { get; set; }
        public bool event_enable { get; set; }

		/// <summary>
		///  Costruttore 
		/// </summary>
		public Cms_page_template()
		{
			tableName = "cms_page_template";
		}		
		

		/// <summary>
		/// Each column is read by name, so the reader must supply all seven. The property's current
		/// value is passed to the SKUtils helper as its fallback, so a new instance offers its
		/// defaults.
		/// </summary>
		public override void setFields(DbDataReader rs)   // Vedi NPGSQLDataReader a System.Data.Common.DbDataReader
		{
            if (rs != null)
            {
                this.id = SKUtils.getDBInteger(rs, "id", this.id);
                this.title = (string)SKUtils.notNullObject(rs["title"], this.title);
                this.code = (string)SKUtils.notNullObject(rs["code"], this.code);
                this.keyed = SKUtils.getDBBoolean(rs, "keyed", this.keyed);
                this.html_template = (string)SKUtils.notNullObject(rs["html_template"], this.html_template);
                this.lang_id = (string)SKUtils.notNullObject(rs["lang_id"], this.lang_id);
                this.event_enable = SKUtils.getDBBoolean(rs, "event_enable", this.event_enable);
            }
        }
		
		
	}
}
