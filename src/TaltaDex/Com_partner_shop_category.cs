/*
 * Holds one row of com_partner_shop_category. setFields fills the bean from the current row of a
 * DbDataReader, casting the string columns directly and reading the two int columns with GetInt32.
 * The key class pairs id with category_id, the two values the DAO's getItem filters on.
 */
using System;
using System.Data;
using System.Data.Common;
using TaltaDex;

namespace TaltaDex
{
	/// <summary>
	/// rappresentazione dei dati di una sola tupla sulla tabella com_partner_shop_category
	/// </summary>
	public class Com_partner_shop_category : SKBeanBase, SKBeanInterface
	{
		// ColumnComments:NULL
		public String id { get; set; }
		public String title { get; set; }
		public int category_id { get; set; }
		public String image { get; set; }
		public int sortby { get; set; }

		public Com_partner_shop_category()
		{
		}

		public override void setFields (DbDataReader rs)
		{
			// With a null reader nothing is set and the bean keeps its previous values.
			if (rs != null) {
				this.id = (String)rs["id"];
				this.title = (String)rs["title"];
				this.category_id = rs.GetInt32(rs.GetOrdinal("category_id"));
				this.image = (String)rs["image"];
				this.sortby = rs.GetInt32(rs.GetOrdinal("sortby"));
			}
		}
	}

	/// <summary>
	/// rappresentazione della chiave primaria sulla tabella com_partner_shop_category
	/// </summary>
	public class Com_partner_shop_category_pkey : SKPKeyBase, SKPkeyInterface
	{
		public String id { get; set; }
		public int category_id { get; set; }

		public Com_partner_shop_category_pkey(String id, int category_id)
		{
			this.id = id;
			this.category_id = category_id;
		}
	}
}
