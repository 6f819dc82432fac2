/*
 * Maps a validity flag to a border colour resource. True gives DarkTextColor, while false, null or
 * any non-bool value gives ErrorTextColor from the application resources.
 */
using System;
using Xamarin.Forms;
using TaltaDex;

namespace FormsApp
{
  public class BoolToEntryBorderColorConverter : DorviNor.BaseConverter
    {
		public override object Convert(object value, Type targetType, object parameter, string language)
		{
			var isValid = value as bool?;
            return (isValid.HasValue && isValid.Value ? Application.Current.Resources["DarkTextColor"] : Application.Current.Resources["ErrorTextColor"]);
		}

		public override object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
