/*
 * Code-behind that loads the XAML, sets MainLayout from mainLayout, and binds a new
 * AppPoiDetailViewModel.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppPoiDetailPage : AppContentPageBase
    {
        public AppPoiDetailPage()
        {
            InitializeComponent();
            MainLayout = mainLayout;
            BindingContext = new AppPoiDetailViewModel();
        }
    }
}
