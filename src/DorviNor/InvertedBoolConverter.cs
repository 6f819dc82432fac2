/*
 * Negates a bound bool; the cast throws for null or any non-bool value, and ConvertBack yields
 * null.
 */
using System;
using Xamarin.Forms;

namespace DorviNor
{
	public class InvertedBoolConverter : BaseConverter
	{
		public override object Convert (object value, Type targetType, object parameter, string language)
		{
			return !(bool)value;
		}

		public override object ConvertBack (object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
