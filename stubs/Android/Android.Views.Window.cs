// Stand-in for the Android host (plain): the activity's window and its flags; the user leaving the activity.
namespace Android.Views
{
    [System.Flags]
    public enum WindowManagerFlags { KeepScreenOn = 128 }

    public class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) { Flags |= flags; }
        public void ClearFlags(WindowManagerFlags flags) { Flags &= ~flags; }
    }
}

namespace Android.App
{
    public partial class Activity
    {
        public Android.Views.Window Window { get; } = new Android.Views.Window();

        protected virtual void OnUserLeaveHint() { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }

        // The user leaves the app (the home key): the activity hears it, then pauses.
        public void PerformUserLeaving()
        {
            OnUserLeaveHint();
            OnPause();
        }
    }
}
