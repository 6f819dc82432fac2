/*
 * Turns a resource path string into an image loaded from embedded resources, giving null for
 * non-strings.
 */
using System;
using Newtonsoft.Json.Linq;
using TaltaDex;
using Xamarin.Forms;

namespace DorviNor
{
	public class NameToImageConverter : BaseConverter
	{
		public override object Convert (object value, Type targetType, object parameter, string language)
		{
			string source = value as string;
			if (source == null) {
				return null;
			}

			// Slashes become dots, so "icons/home.png" becomes "icons.home.png".
			source = source.Replace ('/', '.');

			return ImageResourceExtension.GetImageFromResource (source);
		}

		public override object ConvertBack (object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
