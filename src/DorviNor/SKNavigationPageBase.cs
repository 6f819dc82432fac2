using TaltaDex;
using Xamarin.Forms;

namespace DorviNor
{
	/// <summary>
	/// Navigation page whose back button and appearing events are routed to the app's navigation
	/// service and the root page's view model.
	/// </summary>
	public class SKNavigationPageBase : NavigationPage
	{
		public SKNavigationPageBase ()
		{
		}

		public SKNavigationPageBase (Xamarin.Forms.Page root)
			: base (root)
		{
		}

		/// <summary>
		/// Always consumes the back press by returning true, so the navigation service decides what
		/// happens. The cast throws if the app singleton is not a GarveVelSingleton.
		/// </summary>
		protected override bool OnBackButtonPressed ()
		{
			var singleton = (GarveVelSingleton)SKAppSingletonBase.Instance;

			singleton.NavigationService.GoBack ();
			return true;
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();

			if (BindingContext is SKPageViewModel) {
				((SKPageViewModel)BindingContext).OnAppearing ();
			}
		}
	}
}
