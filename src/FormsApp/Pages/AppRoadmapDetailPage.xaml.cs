/*
 * Code-behind that loads the XAML, hands mainLayout to the base as MainLayout, and binds a new
 * AppRoadmapDetailViewModel.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppRoadmapDetailPage : AppContentPageBase
    {
        public AppRoadmapDetailPage()
        {
            InitializeComponent();
            MainLayout = mainLayout;
            BindingContext = new AppRoadmapDetailViewModel();
        }
    }
}
