/*
 * Loads the tab background image named from the parameter and a flag. For example, parameter tab
 * with true gives Images.tab_on.png, and with false gives Images.tab_off.png.
 */
using System;
using DorviNor;

namespace FormsApp
{
	public class TabElementBgConverter : BaseConverter
	{
		public override object Convert(object value, Type targetType, object parameter, string language)
		{
			bool? v = value as bool?;
			string par = parameter as string;

			return ImageResourceExtension.GetImageFromResource("Images." + par + "_" + (v.Value ? "on" : "off") + ".png");
		}

		public override object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
