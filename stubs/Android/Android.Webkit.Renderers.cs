// Stand-in for the Android host (plain): a web view's settings, scale and content height, and the cookie store.
// The host lays out no HTML: a loaded document is as tall as its text in lines of 16 px type across the view's width.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Webkit
{
    public partial class WebView
    {
        public WebSettings Settings { get; } = new WebSettings();
        public int Scale { get; private set; }
        internal override bool Scrolls { get { return true; } }

        public void SetInitialScale(int scaleInPercent) { Scale = scaleInPercent; }

        // In CSS pixels; 0 while nothing is laid out. A CSS pixel is scale/100 physical pixels with an initial scale, else a dp.
        public int ContentHeight
        {
            get
            {
                float width = Width / (Scale > 0 ? Scale / 100f : Context.Resources.DisplayMetrics.Density);
                if (Document == null || width <= 0)
                    return 0;
                string text = Regex.Replace(Document, "<(script|style)[^>]*>.*?</\\1>|<[^>]*>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                text = Regex.Replace(WebUtility.HtmlDecode(text), "\\s+", " ").Trim();
                return (int)Math.Ceiling(text.Length * 16 * 0.55 / width) * 21;
            }
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool AllowUniversalAccessFromFileURLs { get; set; } = true;
        public bool DomStorageEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; } = true;
    }

    // The cookies of each host (a domain's cookies go to its subdomains too).
    public class CookieManager : Java.Lang.Object
    {
        readonly Dictionary<string, Dictionary<string, string>> cookies = new Dictionary<string, Dictionary<string, string>>();

        public static CookieManager Instance { get; } = new CookieManager();

        public bool AcceptCookie { get; private set; } = true;

        public void SetAcceptCookie(bool accept) { AcceptCookie = accept; }

        // The cookie "name=value[; attributes]" for the address (or domain).
        public void SetCookie(string url, string value)
        {
            if (!AcceptCookie)
                return;
            string host = Host(url);
            if (!cookies.TryGetValue(host, out var jar))
                cookies[host] = jar = new Dictionary<string, string>();
            string pair = value.Split(';')[0];
            int equals = pair.IndexOf('=');
            jar[(equals < 0 ? pair : pair.Substring(0, equals)).Trim()] = equals < 0 ? "" : pair.Substring(equals + 1).Trim();
        }

        // "name=value; ..." for the address; null when there are none.
        public string GetCookie(string url)
        {
            string host = Host(url);
            var pairs = cookies.Where(c => host == c.Key || host.EndsWith("." + c.Key)).SelectMany(c => c.Value).Select(c => c.Key + "=" + c.Value).ToList();
            return pairs.Count == 0 ? null : string.Join("; ", pairs);
        }

        static string Host(string url)
        {
            return (Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.Host : url).TrimStart('.').ToLowerInvariant();
        }
    }
}
