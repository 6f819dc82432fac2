/*
 * Code-behind for an SKViewCell whose constructor only loads its XAML layout.
 */
using Xamarin.Forms;
using FormsApp.Core.Command;
using DorviNor;
using TaltaDex;

namespace FormsApp.Views
{
	public partial class AppRegionCellView : SKViewCell
	{
		public AppRegionCellView()
		{
			InitializeComponent();
        }
    }
}
