/*
 * Changes the case of a bound string by parameter: "U" or "u" upper-cases and "L" or "l"
 * lower-cases. Any other parameter, or none, leaves the string as is, and non-strings pass
 * through.
 */
using System;
using Xamarin.Forms;

namespace DorviNor
{
	public class StringCaseConverter : BaseConverter
	{
		public override object Convert (object value, Type targetType, object parameter, string language)
		{

			if (value is string) {
				string uvalue = (System.Convert.ToString (parameter) ?? "i").ToUpper ();
				switch (uvalue) {
				case "U":
					return ((string)value).ToUpperInvariant();
				case "L":
					return ((string)value).ToLowerInvariant();
				default:	
					return (string)value;
				}
			} else {
				return value;
			}
		}

		public override object ConvertBack (object value, Type targetType, object parameter, string language)
		{
			// Binding back is rejected.
			throw new NotSupportedException ();
		}
	}
}
