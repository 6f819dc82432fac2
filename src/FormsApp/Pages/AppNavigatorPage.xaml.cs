/*
 * Code-behind that loads the XAML and binds a new AppNavigatorViewModel as its context.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppNavigatorPage : AppContentPageBase
    {
        public AppNavigatorPage()
        {
            InitializeComponent();
            BindingContext = new AppNavigatorViewModel();
        }
    }
}
