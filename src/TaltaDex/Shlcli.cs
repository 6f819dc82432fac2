/*
 * Maps one shlcli row onto properties. The constructor stores the table name in the inherited
 * tableName field. setFields copies the current DbDataReader row in, reading integers and doubles
 * through typed SKUtils getters and strings and the date through notNullObject with a cast. Each
 * read passes the property's present value along with the column, and a null reader changes
 * nothing.
 */
using System;
using System.Data.Common;

namespace TaltaDex
{
#region BEAN
	public class Shlcli : SKBeanBase, SKBeanInterface
	{
		public int cliente { get; set; }
		public string rag_soc { get; set; }
		public double geocor_x { get; set; }
		public double geocor_y { get; set; }
		public string indirizzo { get; set; }
		public string localita { get; set; }
		public string provincia { get; set; }
		public string cap { get; set; }
		public string nazione { get; set; }
		public string agente { get; set; }
		public int verificato { get; set; }
		public string ddtfat { get; set; }
		public string zona { get; set; }
		public DateTime? ultimo_agg { get; set; }
		public Shlcli ()
		{
			this.tableName = "shlcli";
		}

		override public void setFields (DbDataReader rs)
		{
			if (rs != null) {
				cliente = SKUtils.getDBInteger(rs, "cliente",cliente);
				rag_soc = (String) SKUtils.notNullObject( rs["rag_soc"], rag_soc );
				geocor_x = SKUtils.getDBDouble(rs, "geocor_x",geocor_x);
				geocor_y = SKUtils.getDBDouble(rs, "geocor_y",geocor_y);
				indirizzo = (String) SKUtils.notNullObject( rs["indirizzo"], indirizzo );
				localita = (String) SKUtils.notNullObject( rs["localita"], localita );
				provincia = (String) SKUtils.notNullObject( rs["provincia"], provincia );
				cap = (String) SKUtils.notNullObject( rs["cap"], cap );
				nazione = (String) SKUtils.notNullObject( rs["nazione"], nazione );
				agente = (String) SKUtils.notNullObject( rs["agente"], agente );
				verificato = SKUtils.getDBInteger(rs, "verificato",verificato);
				ddtfat = (String) SKUtils.notNullObject( rs["ddtfat"], ddtfat );
				zona = (String) SKUtils.notNullObject( rs["zona"], zona );
				// ultimo_agg is nullable, so the cast to DateTime? accepts both a boxed DateTime
				// and a null result.
				ultimo_agg = (DateTime?) SKUtils.notNullObject( rs["ultimo_agg"], ultimo_agg );
			}
		}
	};
#endregion BEAN
}
