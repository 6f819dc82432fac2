/*
 * Holds one row of the dms_links table, each property stored in the base class's key/value store
 * under a key equal to its own name. Both constructors set tableName to dms_links, which
 * Dms_linksDAO reads back through getTableName when it inserts, updates or deletes a row.
 * copyValue copies all thirteen properties from another Dms_links.
 */
using System;
using System.Collections.Generic;

namespace TaltaDex
{
	public class Dms_links: SKDictionaryBean, SKBeanInterface
	{
		public int id {
			get { return getIntegerForKey("id", 0); }
			set { setObject("id", value); }
		}
		
		/// <summary>
		/// Plain integer; only the number is kept, not a reference to any other object.
		/// </summary>
		public int document_id {
			get { return getIntegerForKey("document_id", 0); }
			set { setObject("document_id", value); }
		}
		
		public String path {
			get { return getStringForKey("path", ""); }
			set { setObject("path", value); }
		}
		
		public int doc_version {
			get { return getIntegerForKey("doc_version", 0); }
			set { setObject("doc_version", value); }
		}
		
		/// <summary>
		/// Null means no date; Dms_linksDAO passes this value to SKUtils.dateTimeToSQL when writing
		/// it.
		/// </summary>
		public DateTime? link_date {
			get { return getDateTimeForKey("link_date", null); }
			set { setObject("link_date", value); }
		}
		
		public String original_name {
			get { return getStringForKey("original_name", ""); }
			set { setObject("original_name", value); }
		}
		
		public String user {
			get { return getStringForKey("user", ""); }
			set { setObject("user", value); }
		}
		
		public String session {
			get { return getStringForKey("session", ""); }
			set { setObject("session", value); }
		}
		
		public bool deleted {
			get { return getBooleanForKey("deleted", false); }
			set { setObject("deleted", value); }
		}
		
		public String d_user {
			get { return getStringForKey("d_user", ""); }
			set { setObject("d_user", value); }
		}
		
		public String d_session {
			get { return getStringForKey("d_session", ""); }
			set { setObject("d_session", value); }
		}
		
		public DateTime? d_time {
			get { return getDateTimeForKey("d_time", null); }
			set { setObject("d_time", value); }
		}
		
		public String path_prefix {
			get { return getStringForKey("path_prefix", ""); }
			set { setObject("path_prefix", value); }
		}

		
		public Dms_links()
		{
			Dms_linksInit();
		}
		
		/// <summary>
		/// The base constructor takes in the database values and optional key prefix before the
		/// table name is set here.
		/// </summary>
		public Dms_links (Dictionary<string, object> dbValues, string prefix = ""): base(dbValues, prefix)
		{
			Dms_linksInit ();
		}
		
		protected void Dms_linksInit()
		{
			//Nome da tabela
			tableName="dms_links";
		}

		/// <summary>
		/// Casting to Dms_links throws InvalidCastException for any other bean type; a null
		/// argument throws NullReferenceException on the first read below.
		/// </summary>
		public override void copyValue (SKBeanInterface copy)
		{
			Dms_links tempCast= (Dms_links)copy;
			this.id = tempCast.id;
			this.document_id = tempCast.document_id;
			this.path = tempCast.path;
			this.doc_version = tempCast.doc_version;
			this.link_date = tempCast.link_date;
			this.original_name = tempCast.original_name;
			this.user = tempCast.user;
			this.session = tempCast.session;
			this.deleted = tempCast.deleted;
			this.d_user = tempCast.d_user;
			this.d_session = tempCast.d_session;
			this.d_time = tempCast.d_time;
			this.path_prefix = tempCast.path_prefix;

		}


	}
}
