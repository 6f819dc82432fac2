/*
 * Picks the bookmark icon from a bookmark flag. True loads Images.bookmark_on.png and false loads
 * Images.bookmark_off.png from embedded resources.
 */
using System;
using DorviNor;

namespace FormsApp
{
	public class IsMybestToBookmarkIconConverter : BaseConverter
	{
		public override object Convert(object value, Type targetType, object parameter, string language)
		{
            bool? v = value as bool?;
            return ImageResourceExtension.GetImageFromResource("Images.bookmark_" + (v.Value ? "on" : "off") + ".png");
		}
		public override object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
