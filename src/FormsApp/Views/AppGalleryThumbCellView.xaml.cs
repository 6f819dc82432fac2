/*
 * Code-behind for an SKViewCell cell; its constructor only loads the XAML markup that defines it.
 */
using Xamarin.Forms;
using FormsApp.Core.Command;
using DorviNor;
using TaltaDex;

namespace FormsApp.Views
{
    public partial class AppGalleryThumbCellView : SKViewCell
    {
        public AppGalleryThumbCellView()
        {
            InitializeComponent();
        }
    }
}
