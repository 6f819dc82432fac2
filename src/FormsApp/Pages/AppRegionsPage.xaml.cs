/*
 * Code-behind that loads the XAML and binds a new AppRegionsViewModel.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppRegionsPage : AppContentPageBase
    {
        public AppRegionsPage()
        {
            InitializeComponent();
            BindingContext = new AppRegionsViewModel();
        }
    }
}
