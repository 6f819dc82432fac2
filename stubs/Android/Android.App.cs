// Stand-in for the Android host (plain): the application context and its resources.
namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public virtual Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();
    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
    }

    public class Resources : Java.Lang.Object
    {
        public Configuration Configuration { get; } = new Configuration();
    }
}

namespace Android.App
{
    public class Application : Android.Content.Context
    {
        // The host (stubs/Launcher, or a test) sets it before the activity is created.
        public static Android.Content.Context Context { get; set; }
    }
}
