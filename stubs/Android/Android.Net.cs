// Stand-in for the Android host (plain): URIs, the Wi-Fi manager's locks and SSL errors.
namespace Android.Net
{
    public enum WifiMode { Full = 1 }

    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) { return new Uri(uriString); }

        public string Scheme { get { int i = text.IndexOf(':'); return i > 0 ? text.Substring(0, i) : null; } }

        public override string ToString() { return text; }
    }
}

namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object
    {
        static readonly System.Collections.Generic.List<WifiLock> made = new System.Collections.Generic.List<WifiLock>();

        // The locks the app made (the host's record of what keeps the radio awake).
        public static System.Collections.Generic.IReadOnlyList<WifiLock> Locks { get { return made; } }

        public WifiLock CreateWifiLock(Android.Net.WifiMode lockType, string tag)
        {
            var wifiLock = new WifiLock(tag);
            made.Add(wifiLock);
            return wifiLock;
        }

        // Keeps the Wi-Fi radio awake while held; counted or not, as set.
        public class WifiLock : Java.Lang.Object
        {
            bool counted = true;
            int count;

            internal WifiLock(string tag) { Tag = tag; }

            public string Tag { get; }
            public bool IsHeld { get { return count > 0; } }

            public void SetReferenceCounted(bool refCounted) { counted = refCounted; }
            public void Acquire() { count = counted ? count + 1 : 1; }
            public void Release() { count = counted ? System.Math.Max(0, count - 1) : 0; }
        }
    }
}

namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object
    {
        public SslError(string url) { Url = url; }

        public string Url { get; }
    }
}
