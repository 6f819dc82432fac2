/*
 * ScrollView subclass with no added members, giving the control its own type.
 */
using Xamarin.Forms;

namespace DorviNor
{
	public class GarveVelScrollView : ScrollView
    {
		
		public GarveVelScrollView() : base()
		{
			
		} 
    }
}
