// Stand-in for the Android host (plain): ShareCompat's intent builder, starting a send chooser.
namespace AndroidX.Core.App
{
    public class ShareCompat
    {
        public class IntentBuilder : Java.Lang.Object
        {
            readonly Android.App.Activity activity;
            /// <summary>
            /// This send intent carries no calling package or activity extras, unlike AndroidX,
            /// whose builder adds both.
            /// </summary>
            readonly Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionSend);
            string chooserTitle;

            IntentBuilder(Android.App.Activity activity) { this.activity = activity; }

            public static IntentBuilder From(Android.App.Activity launchingActivity) { return new IntentBuilder(launchingActivity); }

            public IntentBuilder SetType(string mimeType) { intent.SetType(mimeType); return this; }
            public IntentBuilder SetText(string text) { intent.PutExtra(Android.Content.Intent.ExtraText, text); return this; }
            public IntentBuilder SetChooserTitle(string title) { chooserTitle = title; return this; }

            public void StartChooser() { activity.StartActivity(Android.Content.Intent.CreateChooser(intent, chooserTitle)); }
        }
    }
}
