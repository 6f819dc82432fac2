/*
 * Code-behind that loads the XAML, hands mainLayout to the base as MainLayout, and binds a new
 * AppBomDocumentViewModel.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppBomDocumentPage : AppContentPageBase
    {
        public AppBomDocumentPage()
        {
            InitializeComponent();
            MainLayout = mainLayout;
            BindingContext = new AppBomDocumentViewModel();
        }
    }
}
