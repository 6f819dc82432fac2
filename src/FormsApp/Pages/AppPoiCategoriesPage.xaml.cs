/*
 * Code-behind that loads the XAML and binds a new AppPoiCategoriesViewModel as its context.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppPoiCategoriesPage : AppContentPageBase
    {
        public AppPoiCategoriesPage()
        {
            InitializeComponent();
            BindingContext = new AppPoiCategoriesViewModel();
        }
    }
}
