/*
 * Code-behind that loads the XAML and binds a new AppUserAccessViewModel as its context.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppUserAccessPage : AppContentPageBase
    {
        public AppUserAccessPage()
        {
            InitializeComponent();
            BindingContext = new AppUserAccessViewModel();
        }
    }
}
