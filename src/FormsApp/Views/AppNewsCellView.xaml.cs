/*
 * Code-behind for an SKViewCell; the constructor only loads the XAML-declared layout and adds no
 * behavior.
 */
using Xamarin.Forms;
using FormsApp.Core.Command;
using DorviNor;
using TaltaDex;
using com.braratro.lorvelor.Models;

namespace FormsApp.Views
{
    public partial class AppNewsCellView : SKViewCell
    {
        public AppNewsCellView()
        {
            InitializeComponent();
        }
    }
}
