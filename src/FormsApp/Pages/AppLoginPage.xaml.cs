/*
 * Code-behind that loads the XAML and binds a new AppLoginViewModel.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppLoginPage : AppContentPageBase
    {
        public AppLoginPage()
        {
            InitializeComponent();
            BindingContext = new AppLoginViewModel();
        }
    }
}
