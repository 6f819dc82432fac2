// Stand-in for the Android host (plain): the activity's window and its flags.
namespace Android.Views
{
    [System.Flags]
    public enum WindowManagerFlags { KeepScreenOn = 128, Fullscreen = 1024 }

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
    }
}
