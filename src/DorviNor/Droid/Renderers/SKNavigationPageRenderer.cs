/*
 * Registers the stock AppCompat navigation page renderer for SKNavigationPageBase, adding no
 * behavior of its own.
 */
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(DorviNor.SKNavigationPageBase), typeof(DorviNor.Droid.Renderers.SKNavigationPageRenderer))]

namespace DorviNor.Droid.Renderers
{
    public class SKNavigationPageRenderer : NavigationPageRenderer
    {
    }
}
