// Stand-in for the Android host (plain): intents, dialog clicks, memory levels, permission results and the manifest's
// names, activity settings.
namespace Android.Content
{
    public partial class Intent : Java.Lang.Object
    {
        public Intent() { }
        public Intent(string action) { Action = action; }

        public string Action { get; set; }

        // What the app started with this intent answers: the host has no other apps, so it is cancelled. The stand-ins of
        // the apps the host does have (sign-in) answer with their own intents.
        internal virtual Android.App.Result Answer(out Intent data)
        {
            data = null;
            return Android.App.Result.Canceled;
        }
    }

    public class DialogClickEventArgs : System.EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }

        public int Which { get; }
    }

    public enum TrimMemory { Complete = 80, Moderate = 60, Background = 40, UiHidden = 20, RunningCritical = 15, RunningLow = 10, RunningModerate = 5 }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    [System.Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
        }
    }
}
