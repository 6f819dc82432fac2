/*
 * Holds one cms_page_template_translation row as properties. The constructor stores the table name
 * in the inherited tableName field, and setFields copies the current row of a DbDataReader into
 * the properties.
 */
using System;
using System.Data.Common;

namespace TaltaDex
{
#region BEAN
	public class Cms_page_template_translation : SKBeanBase, SKBeanInterface
	{
		public int id { get; set; }
		public int cms_page_template_id { get; set; }
		public string lang_id { get; set; }
		public string title { get; set; }
		public string html_template { get; set; }
		public Cms_page_template_translation ()
		{
			this.tableName = "cms_page_template_translation";
		}

		override public void setFields (DbDataReader rs)
		{
			// A null reader leaves every property unchanged. Otherwise each column helper is also
			// given the property's current value.
			if (rs != null) {
				id = SKUtils.getDBInteger(rs, "id",id);
				cms_page_template_id = SKUtils.getDBInteger(rs, "cms_page_template_id",cms_page_template_id);
				lang_id = (String) SKUtils.notNullObject( rs["lang_id"], lang_id );
				title = (String) SKUtils.notNullObject( rs["title"], title );
				html_template = (String) SKUtils.notNullObject( rs["html_template"], html_template );
			}
		}
	};
#endregion BEAN
}
