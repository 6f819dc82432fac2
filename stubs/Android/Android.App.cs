// Stand-in for the Android host (plain): the application context, its resources and system services, activities and
// dialogs.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public partial class Context : Java.Lang.Object
    {
        public const string LocationService = "location";
        public const string WindowService = "window";

        Android.Locations.LocationManager location;
        Android.Views.IWindowManager window;
        Android.Net.Wifi.WifiManager wifi;

        public virtual Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();

        // The system services the code asks for, one of each.
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            // Only these three names give a service in this stub and every other name gives null,
            // whereas Android also serves names such as connectivity or notification and returns
            // null only for names it does not know.
            switch (name)
            {
                case LocationService:
                    return location ?? (location = new Android.Locations.LocationManager());
                case WindowService:
                    return (Java.Lang.Object)(window ?? (window = new Android.Views.WindowManager(Resources.DisplayMetrics)));
                case WifiService:
                    return wifi ?? (wifi = new Android.Net.Wifi.WifiManager());
                default:
                    return null;
            }
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper(Context @base) { BaseContext = @base; }

        public Context BaseContext { get; }
        /// <summary>
        /// With no base context this stub falls back to its own resources and services, where
        /// Android's ContextWrapper would fail on the null base.
        /// </summary>
        public override Android.Content.Res.Resources Resources { get { return BaseContext?.Resources ?? base.Resources; } }
        public override Java.Lang.Object GetSystemService(string name) { return BaseContext != null ? BaseContext.GetSystemService(name) : base.GetSystemService(name); }
    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
    }

    public partial class Resources : Java.Lang.Object
    {
        public Configuration Configuration { get; } = new Configuration();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}

namespace Android.App
{
    public class Application : Android.Content.Context
    {
        // The host (stubs/Launcher, or a test) sets it before the activity is created.
        public static Android.Content.Context Context { get; set; }
    }

    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

    public partial class Activity : Android.Content.ContextWrapper
    {
        /// <summary>
        /// The base context here is whatever Application.Context holds when the activity is built,
        /// whereas on Android the system attaches it after construction.
        /// </summary>
        public Activity() : base(Application.Context) { }

        public Android.Content.Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }
        public Android.Views.IWindowManager WindowManager { get { return (Android.Views.IWindowManager)GetSystemService(WindowService); } }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnNewIntent(Android.Content.Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public virtual void OnTrimMemory(Android.Content.TrimMemory level) { }
        public virtual void OnLowMemory() { }

        // Another app handles the intent: the host prints it, and its answer comes back to OnActivityResult on the main loop.
        public void StartActivityForResult(Android.Content.Intent intent, int requestCode)
        {
            Console.WriteLine("[android] start " + intent.Action);
            MainLoop.Post(() =>
            {
                Result result = intent.Answer(out Android.Content.Intent data);
                OnActivityResult(requestCode, result, data);
            });
        }

        // Back with nothing left to go back to closes the activity.
        public virtual void OnBackPressed() { Finish(); }
        /// <summary>
        /// Only the flag is set here, whereas on Android finish also leads the activity through
        /// onPause, onStop and onDestroy.
        /// </summary>
        public virtual void Finish() { IsFinishing = true; }

        public void RunOnUiThread(Action action)
        {
            if (MainLoop.IsMainThread)
                action();
            else
                MainLoop.Post(action);
        }

        // The system's side of the lifecycle: the host (stubs/Launcher, a test) calls these as Android would.
        public void PerformCreate(Bundle savedInstanceState) { OnCreate(savedInstanceState); }
        public void PerformResume() { OnResume(); }
        public void PerformPause() { OnPause(); }
        public void PerformNewIntent(Android.Content.Intent intent) { OnNewIntent(intent); }
    }

    public class Dialog : Java.Lang.Object
    {
        static readonly List<Dialog> showing = new List<Dialog>();

        public Dialog(Android.Content.Context context) { Context = context; }

        // The dialogs on the screen, the last one on top: the host shows them and the user answers them.
        public static IReadOnlyList<Dialog> Showing { get { return showing; } }
        public static Dialog Top { get { return showing.Count > 0 ? showing[showing.Count - 1] : null; } }

        public Android.Content.Context Context { get; }
        public bool IsShowing { get { return showing.Contains(this); } }
        public event EventHandler CancelEvent;

        public virtual void Show() { if (!IsShowing) showing.Add(this); }
        public virtual void Dismiss() { showing.Remove(this); }

        // Back while the dialog is shown.
        public virtual void Cancel()
        {
            Dismiss();
            CancelEvent?.Invoke(this, EventArgs.Empty);
        }

        internal static void DismissAll() { showing.Clear(); }
    }

    public class AlertDialog : Dialog
    {
        readonly List<KeyValuePair<string, Action>> choices = new List<KeyValuePair<string, Action>>();

        public AlertDialog(Android.Content.Context context) : base(context) { }

        public string Title { get; set; }
        public string Message { get; set; }

        // What the user can press, in screen order (list items, then buttons).
        public IList<string> Choices { get { return choices.ConvertAll(c => c.Key); } }

        public void AddChoice(string text, Action onClick) { choices.Add(new KeyValuePair<string, Action>(text, onClick)); }

        public void Choose(int index)
        {
            Dismiss();
            choices[index].Value?.Invoke();
        }

        public void Choose(string text) { Choose(choices.FindIndex(c => c.Key == text)); }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;

            public Builder(Android.Content.Context context) { dialog = new AlertDialog(context); }

            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }

            public Builder SetNeutralButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
            {
                dialog.AddChoice(text, () => handler?.Invoke(dialog, new Android.Content.DialogClickEventArgs(-3)));
                return this;
            }

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }
}
