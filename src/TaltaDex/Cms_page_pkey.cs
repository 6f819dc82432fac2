
/*
 * Carries the integer id that identifies one cms_page row.
 */
namespace TaltaDex
{
    public class Cms_page_pkey : SKPKeyBase, SKPkeyInterface
    {
		public int id{ get; set; }

		public Cms_page_pkey()
        {
        }

        public Cms_page_pkey(int id)
        {
			this.id = id;
        }
    }
}
