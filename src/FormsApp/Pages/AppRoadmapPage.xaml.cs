/*
 * Code-behind that loads the XAML and binds a new AppRoadmapViewModel.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppRoadmapPage : AppContentPageBase
    {
        public AppRoadmapPage()
        {
            InitializeComponent();
            BindingContext = new AppRoadmapViewModel();
        }
    }
}
