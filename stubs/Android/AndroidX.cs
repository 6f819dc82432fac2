// Stand-in for the Android host (plain): the AndroidX bases the Forms platform builds on, and runtime permissions. The
// user's answer to every permission is the setting ANDROID_PERMISSIONS_GRANTED ("true": granted, else denied).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}

namespace AndroidX.Core.Widget
{
    public partial class NestedScrollView : Android.Widget.FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        internal static bool Granted { get { return string.Equals(Environment.GetEnvironmentVariable("ANDROID_PERMISSIONS_GRANTED"), "true", StringComparison.OrdinalIgnoreCase); } }

        public static Permission CheckSelfPermission(Context context, string permission) { return Granted ? Permission.Granted : Permission.Denied; }
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        // Permissions the user has denied once: Android then asks the app to explain why it needs them.
        static readonly HashSet<string> denied = new HashSet<string>();

        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) { return denied.Contains(permission); }

        // The system asks the user; the answer reaches the activity on the main loop.
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            MainLoop.Post(() =>
            {
                bool granted = AndroidX.Core.Content.ContextCompat.Granted;
                if (!granted)
                    denied.UnionWith(permissions);
                activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => granted ? Permission.Granted : Permission.Denied).ToArray());
            });
        }
    }
}
