/*
 * Code-behind that loads the XAML, sets MainLayout from mainLayout, and binds a new
 * AppHomeViewModel.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppHomePage : AppContentPageBase
    {
        public AppHomePage()
        {
            InitializeComponent();
            MainLayout = mainLayout;
            BindingContext = new AppHomeViewModel();
        }
    }
}
