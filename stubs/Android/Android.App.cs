// Stand-in for the Android host (plain): the application context and its resources, activities and dialogs.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public virtual Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper(Context @base) { BaseContext = @base; }

        public Context BaseContext { get; }
        public override Android.Content.Res.Resources Resources { get { return BaseContext?.Resources ?? base.Resources; } }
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

    public class Activity : Android.Content.ContextWrapper
    {
        public Activity() : base(Application.Context) { }

        public Android.Content.Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnNewIntent(Android.Content.Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }

        // Back with nothing left to go back to closes the activity.
        public virtual void OnBackPressed() { Finish(); }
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
    }
}
