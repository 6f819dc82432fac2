using Android.OS;
using Android.Views;
using Android.App;
using Android.Widget;
using Android.Content;
using Android.Views.InputMethods;
using Xamarin.Forms.Platform.Android;
using FormsApp;
using Android;

namespace TaltaDex
{
    /// <summary>
    /// Empty controller base for detail screens.
    /// </summary>
    public class DetailControllerBase : ControllerBase, DetailControllerInterface
    {
        public DetailControllerBase()
        {
        }


    }
}
