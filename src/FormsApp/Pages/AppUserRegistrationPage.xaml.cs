/*
 * Code-behind that loads the XAML, hands mainLayout to the base as MainLayout, and binds a new
 * AppUserRegistrationViewModel.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppUserRegistrationPage : AppContentPageBase
    {
        public AppUserRegistrationPage()
        {
            InitializeComponent();
            MainLayout = mainLayout;
            BindingContext = new AppUserRegistrationViewModel();
        }
    }
}
