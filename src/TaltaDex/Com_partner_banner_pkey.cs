/*
 * Carries the single integer key that getItem turns into an id filter.
 */
namespace TaltaDex
{
    public class Com_partner_banner_pkey: SKPKeyBase, SKPkeyInterface
    {
        public int id { get; set; }

		public Com_partner_banner_pkey (
                      int id
		)
        {
			this.id = id;
		}
    }

}
