using Xamarin.Forms;
using FormsApp.Core.Command;
using FormsApp.Core.Helpers;
using DorviNor;
using TaltaDex;

namespace FormsApp.Views
{
	public partial class AppPoiCellView : SKViewCell
	{
		/// <summary>
		/// POI cell; layout and bindings live in the matching XAML.
		/// </summary>
		public AppPoiCellView()
		{
			InitializeComponent();
        }
    }
}
