
/*
 * Carries the integer id that identifies one cms_page_template row.
 */
namespace TaltaDex
{
    public class Cms_page_template_pkey : SKPKeyBase, SKPkeyInterface
    {
		public int id{ get; set; }

		public Cms_page_template_pkey()
        {
        }

        public Cms_page_template_pkey(int id)
        {
			this.id = id;
        }
    }
}
