/*
 * Loads the embedded image named from the parameter and a flag. For example, parameter home with
 * true gives Images.home_light.png, and with false gives Images.home_dark.png.
 */
using System;
using DorviNor;

namespace FormsApp
{
	public class ImgEnabledConverter : BaseConverter
	{
		public override object Convert(object value, Type targetType, object parameter, string language)
		{
			bool? v = value as bool?;
			string par = parameter as string;

			return ImageResourceExtension.GetImageFromResource("Images." + par + "_" + (v.Value ? "light" : "dark") + ".png");
		}

		public override object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
