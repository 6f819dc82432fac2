/*
 * Carries the integer id that identifies one cms_page_template_translation row.
 */
using TaltaDex;

namespace TaltaDex
{
#region PKEY
	public class Cms_page_template_translation_pkey:SKPKeyBase,SKPkeyInterface{
		public int id { get; set; }

		public Cms_page_template_translation_pkey (int id)
		{
			this.id=id;
		}
		public Cms_page_template_translation_pkey ()
		{
		}
	}
#endregion PKEY
}
