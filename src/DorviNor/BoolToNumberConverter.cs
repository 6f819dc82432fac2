/*
 * Maps a truthy binding value to the number in the converter parameter and a falsy one to zero.
 * The result is a GridLength when the target type is GridLength and a string otherwise.
 */
using System;
using System.Runtime.CompilerServices;
using TaltaDex;
using Xamarin.Forms;

namespace DorviNor
{
	public class BoolToNumberConverter : BaseConverter
	{
		public override object Convert (object value, Type targetType, object parameter, string language)
		{
			bool bvalue = false;			
			if (value is bool) {
				bvalue = (bool)value;
			} else try {
				// A non-bool value counts as true when it converts to a nonzero integer; a failed
				// conversion is logged and leaves it false.
				bvalue = System.Convert.ToInt32 (value) != 0;
			} catch (Exception exception) {
				SKLog.log (exception);
			}

			int paramNumber = 0;
			if (bvalue) {
				if (parameter is GridLength) {
					if (targetType == typeof(GridLength)) {
						return parameter;
					}
					// Rounds half to even, so a GridLength of 2.5 gives 2.
					paramNumber = (int)Math.Round (((GridLength)parameter).Value);
				} else
					int.TryParse (parameter.ToString (), out paramNumber);
			}

			if (targetType == typeof(GridLength)) {
				return new GridLength (paramNumber);
			}

			return paramNumber.ToString ();
		}

		public override object ConvertBack (object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
