/*
 * Code-behind that loads the XAML and binds a new AppMyBestViewModel.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppMyBestPage : AppContentPageBase
    {
        public AppMyBestPage()
        {
            InitializeComponent();
            BindingContext = new AppMyBestViewModel();
        }
    }
}
