/*
 * Code-behind for an SKViewCell; the constructor only loads the XAML layout.
 */
using Xamarin.Forms;
using com.braratro.lorvelor.Models;
using DorviNor;
using TaltaDex;

namespace FormsApp.Views
{
	public partial class AppStopCellView : SKViewCell
	{
		public AppStopCellView()
		{
			InitializeComponent();
		}
	}
}
