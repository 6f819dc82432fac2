/*
 * Maps a selection flag to text colour: white for true and black for false. The value must be a
 * bool.
 */
using System;
using DorviNor;
using Xamarin.Forms;

namespace FormsApp
{
	public class TextColorEnabledConverter : BaseConverter
	{
		public override object Convert(object value, Type targetType, object parameter, string language)
		{
            bool selected = (value as bool?).Value;
			return (selected ? Color.White : Color.Black);
		}
		public override object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
