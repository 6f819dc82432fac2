/*
 * SKViewCell code-behind; the constructor does nothing but load the XAML layout.
 */
using Xamarin.Forms;
using FormsApp.Core.Command;
using DorviNor;
using TaltaDex;

namespace FormsApp.Views
{
	public partial class AppPoiCellView : SKViewCell
	{
		public AppPoiCellView()
		{
			InitializeComponent();
        }
    }
}
