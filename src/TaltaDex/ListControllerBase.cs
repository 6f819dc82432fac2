using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Graphics;
using Java.Interop;
using Xamarin.Forms.Platform.Android;
using FormsApp;
using Android;

namespace TaltaDex
{
    /// <summary>
    /// Empty controller base for list screens.
    /// </summary>
    public class ListControllerBase : ControllerBase, ListControllerInterface
    {

        public ListControllerBase()
        {
        }
    }
}
