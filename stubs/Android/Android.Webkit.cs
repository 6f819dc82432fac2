// Stand-in for the Android host (plain): a web view keeping what it was asked to load.
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    public partial class WebView : ViewGroup
    {
        public WebView(Context context) : base(context) { }

        public string Url { get; private set; }

        // The HTML loaded from data, or from the page's address once it has loaded.
        public string Document { get; private set; }

        public virtual void LoadUrl(string url)
        {
            if (RunScriptUrl(url))
                return;
            Url = url;
            Document = null;
            Load(url, null);
        }

        public virtual void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Url = baseUrl;
            Document = data;
            Load(baseUrl, data);
        }
    }
}
