/*
 * App-wide singleton that adds a navigation service bound to the main navigation page given at
 * construction.
 */
using TaltaDex;
using Xamarin.Forms;

namespace DorviNor
{
	public class GarveVelSingleton : SKAppSingletonBase
	{
		public INavigationService NavigationService{ get; protected set; }


		public GarveVelSingleton (SKAppSettings settings, NavigationPage mainNavigationPage) : base (settings)
		{
			NavigationService = new GarveVelNavigationService (mainNavigationPage);
		}
	}
}
