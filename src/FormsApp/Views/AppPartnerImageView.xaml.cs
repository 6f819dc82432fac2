/*
 * SKViewCell code-behind whose constructor just loads its XAML layout.
 */
using Xamarin.Forms;
using FormsApp.Core.Command;
using DorviNor;
using TaltaDex;

namespace FormsApp.Views
{
	public partial class AppPartnerImageView : SKViewCell
	{
		public AppPartnerImageView()
		{
			InitializeComponent();
        }
    }
}
