/*
 * Identifies a shlcli row by three values together: the integer cliente and the two double
 * coordinates geocor_x and geocor_y.
 */
using TaltaDex;

namespace TaltaDex
{
#region PKEY
	public class Shlcli_pkey:SKPKeyBase,SKPkeyInterface{
		public int cliente { get; set; }
		public double geocor_x { get; set; }
		public double geocor_y { get; set; }

		public Shlcli_pkey (int cliente, double geocor_x, double geocor_y)
		{
			this.cliente=cliente;
			this.geocor_x=geocor_x;
			this.geocor_y=geocor_y;
		}
		public Shlcli_pkey ()
		{
		}
	}
#endregion PKEY
}
