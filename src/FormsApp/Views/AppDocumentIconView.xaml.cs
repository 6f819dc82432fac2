/*
 * Code-behind for an SKViewCell whose constructor only loads the XAML-defined layout.
 */
using Xamarin.Forms;
using FormsApp.Core.Command;
using DorviNor;
using TaltaDex;

namespace FormsApp.Views
{
	public partial class AppDocumentIconView : SKViewCell
	{

		public AppDocumentIconView()
		{
			InitializeComponent();
        }
    }
}
