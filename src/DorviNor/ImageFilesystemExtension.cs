/*
 * Turns file paths into Forms image sources. The markup extension passes its Source through the
 * overridable GetImageFromPath, and the subclass joins that name to the application-support
 * directory first. The converter loads a bound path only when the file exists.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TaltaDex.Helpers;

namespace DorviNor
{

	[ContentProperty("Source")]
	public class ImageFilesystemExtension : IMarkupExtension 
	{
		/*
		 * https://stackoverflow.com/questions/53143720/xamarin-forms-get-image-files-stored-by-xamarin-forms-app
		 */
		public string Source { get; set; }

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			// A missing Source yields no image rather than an error.
			if (Source == null)
				return null;
			
			return GetImageFromPath(Source);
		}

		public virtual ImageSource GetImageFromPath(string path)
		{
			return GetImageFromFullPath(path);
		}

		public static ImageSource GetImageFromFullPath(string path){
			return ImageSource.FromFile(path);
		}

	}

	public class ImageAppSupportExtension : ImageFilesystemExtension{

		public override ImageSource GetImageFromPath(string path)
		{
			// The XAML Source is joined to the application-support directory, so it is given
			// relative to that folder.
			return ImageFilesystemExtension.GetImageFromFullPath(SKFSUtils.AppendPathComponent(SKCostants.ApplicationSupportPath,path));
		}

	}

	public class ImageFromFilesystemConverter : DorviNor.BaseConverter
	{
		public override Object Convert(Object value, Type targetType, Object parameter, string language)
		{
			String path = value as String;
			// Null, empty or nonexistent paths give null, so the bound image shows nothing instead
			// of a source pointing at a missing file.
			if(path!=null && !string.IsNullOrEmpty(path) && SKFSUtils.FileExistsAtPath(path))
			{
				return ImageFilesystemExtension.GetImageFromFullPath(path);
			}
			return null;
		}

		public override Object ConvertBack(Object value, Type targetType, Object parameter, string language)
		{
			// One-way only: converting back always yields null.
			return null;
		}
	}

}
