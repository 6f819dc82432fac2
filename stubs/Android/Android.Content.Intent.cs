// Stand-in for the Android host (plain): what an intent carries, and starting the activity it names. The host has no
// other apps: an intent started for one is printed and kept in the list of started intents.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { GrantReadUriPermission = 1 }

    public partial class Intent
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraCc = "android.intent.extra.CC";
        public const string ExtraBcc = "android.intent.extra.BCC";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public string Type { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public IDictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
        public Intent PutExtra(string name, string[] value) { Extras[name] = value; return this; }
        public Intent PutParcelableArrayListExtra(string name, IList<Android.OS.IParcelable> value) { Extras[name] = value; return this; }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Extras[ExtraIntent] = target;
            chooser.Extras[ExtraTitle] = title;
            return chooser;
        }

        public override string ToString()
        {
            var parts = new List<string> { Action };
            if (Type != null)
                parts.Add("type=" + Type);
            if (Data != null)
                parts.Add("data=" + Data);
            foreach (var extra in Extras)
                parts.Add(extra.Key + "=" + (extra.Value is System.Collections.IEnumerable list && !(extra.Value is string) ? "[" + string.Join(", ", list.Cast<object>()) + "]" : "" + extra.Value));
            return "Intent { " + string.Join(" ", parts) + " }";
        }
    }

    public partial class Context
    {
        static readonly List<Intent> started = new List<Intent>();

        // The intents started for other apps, the last one at the end.
        public static IReadOnlyList<Intent> StartedIntents { get { return started; } }

        public void StartActivity(Intent intent)
        {
            Console.WriteLine("[android] start " + intent);
            started.Add(intent);
        }
    }
}

namespace Android.OS
{
    public interface IParcelable
    {
    }
}
