/*
 * Code-behind that loads the XAML and binds a new AppNewsDetailViewModel as its context.
 */
using FormsApp.ViewModels;

namespace FormsApp.Pages
{
    public partial class AppNewsDetailPage : AppContentPageBase
    {
        public AppNewsDetailPage()
        {
            InitializeComponent();
            BindingContext = new AppNewsDetailViewModel();
        }
    }
}
