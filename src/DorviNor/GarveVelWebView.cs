/*
 * WebView with bindable settings and an optional resize-to-content cycle. The cycle runs when
 * ResizesToContent is on and ResizeToContentRequested has a handler. Navigation then starts by
 * forcing a small nonzero height, and once navigation ends the view raises that event. A handler
 * that marks the args Failed gets a retry after 150 ms, up to a try limit. After the last try the
 * measure is invalidated so layout picks up the new size.
 */
using System;
using System.Net;
using Xamarin.Forms;

namespace DorviNor
{
	public class GarveVelWebView : WebView
	{
		public event EventHandler<ResizeToContentEventArgs> ResizeToContentRequested;

		public GarveVelWebView ()
		{
			Navigating += Handle_Navigating;
			Navigated += Handle_Navigated;
		}

		public string Uri {
			get {
				return (string)GetValue (UriProperty);
			}
			set {
				SetValue (UriProperty, value);
			}
		}

		public bool Opaque {
			get {
				return (bool)GetValue (OpaqueProperty);
			}
			set {
				SetValue (OpaqueProperty, value);
			}
		}

		public bool ResizesToContent
		{
			get {
				return (bool)GetValue(ResizesToContentProperty);
			}
			set {
				// Only this setter triggers a resize: a change made through a binding or SetValue
				// skips it. The single try made here gets no retry.
				SetValue (ResizesToContentProperty, value);

				if (value) {
					FireResizeContent (1);
				}
			}
		}

		public bool CanScroll
		{
			get
			{
				return (bool)GetValue (CanScrollProperty);
			}
			set
			{
				SetValue (CanScrollProperty, value);
			}
		}

		/// <summary>
		/// With the defaults, attempt 1 fails, so attempt 2 runs 150 ms later. InvalidateMeasure
		/// then runs whatever that attempt returns.
		/// </summary>
		void FireResizeContent (int maxTries = 2, int attempt = 1)
		{
			var requestArgs = new GarveVelWebView.ResizeToContentEventArgs();
			ResizeToContentRequested?.Invoke (this, requestArgs);

			if (requestArgs.Failed && attempt < maxTries) {
				DeviceHelper.Defer (150, () => {
					FireResizeContent (maxTries, attempt + 1);
				});
			} else {
				this.InvalidateMeasure ();
			}
		}

		void Handle_Navigating (object sender, WebNavigatingEventArgs e)
		{
			if (ResizesToContent && ResizeToContentRequested != null) {
				// The height of this has to be something other than zero in order for the content
				// to start loading.
				HeightRequest = 5;
			}
		}

		void Handle_Navigated (object sender, WebNavigatedEventArgs e)
		{
			if (ResizesToContent && ResizeToContentRequested != null) {
				FireResizeContent ();
			}
		}

		public static readonly BindableProperty UriProperty = 
			BindableProperty.Create ("Uri", typeof(string), typeof(GarveVelWebView), null);

		public static readonly BindableProperty OpaqueProperty = 
			BindableProperty.Create ("Opaque", typeof(bool), typeof(GarveVelWebView), true);

		public static readonly BindableProperty ResizesToContentProperty = 
			BindableProperty.Create ("ResizesToContent", typeof(bool), typeof(GarveVelWebView), false);

		public static readonly BindableProperty CanScrollProperty = 
			BindableProperty.Create ("CanScroll", typeof(bool), typeof(GarveVelWebView), true);

		public CookieContainer Cookies {
			get { return (CookieContainer)GetValue (CookiesProperty); }
			set { SetValue (CookiesProperty, value); }
		}

		public static readonly BindableProperty CookiesProperty = 
			BindableProperty.Create ("Cookies", typeof(CookieContainer), typeof(GarveVelWebView), null);

		public class ResizeToContentEventArgs : EventArgs
		{
			public bool Failed { get; set; }
		}
	}
}
