/*
 * Yields true only when the bound value is a boxed int equal to the parameter parsed as an
 * integer.
 */
using System;
using Xamarin.Forms;

namespace DorviNor
{
	public class NumericCompareToBoolConverter : BaseConverter
	{
		public override object Convert (object value, Type targetType, object parameter, string language)
		{
			int param;
			// When the value is an int, a null parameter throws on ToString.
			if (value is int && int.TryParse (parameter.ToString (), out param)) {
				return (int)value == param;
			}
			return false;	
		}

		public override object ConvertBack (object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
