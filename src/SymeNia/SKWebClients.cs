/*
 * Android WebView and Chrome clients that forward page events to a listener held only through a
 * weak reference. URL overriding and SSL error handling go to the listener only when it is also an
 * SKWebViewClientDelegate. Otherwise the clients load the URL in place or fall back to the base
 * handlers.
 */
using System;
using Android.Content;
using Android.Webkit;
using Android.Graphics;
using Android.Widget;

using TaltaDex;

namespace SymeNia
{
    // ------------------------------
    // WebViewClient
    // ------------------------------
	public class SKWebViewClient : WebViewClient
	{
        /// <summary>
        /// Cache of the last override decision; OnPageStarted and OnReceivedError clear
        /// lastUrlCalled so the next navigation is decided afresh.
        /// </summary>
        protected string lastUrlCalled;
        protected bool lastShouldOverride;

		public SKWebViewClient (SKWebViewClientListener ActionDelegate) : base()
		{
			this.ActionDelegate = ActionDelegate;
		}

        protected System.WeakReference _ActionDelegate;
        /// <summary>
        /// Each event reads the listener again through SKUtils.getWeakObject and skips forwarding
        /// when that yields null.
        /// </summary>
        public SKWebViewClientListener ActionDelegate
        {
            get { return (SKWebViewClientListener)SKUtils.getWeakObject(_ActionDelegate); }
            set { SKUtils.setWeakObject(ref _ActionDelegate, value); }
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            // Check for url called duplication and return last override started
            if (url.Equals(lastUrlCalled))
            {
                // A repeat request for the same URL before any page start or error gets the cached
                // answer without consulting the delegate again.
                return lastShouldOverride;
            }
            // Set last url called
            lastUrlCalled = url;

			if (ActionDelegate != null && ActionDelegate is SKWebViewClientDelegate)
			{
                lastShouldOverride = ((SKWebViewClientDelegate)ActionDelegate).ShouldOverrideUrlLoading(view, url);
                return lastShouldOverride;
			}
			else
			{
			    // Without a delegate the view loads the URL itself and true is returned, so the
			    // WebView does not load it a second time.
			    view.LoadUrl(url);
                lastShouldOverride = true;
                return lastShouldOverride;
			}
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            lastUrlCalled = null;

            base.OnPageStarted(view, url, favicon);

			if (ActionDelegate != null)
			{
				ActionDelegate.OnPageStarted(view, url, favicon);
			}
        }

		public override void OnPageFinished(WebView view, string url)
		{
			base.OnPageFinished(view, url);

			if (ActionDelegate != null)
			{
				ActionDelegate.OnPageFinished(view, url);
			}
		}

        /// <summary>
        /// The delegate decides whether to proceed or cancel; without one, the base handler cancels.
        /// </summary>
        public override void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error)
        {
            if (ActionDelegate != null && ActionDelegate is SKWebViewClientDelegate)
            {
                ((SKWebViewClientDelegate)ActionDelegate).OnReceivedSslError(view, handler, error);
            }
            else
            {
                base.OnReceivedSslError(view, handler, error);
            }
        }

        public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {
            lastUrlCalled = null;
            
            base.OnReceivedError(view, errorCode, description, failingUrl);
            if (ActionDelegate != null)
            {
                ActionDelegate.OnReceivedError(view, errorCode, description, failingUrl);
            }
        }
    }

    // ------------------------------
    // WebViewChromeClient
    // ------------------------------
	public class SKWebChromeClient : WebChromeClient
	{
		public SKWebChromeClient (SKWebChromeClientListener ActionDelegate) : base()
		{
			this.ActionDelegate = ActionDelegate;
		}

        protected System.WeakReference _ActionDelegate;
        public SKWebChromeClientListener ActionDelegate
        {
            get { return (SKWebChromeClientListener)SKUtils.getWeakObject(_ActionDelegate); }
            set { SKUtils.setWeakObject(ref _ActionDelegate, value); }
        }

        public override void OnGeolocationPermissionsShowPrompt(string origin, GeolocationPermissions.ICallback callback)
        {
			// A listener is expected to answer through callback; without one the base
			// implementation handles the prompt.
			if (ActionDelegate != null)
			{
				ActionDelegate.OnGeolocationPermissionsShowPrompt(origin, callback);
			}
			else
			{
				base.OnGeolocationPermissionsShowPrompt(origin, callback);
			}
        }
	}
}
