/*
 * Adapts the Xamarin.Forms IValueConverter signatures, which take a CultureInfo, to abstract
 * overloads that take the culture's name as a string, so subclasses implement only the string
 * overloads.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DorviNor
{
	public abstract class BaseConverter : IValueConverter
	{
		public abstract Object Convert (object value, Type targetType, object parameter, string language);

		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null culture throws here before the subclass runs.
			return Convert (value, targetType, parameter, culture.Name);
		}

		public abstract Object ConvertBack (object value, Type targetType, object parameter, string language);

		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return ConvertBack (value, targetType, parameter, culture.Name);
		}
	}
}
