/*
 * Code-behind for an SKViewCell; its constructor only loads the XAML layout.
 */
using Xamarin.Forms;
using FormsApp.Core.Command;
using DorviNor;
using TaltaDex;

namespace FormsApp.Views
{
	public partial class AppPoiCategoryCellView : SKViewCell
	{
		public AppPoiCategoryCellView()
		{
			InitializeComponent();
        }
    }
}
