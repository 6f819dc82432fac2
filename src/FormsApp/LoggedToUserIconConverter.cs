/*
 * Picks the user icon from a login flag. True loads the gradient user image, while false, null or
 * a non-bool value loads the plain one.
 */
using System;
using DorviNor;

namespace FormsApp
{
	public class LoggedToUserIconConverter : BaseConverter
	{
		public override object Convert(object value, Type targetType, object parameter, string language)
		{
			bool? v = value as bool?;
            return ImageResourceExtension.GetImageFromResource(v.HasValue && v.Value ? "Images.user_gradient.png" : "Images.user.png");
		}
		public override object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
