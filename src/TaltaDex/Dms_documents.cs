/*
 * Holds one row of the dms_documents table as a keyed bag of values: each property reads from and
 * writes to the base class store under a string key rather than a backing field. Both constructors
 * end by setting tableName, so an instance built empty and one built from a dictionary of database
 * values name the same table. copyValue moves all twenty-one properties from another instance of
 * the same type, one key at a time, through the same getters and setters.
 */
using System;
using System.Collections.Generic;

namespace TaltaDex
{
	/// <summary>
	/// Has no fields of its own; every value lives in the inherited store, so anything that fills
	/// that store by key also changes what these properties return.
	/// </summary>
	public class Dms_documents: SKDictionaryBean, SKBeanInterface
	{
		/// <summary>
		/// Integer properties pass 0 as the second argument of getIntegerForKey, string properties
		/// pass an empty string, and booleans pass false.
		/// </summary>
		public int id {
			get { return getIntegerForKey("id", 0); }
			set { setObject("id", value); }
		}
		
		public String title {
			get { return getStringForKey("title", ""); }
			set { setObject("title", value); }
		}
		
		/// <summary>
		/// Nullable date: null is passed as the second argument of getDateTimeForKey, so this
		/// property can hold "no date".
		/// </summary>
		public DateTime? issue_date {
			get { return getDateTimeForKey("issue_date", null); }
			set { setObject("issue_date", value); }
		}
		
		public int publishier_id {
			get { return getIntegerForKey("publishier_id", 0); }
			set { setObject("publishier_id", value); }
		}
		
		public int type_id {
			get { return getIntegerForKey("type_id", 0); }
			set { setObject("type_id", value); }
		}
		
		/// <summary>
		/// The property name differs from its store key: reads and writes use the key "abstract",
		/// so a value stored under "abstract" appears here and nothing is ever stored under
		/// "doc_abstract".
		/// </summary>
		public String doc_abstract {
			get { return getStringForKey("abstract", ""); }
			set { setObject("abstract", value); }
		}
		
		public String description {
			get { return getStringForKey("description", ""); }
			set { setObject("description", value); }
		}
		
		public int doc_up {
			get { return getIntegerForKey("doc_up", 0); }
			set { setObject("doc_up", value); }
		}
		
		public int sortby {
			get { return getIntegerForKey("sortby", 0); }
			set { setObject("sortby", value); }
		}
		
		public String user {
			get { return getStringForKey("user", ""); }
			set { setObject("user", value); }
		}
		
		public String session {
			get { return getStringForKey("session", ""); }
			set { setObject("session", value); }
		}
		
		public int doc_version {
			get { return getIntegerForKey("doc_version", 0); }
			set { setObject("doc_version", value); }
		}
		
		public DateTime? doc_date {
			get { return getDateTimeForKey("doc_date", null); }
			set { setObject("doc_date", value); }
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
		
		public int tree_id {
			get { return getIntegerForKey("tree_id", 0); }
			set { setObject("tree_id", value); }
		}
		
		public String tags {
			get { return getStringForKey("tags", ""); }
			set { setObject("tags", value); }
		}
		
		public int last_link {
			get { return getIntegerForKey("last_link", 0); }
			set { setObject("last_link", value); }
		}
		
		public bool obsolete {
			get { return getBooleanForKey("obsolete", false); }
			set { setObject("obsolete", value); }
		}

		
		/// <summary>
		/// An empty record; only the table name is set.
		/// </summary>
		public Dms_documents()
		{
			Dms_documentsInit();
		}
		
		/// <summary>
		/// The base constructor runs before this body, so the database values and optional key
		/// prefix are taken in first and the table name is set after them.
		/// </summary>
		public Dms_documents (Dictionary<string, object> dbValues, string prefix = ""): base(dbValues, prefix)
		{
			Dms_documentsInit ();
		}
		
		protected void Dms_documentsInit()
		{
			//Nome da tabela
			tableName="dms_documents";
		}

		/// <summary>
		/// The cast below throws InvalidCastException for any other bean type; a null argument gets
		/// past the cast and then throws NullReferenceException on the first property read.
		/// </summary>
		public override void copyValue (SKBeanInterface copy)
		{
			// Each assignment below goes through a getter and a setter, so the values copied are
			// whatever the getters return for their keys.
			Dms_documents tempCast= (Dms_documents)copy;
			this.id = tempCast.id;
			this.title = tempCast.title;
			this.issue_date = tempCast.issue_date;
			this.publishier_id = tempCast.publishier_id;
			this.type_id = tempCast.type_id;
			this.doc_abstract = tempCast.doc_abstract;
			this.description = tempCast.description;
			this.doc_up = tempCast.doc_up;
			this.sortby = tempCast.sortby;
			this.user = tempCast.user;
			this.session = tempCast.session;
			this.doc_version = tempCast.doc_version;
			this.doc_date = tempCast.doc_date;
			this.deleted = tempCast.deleted;
			this.d_user = tempCast.d_user;
			this.d_session = tempCast.d_session;
			this.d_time = tempCast.d_time;
			this.tree_id = tempCast.tree_id;
			this.tags = tempCast.tags;
			this.last_link = tempCast.last_link;
			this.obsolete = tempCast.obsolete;

		}


	}
}
