/*
 * Code-behind for an SKViewCell; construction only loads the layout declared in XAML.
 */
using Xamarin.Forms;
using FormsApp.Core.Command;
using DorviNor;
using TaltaDex;

namespace FormsApp.Views
{
    public partial class AppRoadmapCellView : SKViewCell
    {
        public AppRoadmapCellView()
        {
            InitializeComponent();
        }
    }
}
