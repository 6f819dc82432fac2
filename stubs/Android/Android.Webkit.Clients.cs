// Stand-in for the Android host (plain): the web view's clients and scripts. A page loads for real (http, https, file):
// the client hears it start, then finish, or fail with Android's error code; a link the user follows goes to the client
// first. There is no script engine: the scripts run in the page are kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Android.OS;

namespace Android.Webkit
{
    public enum ClientError { Unknown = -1, HostLookup = -2, Connect = -6, Io = -7, Timeout = -8, BadUrl = -12, File = -13, FileNotFound = -14 }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class SslErrorHandler : Java.Lang.Object
    {
        public virtual void Cancel() { }
    }

    public class GeolocationPermissions : Java.Lang.Object
    {
        public interface ICallback
        {
            void Invoke(string origin, bool allow, bool retain);
        }
    }

    public class WebViewClient : Java.Lang.Object
    {
        // False lets the web view load the address itself.
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) { return false; }
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error) { handler.Cancel(); }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual void OnGeolocationPermissionsShowPrompt(string origin, GeolocationPermissions.ICallback callback) { }
    }

    public partial class WebView
    {
        static readonly HttpClient http = new HttpClient();
        readonly List<string> scripts = new List<string>();
        WebViewClient client;
        int loads;

        public IReadOnlyList<string> EvaluatedScripts { get { return scripts; } }

        public void SetWebViewClient(WebViewClient client) { this.client = client; }

        public virtual void EvaluateJavascript(string script, IValueCallback resultCallback) { scripts.Add(script); }

        // The host's finger on a link of the page.
        public void FollowLink(string url)
        {
            if (client == null || !client.ShouldOverrideUrlLoading(this, url))
                LoadUrl(url);
        }

        bool RunScriptUrl(string url)
        {
            if (url == null || !url.StartsWith("javascript:"))
                return false;
            scripts.Add(url.Substring("javascript:".Length));
            return true;
        }

        // On later turns of the main loop: the start, then the page read (unless data were given) and its end or error.
        void Load(string url, string data)
        {
            int load = ++loads;
            MainLoop.Post(() => client?.OnPageStarted(this, url, null));
            Task.Run(async () =>
            {
                ClientError error = 0;
                string description = null;
                try
                {
                    if (data == null)
                        data = await Read(url);
                }
                catch (Exception e)
                {
                    error = ErrorOf(e);
                    description = e.Message;
                }
                MainLoop.Post(() =>
                {
                    if (load != loads)
                        return;
                    if (error != 0)
                        client?.OnReceivedError(this, error, description, url);
                    else
                        Document = data;
                    client?.OnPageFinished(this, url);
                });
            });
        }

        static async Task<string> Read(string url)
        {
            var uri = new Uri(url);
            if (uri.IsFile)
                return File.ReadAllText(uri.LocalPath);
            if (uri.Scheme != "http" && uri.Scheme != "https")
                throw new ArgumentException("Unsupported URL: " + url);
            var response = await http.GetAsync(uri);
            return await response.Content.ReadAsStringAsync();
        }

        static ClientError ErrorOf(Exception e)
        {
            if (e is UriFormatException || e is ArgumentException)
                return ClientError.BadUrl;
            if (e is FileNotFoundException || e is DirectoryNotFoundException)
                return ClientError.FileNotFound;
            if (e is TaskCanceledException)
                return ClientError.Timeout;
            if (e.InnerException is SocketException socket)
                return socket.SocketErrorCode == SocketError.HostNotFound || socket.SocketErrorCode == SocketError.TryAgain ? ClientError.HostLookup : ClientError.Connect;
            return e is HttpRequestException ? ClientError.Unknown : ClientError.Io;
        }
    }
}
