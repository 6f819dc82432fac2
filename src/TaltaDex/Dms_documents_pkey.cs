/*
 * Holds the integer id used as the key of a dms_documents row.
 */
namespace TaltaDex
{
	public class Dms_documents_pkey: SKPKeyBase, SKPkeyInterface
	{
		public int id{ get; set; }
		public Dms_documents_pkey ()
		{
		}

		public Dms_documents_pkey (int id)
		{
			this.id=id;
		}


	}
}
