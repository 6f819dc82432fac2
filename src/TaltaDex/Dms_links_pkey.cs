/*
 * Holds the id that Dms_linksDAO.getItem puts into its where filter.
 */
namespace TaltaDex
{
	public class Dms_links_pkey: SKPKeyBase, SKPkeyInterface
	{
		public int id{ get; set; }
		public Dms_links_pkey ()
		{
		}

		public Dms_links_pkey (int id)
		{
			this.id=id;
		}


	}
}
