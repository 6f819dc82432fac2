/*
 * Formats a date for display, taking either a DateTime or a string in yyyy-MM-ddTHH:mm:ss form.
 */
using System;
using Xamarin.Forms;
using DorviNor;
using TaltaDex;

namespace FormsApp
{
    public class DateTimeConverter : BaseConverter
	{
		public override object Convert(object value, Type targetType, object parameter, string language)
		{
            try
			{
                DateTime? date = value as DateTime?;
                string format = parameter as string;
                if (!date.HasValue)
                {
                    var valueString = value as string;
                    // A null provider means the current culture is used. A null or malformed
                    // string throws, and the catch turns that into an empty string.
                    date = DateTime.ParseExact(valueString, "yyyy-MM-dd" + "'T'" + "HH:mm:ss", null); 
                }

                // Parameter y gives the year only, d gives day and short month, and f gives the
                // full date with time. Any other parameter returns an empty string.
                if ("y".Equals(format)) {
                    return date.Value.ToString("yyyy");
                } else if ("d".Equals(format)) {
                    return date.Value.ToString("dd MMM");
                } else if ("f".Equals(format)) {
                    return date.Value.ToString("dd MMM yyyy - HH:mm");
                }
			}
			catch (Exception exc)
			{
                SKLog.log(exc);
				return "";
			}

            return "";
		}
		public override object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
