/*
 * ContentView code-behind; the constructor does nothing beyond loading the XAML layout.
 */
using Xamarin.Forms;

namespace FormsApp.Views
{
    public partial class AppFeatureView : ContentView
    {

        public AppFeatureView()
        {
            InitializeComponent();
        }

    }
}
