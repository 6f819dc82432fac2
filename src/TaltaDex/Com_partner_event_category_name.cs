/*
 * setFields overwrites the four properties from the reader's current row, so one bean can be
 * filled again from a later row. The pkey class carries only id.
 */
using System;
using System.Data.Common;

namespace TaltaDex
{
	/// <summary>
	/// One row of com_partner_event_category_name. Null columns keep the current values.
	/// </summary>
	public class Com_partner_event_category_name : SKBeanBase, SKBeanInterface
	{
        public int id { get; set; }
        public string title { get; set; }
        public int sortby { get; set; }
        public bool keyed { get; set; }

		public Com_partner_event_category_name()
		{
			tableName = "com_partner_event_category_name";
		}

		public override void setFields(DbDataReader rs)
		{
            // A null reader leaves every property unchanged.
            if (rs != null)
            {
                this.id = SKUtils.getDBInteger(rs, "id", this.id);
                // Only title goes through notNullObject and a cast; the others use the typed
                // helpers.
                this.title = (string)SKUtils.notNullObject(rs["title"], this.title);
                this.sortby = SKUtils.getDBInteger(rs, "sortby", this.sortby);
                this.keyed = SKUtils.getDBBoolean(rs, "keyed", this.keyed);
            }
        }
	}

	/// <summary>
	/// Primary key of com_partner_event_category_name.
	/// </summary>
	public class Com_partner_event_category_name_pkey : SKPKeyBase, SKPkeyInterface
	{
		public int id { get; set; }

		public Com_partner_event_category_name_pkey()
		{
		}

		public Com_partner_event_category_name_pkey(int id)
		{
			this.id = id;
		}
	}
}
