/*
 * Code-behind for a ContentView whose constructor only loads its XAML layout.
 */
using Xamarin.Forms;

namespace FormsApp.Views
{
    public partial class AppFeatureAsimmetricView : ContentView
    {
        public AppFeatureAsimmetricView()
        {
            InitializeComponent();
        }
    }
}
