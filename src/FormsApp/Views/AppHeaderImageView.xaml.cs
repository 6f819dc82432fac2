/*
 * ContentView code-behind whose only work is loading the XAML layout.
 */
using Xamarin.Forms;

namespace FormsApp.Views
{
    public partial class AppHeaderImageView : ContentView
    {
        public AppHeaderImageView()
        {
            InitializeComponent();
        }
    }
}
