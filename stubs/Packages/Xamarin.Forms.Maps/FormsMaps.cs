// Stand-in for Xamarin.Forms.Maps (not served here): only its Android Init is called (MainActivity); the app's maps are
// Xamarin.Forms.GoogleMaps ones. Nothing to set up: there is no native map here.
namespace Xamarin
{
    public static class FormsMaps
    {
        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
        }
    }
}
