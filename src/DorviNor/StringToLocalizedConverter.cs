/*
 * Looks up a bound key in SKLocalization and applies the same parameter-driven case change as
 * StringCaseConverter; null or non-string values give an empty string.
 */
using System;
using TaltaDex;
using Xamarin.Forms;

namespace DorviNor
{
	public class StringToLocalizedConverter : BaseConverter
	{
		public override Object Convert (object value, Type targetType, object parameter, string language)
		{
			string source = value as string;
			if (source == null) {
				return "";
			}

			string text = SKLocalization.Instance.localizedString (source);

			// A null parameter maps to "I", which falls to the default case.
			string uvalue = (System.Convert.ToString (parameter) ?? "i").ToUpper ();
			switch (uvalue) {
			case "U":
				return text.ToUpperInvariant ();
			case "L":
				return text.ToLowerInvariant ();
			default:	
				return text;
			}
		}

		public override object ConvertBack (object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
