
/*
 * Carries the integer id that identifies one cms_menu row.
 */
namespace TaltaDex
{
    public class Cms_menu_pkey : SKPKeyBase, SKPkeyInterface
    {
		public int id{ get; set; }

		public Cms_menu_pkey()
        {
        }

        public Cms_menu_pkey(int id)
        {
			this.id = id;
        }
    }
}
