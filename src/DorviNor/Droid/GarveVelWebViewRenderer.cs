/*
 * Configures the native web view for a custom web element. It loads the element's Uri, enables DOM
 * storage, sets transparency, scrolling and zoom, and copies cookies for a URL source into the
 * Android cookie manager. Later changes to opacity, Uri, scrolling and source are mirrored onto
 * the native view. A resize request from the element sets its height request from the loaded
 * content height.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Android.Graphics;
using Android.Webkit;
using Android.Views;
using Android.Content;
using DorviNor.Droid;
using Android;
using System.Security.Cryptography.X509Certificates;
using Android.OS;
using Android.Widget;
using SymeNia;

[assembly: ExportRenderer(typeof(DorviNor.GarveVelWebView), typeof(DorviNor.Droid.GarveVelWebViewRenderer))]

namespace DorviNor.Droid
{
	public class GarveVelWebViewRenderer : WebViewRenderer
	{
		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
		{
			base.OnElementChanged(e);

			var webView = Element as GarveVelWebView;

			if (e.OldElement is GarveVelWebView oldWebView)
				oldWebView.ResizeToContentRequested -= CustomWebView_ResizeToContentRequested;

			if (e.NewElement != null)
			{
				webView.ResizeToContentRequested += CustomWebView_ResizeToContentRequested;

				Control.Settings.AllowUniversalAccessFromFileURLs = false;

				if (webView.Uri != null)
					Control.LoadUrl(webView.Uri);

				Control.Settings.DomStorageEnabled = true;

				if (!webView.Opaque)
					Control.SetBackgroundColor(Android.Graphics.Color.Transparent);

				Control.VerticalScrollBarEnabled = webView.CanScroll;

				// Starts at 100 percent scale and allows pinch zoom while hiding the on-screen
				// zoom buttons.
				Control.SetInitialScale(100);
				Control.Settings.BuiltInZoomControls = true;
				Control.Settings.DisplayZoomControls = false;

				SetCookies();
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			var webView = Element as GarveVelWebView;

			// What property changed ?
			if (e.PropertyName == "Opaque")
			{
				// call Java Background method in Android webView
				Control.SetBackgroundColor(webView.Opaque ? Android.Graphics.Color.White : Android.Graphics.Color.Transparent);
			}
			else if (e.PropertyName == "Uri") {
				if (webView.Uri != null) {
					Control.LoadUrl(webView.Uri);
				}
			}else if (e.PropertyName == "CanScroll") {
				Control.VerticalScrollBarEnabled = webView.CanScroll;
			} else if (e.PropertyName == Xamarin.Forms.WebView.SourceProperty.PropertyName) {
				SetCookies();
			}
		}

		private void CustomWebView_ResizeToContentRequested(object sender, GarveVelWebView.ResizeToContentEventArgs e) {
			// Failed is true when the native view reports no content height yet. The height
			// request is assigned from SKAndroidHelper.pxToDip of the content height either way.
			e.Failed = Control.ContentHeight <= 0;
			Element.HeightRequest = SKAndroidHelper.pxToDip(Control.ContentHeight);
		}


		protected void SetCookies() {
			var skControl = Element as GarveVelWebView;
			if (skControl != null) {
				if (skControl.Cookies != null && skControl.Source is UrlWebViewSource) {
					// Cookies matching the source URL are copied one by one, each under its own
					// domain as a name=value string. For example, a cookie named id with value 7
					// becomes id=7.
					var uri = new Uri((skControl.Source as UrlWebViewSource).Url);

					var cookieManager = Android.Webkit.CookieManager.Instance;
					cookieManager.SetAcceptCookie(true);

					var cookies = skControl.Cookies.GetCookies(uri);
					for (int i = 0; i < cookies.Count; i++) {
						var cookieValue = cookies[i].Value;
						var cookieDomain = cookies[i].Domain;
						var cookieName = cookies[i].Name;
						cookieManager.SetCookie(cookieDomain, cookieName + "=" + cookieValue);
					}
				}
			}
		}
	}
}
