using System;
using System.Data;
using System.Data.Common;
using TaltaDex;

namespace TaltaDex
{
	/// <summary>
	/// rappresentazione dei dati di una sola tupla sulla tabella com_partner_shop_category_name
	/// </summary>
	public class Com_partner_shop_category_name : SKBeanBase, SKBeanInterface
	{
		// ColumnComments:NULL
		public int id { get; set; }
		public String title { get; set; }
		public int sortby { get; set; }
		public Boolean keyed { get; set; }
		public String image { get; set; }

		public Com_partner_shop_category_name()
		{
		}

		public override void setFields (DbDataReader rs)
		{
			if (rs != null) {
				this.id = rs.GetInt32(rs.GetOrdinal("id"));
				this.title = (String)rs["title"];
				this.sortby = rs.GetInt32(rs.GetOrdinal("sortby"));
				// keyed is stored as an integer; any non-zero value reads as true.
				this.keyed = Convert.ToBoolean(rs.GetInt32(rs.GetOrdinal("keyed")));
				this.image = (String)rs["image"];
			}
		}
	}

	/// <summary>
	/// rappresentazione della chiave primaria sulla tabella com_partner_shop_category_name
	/// </summary>
	public class Com_partner_shop_category_name_pkey : SKPKeyBase, SKPkeyInterface
	{
		public int id { get; set; }

		public Com_partner_shop_category_name_pkey(int id)
		{
			this.id = id;
		}
	}
}
