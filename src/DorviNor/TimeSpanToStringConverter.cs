/*
 * Formats a TimeSpan as minutes and seconds for display. Negative spans are clamped to zero, and a
 * minus sign is prefixed when the parameter converts to true.
 */
using System;
using Xamarin.Forms;
using System.Net.Http;

namespace DorviNor
{
	public class TimeSpanToStringConverter : DorviNor.BaseConverter
	{
		public override object Convert(object value, Type targetType, object parameter, String language)
		{
			// The parameter must be convertible by Convert.ToBoolean, e.g. "True"; null gives
			// false.
			Boolean invert = System.Convert.ToBoolean(parameter);
			TimeSpan time = (TimeSpan)value;
			DateTime dt;
			String timeString = "";
			if(time < TimeSpan.Zero){
				dt = new DateTime(TimeSpan.Zero.Ticks);
			}else{
				dt = new DateTime(time.Ticks);
			}
			// Only minutes and seconds are printed, so 1 h 5 min 7 s shows as 05:07.
			timeString = dt.ToString("mm:ss");
			if(invert){
				timeString = "-"+timeString;
			}
			return timeString;
		}

		public override object ConvertBack(object value, Type targetType, object parameter, String language)
		{
			return null;
		}

	}
}
