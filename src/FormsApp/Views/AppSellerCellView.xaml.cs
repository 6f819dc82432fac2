/*
 * SKViewCell code-behind with no behavior beyond loading the XAML layout in its constructor.
 */
using com.braratro.lorvelor.Models;
using FormsApp.Core.Command;
using TaltaDex;
using DorviNor;
using Xamarin.Forms;

namespace FormsApp.Views
{
	public partial class AppSellerCellView : SKViewCell
	{
		public AppSellerCellView()
		{
			InitializeComponent();
		}
	}
}
