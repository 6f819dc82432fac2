/*
 * Code-behind for an SKViewCell; the constructor just loads the layout declared in XAML.
 */
using Xamarin.Forms;
using FormsApp.Core.Command;
using DorviNor;
using TaltaDex;

namespace FormsApp.Views
{
	public partial class AppDocumentImageView : SKViewCell
	{
		public AppDocumentImageView()
		{
			InitializeComponent();
        }
    }
}
