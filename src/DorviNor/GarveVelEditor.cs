/*
 * Editor subclass with no added members, giving the control its own type.
 */
using Xamarin.Forms;

namespace DorviNor
{
	public class GarveVelEditor : Editor
	{

		


		public GarveVelEditor() : base()
		{
			
		}
	}
}
