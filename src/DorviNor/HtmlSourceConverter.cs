/*
 * Turns a bound value into an HTML web view source, giving an empty source for null.
 */
using System;

using Xamarin.Forms;

namespace DorviNor
{
	public class HtmlSourceConverter : BaseConverter
	{
		protected virtual string GetHtmlFromValue(object value)
		{
			return value.ToString();
		}

		public override object Convert (object value, Type targetType, object parameter, string language)
		{
			if (value != null)
				return GetSourceForHtml (GetHtmlFromValue(value));
			return new HtmlWebViewSource ();
		}

		public override object ConvertBack (object value, Type targetType, object parameter, string language)
		{
			return null;
		}

		public static WebViewSource GetSourceForHtml (string html)
		{
			// Blank or whitespace-only HTML becomes a minimal empty document; otherwise the HTML
			// is used with an empty base URL.
			var return_val = new HtmlWebViewSource ();
			if (!String.IsNullOrWhiteSpace (html)) {
				return_val.BaseUrl = "";
				return_val.Html = html;
			} else {
				return_val.Html = "<html></html>";
			}
			return return_val;
		}

	}
}
