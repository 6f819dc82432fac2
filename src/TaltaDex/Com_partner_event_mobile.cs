/*
 * Holds one event row read column by column in setFields. Each value falls back to the property's
 * current value, so repeated calls layer rows onto the same bean. Strings go through notNullObject
 * and a cast, while numbers, flags and dates use typed SKUtils readers. The pkey class holds only
 * id.
 */
using System;
using System.Data.Common;

namespace TaltaDex
{
	/// <summary>
	/// One row of com_partner_event_mobile. Null columns keep the current values.
	/// </summary>
	public class Com_partner_event_mobile : SKBeanBase, SKBeanInterface
	{
        public int id { get; set; }
        public string cate01 { get; set; }
        public string cate02 { get; set; }
        public string title { get; set; }
        public string subtitle { get; set; }
        public string content_1 { get; set; }
        /// <summary>
        /// Date fields are nullable, so a new bean holds null until a row supplies a value.
        /// </summary>
        public DateTime? date_start { get; set; }
        public DateTime? date_end { get; set; }
        /// <summary>
        /// Time fields are DateTime? too and are read with getDBDate like the dates, so a time
        /// comes back as a full DateTime value.
        /// </summary>
        public DateTime? time_start { get; set; }
        public DateTime? time_end { get; set; }
        public string image_1 { get; set; }
        public string image_2 { get; set; }
        public string image_3 { get; set; }
        public string search_key { get; set; }
        public bool sticky { get; set; }
        public int sortby { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string region { get; set; }
        public string state { get; set; }
        public string cap { get; set; }
        public string country { get; set; }
        public string web { get; set; }
        public string email { get; set; }
        public string mobile { get; set; }
        public string fax { get; set; }
        public string phone { get; set; }
        /// <summary>
        /// Latitude and longitude default to 0 rather than null. A new bean reads 0, 0 until a row
        /// sets them.
        /// </summary>
        public double latitude { get; set; }
        public double longitude { get; set; }
        public DateTime? date_start_publication { get; set; }
        public DateTime? time_start_publication { get; set; }
        public DateTime? deadline { get; set; }
        /// <summary>
        /// Read with getDBBoolean like sticky, so it starts false on a new bean.
        /// </summary>
        public bool disable_date_view { get; set; }
        public string facebook { get; set; }
        public string twitter { get; set; }

		public Com_partner_event_mobile()
		{
			// Gives getTableName its value. Without it, the bean reports a null table name.
			tableName = "com_partner_event_mobile";
		}

		public override void setFields(DbDataReader rs)
		{
            // A null reader leaves all 35 properties as they were.
            if (rs != null)
            {
                this.id = SKUtils.getDBInteger(rs, "id", this.id);
                // The cast assumes the column holds text or null. Any other type throws
                // InvalidCastException on this line.
                this.cate01 = (string)SKUtils.notNullObject(rs["cate01"], this.cate01);
                this.cate02 = (string)SKUtils.notNullObject(rs["cate02"], this.cate02);
                this.title = (string)SKUtils.notNullObject(rs["title"], this.title);
                this.subtitle = (string)SKUtils.notNullObject(rs["subtitle"], this.subtitle);
                this.content_1 = (string)SKUtils.notNullObject(rs["content_1"], this.content_1);
                // getDBDate gets the current value as its fallback, so an earlier date survives a
                // null column.
                this.date_start = SKUtils.getDBDate(rs, "date_start", this.date_start);
                this.date_end = SKUtils.getDBDate(rs, "date_end", this.date_end);
                this.time_start = SKUtils.getDBDate(rs, "time_start", this.time_start);
                this.time_end = SKUtils.getDBDate(rs, "time_end", this.time_end);
                this.image_1 = (string)SKUtils.notNullObject(rs["image_1"], this.image_1);
                this.image_2 = (string)SKUtils.notNullObject(rs["image_2"], this.image_2);
                this.image_3 = (string)SKUtils.notNullObject(rs["image_3"], this.image_3);
                this.search_key = (string)SKUtils.notNullObject(rs["search_key"], this.search_key);
                this.sticky = SKUtils.getDBBoolean(rs, "sticky", this.sticky);
                this.sortby = SKUtils.getDBInteger(rs, "sortby", this.sortby);
                this.name = (string)SKUtils.notNullObject(rs["name"], this.name);
                this.address = (string)SKUtils.notNullObject(rs["address"], this.address);
                this.city = (string)SKUtils.notNullObject(rs["city"], this.city);
                this.region = (string)SKUtils.notNullObject(rs["region"], this.region);
                this.state = (string)SKUtils.notNullObject(rs["state"], this.state);
                this.cap = (string)SKUtils.notNullObject(rs["cap"], this.cap);
                this.country = (string)SKUtils.notNullObject(rs["country"], this.country);
                this.web = (string)SKUtils.notNullObject(rs["web"], this.web);
                this.email = (string)SKUtils.notNullObject(rs["email"], this.email);
                this.mobile = (string)SKUtils.notNullObject(rs["mobile"], this.mobile);
                this.fax = (string)SKUtils.notNullObject(rs["fax"], this.fax);
                this.phone = (string)SKUtils.notNullObject(rs["phone"], this.phone);
                // Typed double reader. The current value is kept when the column is null, so 0
                // stays 0 on a new bean.
                this.latitude = SKUtils.getDBDouble(rs, "latitude", this.latitude);
                this.longitude = SKUtils.getDBDouble(rs, "longitude", this.longitude);
                this.date_start_publication = SKUtils.getDBDate(rs, "date_start_publication", this.date_start_publication);
                this.time_start_publication = SKUtils.getDBDate(rs, "time_start_publication", this.time_start_publication);
                // Read with getDBDate like the other dates, so a null column keeps the current
                // deadline.
                this.deadline = SKUtils.getDBDate(rs, "deadline", this.deadline);
                this.disable_date_view = SKUtils.getDBBoolean(rs, "disable_date_view", this.disable_date_view);
                this.facebook = (string)SKUtils.notNullObject(rs["facebook"], this.facebook);
                this.twitter = (string)SKUtils.notNullObject(rs["twitter"], this.twitter);
            }
        }
	}

	/// <summary>
	/// Primary key of com_partner_event_mobile.
	/// </summary>
	public class Com_partner_event_mobile_pkey : SKPKeyBase, SKPkeyInterface
	{
		public int id { get; set; }

		public Com_partner_event_mobile_pkey()
		{
		}

		/// <summary>
		/// The id-only key. The parameterless form leaves it at 0.
		/// </summary>
		public Com_partner_event_mobile_pkey(int id)
		{
			this.id = id;
		}
	}
}
