/*
 * Turns a value into a WebView source. Its HTML is wrapped in a page that carries
 * Global.BASE_HTML_STYLE in the head and the parameter as inline CSS on the body.
 */
using System;
using DorviNor;
using Xamarin.Forms;

namespace FormsApp
{
    public class StyledHtmlSourceConverter : BaseConverter
	{
		/// <summary>
		/// Derived converters can override this to take the HTML from other kinds of value. Convert
		/// never calls it with null.
		/// </summary>
		protected virtual string GetHtmlFromValue(object value)
		{
            return value.ToString();

		}
        public override object Convert(object value, Type targetType, object parameter, string language)
        {
            return GetStyledSourceForHtml(value != null ? GetHtmlFromValue(value) : null, parameter as string);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }

        public static WebViewSource GetStyledSourceForHtml(string html, string additionalCss = null)
        {
            // A null html gives a bare empty document, and a null CSS gives an empty style
            // attribute.
            return HtmlSourceConverter.GetSourceForHtml(html != null ? "<html><head>" + Global.BASE_HTML_STYLE + "</head><body style=\"" +
             (additionalCss != null ? additionalCss : "") + "\">" + html + "</body></html>" : "<html/>");
        }
    }
}
