/*
 * Holds one partner banner row. setFields copies each column of the current reader row into a
 * property, using the column aliases that the select in Com_partner_bannerDAO produces, and that
 * DAO's getItem and getList hand a fresh instance to the shared SKDAOBase readers.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using Xamarin.Forms;

namespace TaltaDex
{
    public class Com_partner_banner : SKBeanBase, SKBeanInterface
    {
        public int id { get; set; }

		public string title { get; set; }

		public string img1 { get; set; }

		public string img2 { get; set; }

		public int duration { get; set; }

		public int rotation_rate { get; set; }

		public string url { get; set; }

		public DateTime date_start { get; set; }

		public DateTime date_end { get; set; }

		public Com_partner_banner()
        {
        }

        /// <summary>
        /// A null reader leaves every property at its default. The string and date columns are cast
        /// directly, so each is expected to hold a non-null value.
        /// </summary>
        public override void setFields(DbDataReader rs)
		{
			if (rs != null)
			{
                        id = rs.GetInt32(rs.GetOrdinal("id"));


                        title = (string)(rs["title"]); 

                        img1 = (string)(rs["img1"]); 

                        img2 = (string)(rs["img2"]); 


                        duration = rs.GetInt32(rs.GetOrdinal("duration"));


                        rotation_rate = rs.GetInt32(rs.GetOrdinal("rotation_rate"));


                        url = (string)(rs["url"]); 


                        date_start = (DateTime)(rs["date_start"]);


                        date_end = (DateTime)(rs["date_end"]);

			}
		}

    }
}
