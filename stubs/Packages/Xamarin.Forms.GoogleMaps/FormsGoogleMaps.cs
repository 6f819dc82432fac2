// Stand-in for Xamarin.Forms.GoogleMaps' Android Init (MainActivity). Nothing to set up: a Map keeps its own state and the
// host shows it.
namespace Xamarin
{
    public static class FormsGoogleMaps
    {
        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle, object platformConfig)
        {
        }
    }
}
