/*
 * Holds one row of com_partner_shop_mobile plus a distance that setFields never fills, and defines
 * how shops sort. setFields copies each column from the current reader row, and the copy
 * constructor duplicates every property including distance. CompareTo places shops with an image
 * first, then orders by ascending distance, then by rag_soc. List.Sort or Array.Sort on these
 * beans uses that order.
 */
using System;
using System.Data;
using System.Data.Common;
using TaltaDex;

namespace TaltaDex
{
	/// <summary>
	/// rappresentazione dei dati di una sola tupla sulla tabella com_partner_shop_mobile
	/// </summary>
	public class Com_partner_shop_mobile : SKBeanBase, SKBeanInterface, IComparable
	{
		// ColumnComments:NULL
		public String id { get; set; }
		public String id_gruppo { get; set; }
		public String id_subgruppo { get; set; }
		public String rag_soc { get; set; }
		public String indirizzo { get; set; }
		public String citta { get; set; }
		public String provincia { get; set; }
		public String nazione { get; set; }
		public String piva { get; set; }
		public String telefono { get; set; }
		public String fax { get; set; }
		public String email { get; set; }
		public String cell { get; set; }
		public double latitude { get; set; }
		public double longitude { get; set; }
		public String img1 { get; set; }
		public String img2 { get; set; }
		public String img3 { get; set; }
		public String sarch_key { get; set; }
		public String info { get; set; }
		public String orari { get; set; }
		public String ateco { get; set; }
		public String web { get; set; }
		public String facebook { get; set; }
		public String twitter { get; set; }
		public int priority { get; set; }
		/// <summary>
		/// Not read by setFields, so it keeps its previous value (0.0 on a new bean) until other
		/// code sets it; CompareTo sorts on it.
		/// </summary>
		public double distance { get; set; }
		public String direct_link { get; set; }
		public String direct_link_type { get; set; }

		public Com_partner_shop_mobile()
		{
		}

		/// <summary>
		/// Copies every property one by one, so changing distance on the copy leaves the source
		/// unchanged.
		/// </summary>
		public Com_partner_shop_mobile(Com_partner_shop_mobile shopOriginale)
		{
			id = shopOriginale.id;
			id_gruppo = shopOriginale.id_gruppo;
			id_subgruppo = shopOriginale.id_subgruppo;
			rag_soc = shopOriginale.rag_soc;
			indirizzo = shopOriginale.indirizzo;
			citta = shopOriginale.citta;
			provincia = shopOriginale.provincia;
			nazione = shopOriginale.nazione;
			piva = shopOriginale.piva;
			telefono = shopOriginale.telefono;
			fax = shopOriginale.fax;
			email = shopOriginale.email;
			cell = shopOriginale.cell;
			latitude = shopOriginale.latitude;
			longitude = shopOriginale.longitude;
			img1 = shopOriginale.img1;
			img2 = shopOriginale.img2;
			img3 = shopOriginale.img3;
			sarch_key = shopOriginale.sarch_key;
			info = shopOriginale.info;
			orari = shopOriginale.orari;
			ateco = shopOriginale.ateco;
			web = shopOriginale.web;
			facebook = shopOriginale.facebook;
			twitter = shopOriginale.twitter;
			priority = shopOriginale.priority;
			distance = shopOriginale.distance;
			direct_link = shopOriginale.direct_link;
			direct_link_type = shopOriginale.direct_link_type;
		}

		/// <summary>
		/// The direct casts expect each string column to be non-null and latitude and longitude to
		/// arrive boxed as double. A DBNull or another numeric type makes the cast throw
		/// InvalidCastException. ateco alone goes through getStringValueForColumn.
		/// </summary>
		public override void setFields (DbDataReader rs)
		{
			if (rs != null) {
				this.id = (String)rs["id"];
				this.id_gruppo = (String)rs["id_gruppo"];
				this.id_subgruppo = (String)rs["id_subgruppo"];
				this.rag_soc = (String)rs["rag_soc"];
				this.indirizzo = (String)rs["indirizzo"];
				this.citta = (String)rs["citta"];
				this.provincia = (String)rs["provincia"];
				this.nazione = (String)rs["nazione"];
				this.piva = (String)rs["piva"];
				this.telefono = (String)rs["telefono"];
				this.fax = (String)rs["fax"];
				this.email = (String)rs["email"];
				this.cell = (String)rs["cell"];
				this.latitude = (double)rs["latitude"];
				this.longitude = (double)rs["longitude"];
				this.img1 = (String)rs["img1"];
				this.img2 = (String)rs["img2"];
				this.img3 = (String)rs["img3"];
				this.sarch_key = (String)rs["sarch_key"];
				this.info = (String)rs["info"];
				this.orari = (String)rs["orari"];
				this.ateco = getStringValueForColumn(rs, "ateco");
				this.web = (String)rs["web"];
				this.facebook = (String)rs["facebook"];
				this.twitter = (String)rs["twitter"];
				this.priority = rs.GetInt32(rs.GetOrdinal("priority"));
				this.direct_link = (String)rs["direct_link"];
				this.direct_link_type = (String)rs["direct_link_type"];
			}
		}

		/// <summary>
		/// Example: shop A has img1 at distance 5 and B has none at distance 1, so A sorts first
		/// (-1). If both have images at distance 2, rag_soc decides.
		/// </summary>
		public int CompareTo(Object obj)
		{
			if (obj is Com_partner_shop_mobile)
			{
				Com_partner_shop_mobile shop = (Com_partner_shop_mobile)obj;
				// Null and empty img1 count the same here because both checks use IsNullOrEmpty.
				if (!String.IsNullOrEmpty(img1) && String.IsNullOrEmpty(shop.img1)) {
					return -1;
				}
				if (String.IsNullOrEmpty(img1) && !String.IsNullOrEmpty(shop.img1)) {
					return +1;
				}

				int compare = this.distance.CompareTo(shop.distance);
				if (compare == 0) {
					// String.CompareTo uses the current culture's comparison, so the tie order on
					// rag_soc follows culture rules.
					return this.rag_soc.CompareTo(shop.rag_soc);
				}

				return compare;
			}

			// An object of any other type raises ArgumentException naming both types.
			throw new ArgumentException("Can't compare " + this.GetType().FullName + " with " + obj.GetType().FullName);
		}
	}

	/// <summary>
	/// rappresentazione della chiave primaria sulla tabella com_partner_shop_mobile
	/// </summary>
	public class Com_partner_shop_mobile_pkey : SKPKeyBase, SKPkeyInterface
	{
		public String id { get; set; }

		public Com_partner_shop_mobile_pkey(String id)
		{
			this.id = id;
		}
	}
}
