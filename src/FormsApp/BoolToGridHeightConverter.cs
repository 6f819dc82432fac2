/*
 * Turns a flag into a grid row or column size. The parameter sets the size used when the flag is
 * true, and zero is returned in every other case.
 */
using System;
using Xamarin.Forms;
using DorviNor;
using TaltaDex;

namespace FormsApp
{
	public class BoolToGridHeightConverter : BaseConverter
	{
        public override object Convert(object value, Type targetType, object parameter, string language)
        {
            try
			{
                bool? v;
                if (value is bool?) {
                    v = value as bool?;
                } else {
                    // A value that is not a bool counts as true whenever it is non-null, so any
                    // bound object shows the row.
                    v = (value != null);
                }

				var par = parameter.ToString();

                if (v.HasValue && v.Value) {
                    if ("auto".Equals(par.ToLower())) {
                        return GridLength.Auto;
                    } else if ("*".Equals(par)) {
                        return GridLength.Star;
                    } else {
                        // Any other parameter must parse as an integer; for example, "40" gives 40
                        // units. A parse failure or a null parameter is logged and ends in zero.
                        return new GridLength(int.Parse(parameter.ToString()));
                    }
                }
			}
			catch (Exception exc)
			{
                SKLog.log(exc);
			}

            return new GridLength(0);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }
    }
}
