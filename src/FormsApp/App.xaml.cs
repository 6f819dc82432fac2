/*
 * Builds the app's startup state in the constructor. It initializes localization with the global
 * language list and default, creates a white-text navigation page, binds the shared singleton to
 * it, pushes the splash page and makes that navigation page the root.
 */
using Xamarin.Forms;
using FormsApp.Pages;
using TaltaDex;
using DorviNor;
using System.Threading.Tasks;

namespace FormsApp
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
			SKLocalization.initSharedInstance(null, Global.AvailableLangs, Global.DefaultLang, false, true);
			GarveVelLabel.HasNewBehaviour = true;
            
			SKNavigationPageBase Navigation = new SKNavigationPageBase() { BarTextColor = Color.White};

            var appSingleton = AppSingleton.initSharedInstance(Navigation);
            // Lets the navigation service push a page type that is already on the stack.
            appSingleton.NavigationService.AllowDuplicatesInNavigation = true;
			
			
			// The splash page is pushed before the navigation page becomes MainPage, so it is the
			// first page shown.
			appSingleton.NavigationService.Navigate<SplashPage>(null);
            MainPage = Navigation;
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
		private Task<string> lastTask;
	}
}
