/*
 * Code-behind that loads the XAML, hands mainLayout to the base as MainLayout, and binds a new
 * AppRouteDetailViewModel.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppRouteDetailPage : AppContentPageBase
    {
        public AppRouteDetailPage()
        {
            InitializeComponent();
            MainLayout = mainLayout;
            BindingContext = new AppRouteDetailViewModel();
        }
    }
}
