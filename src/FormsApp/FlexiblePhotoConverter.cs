/*
 * Builds an image URL from an Image model, using its first available image, or from a plain
 * string.
 */
using System;
using com.braratro.lorvelor.Models;
using DorviNor;

namespace FormsApp
{
    public class FlexiblePhotoConverter : BaseConverter
    {
		public override object Convert(object value, Type targetType, object parameter, string language)
		{
            string urlString = null;
            var image = value as Image;
            if (image != null)
		    {
                urlString = image.FirstImageAvailable;
		    } else {
                urlString = value as string;
            }
            
			// A width query is added only to URLs that have none. For example, a parameter of
			// "720" gives url?width=720, and without a string parameter the width is 360. URLs
			// already holding a query are returned as they are, and empty input gets a fixed
			// fallback URL.
			if (!string.IsNullOrEmpty(urlString) && !urlString.Contains("?"))
			{
				if (parameter is string)
				{
					return (urlString + "?width=" + ((string)parameter));
				}
				else
				{
					return (urlString + "?width=360");
				}
			}
			else if (!string.IsNullOrEmpty(urlString))
			{
				return urlString;
			}
			else
			{
				return "http://forcethisplaceholder.org/notfound.png";
			}
			 
		}
		public override object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
