/*
 * Code-behind that loads the XAML and binds a new AppSplashViewModel.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class SplashPage : AppContentPageBase
    {
        public SplashPage()
        {
            InitializeComponent();
            BindingContext = new AppSplashViewModel();
        }
    }
}
