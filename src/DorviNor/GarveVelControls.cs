/*
 * Lets XAML name an embedded image: the markup extension hands a non-null Source to
 * GetImageFromResource, which turns it into a manifest resource name; the activity indicator
 * subclass adds nothing.
 */
using System;
using Xamarin.Forms;
using System.Reflection;

namespace DorviNor
{
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : Xamarin.Forms.Xaml.IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
            {
                return null;
            }
            return GetImageFromResource(Source);
        }

        public static string ResourcesAssemblyName { get; set; }

        public static ImageSource GetImageFromResource(string source)
        {
            if (ResourcesAssemblyName == null)
            {
                // For assembly "App" and Source "logo.png" the name is "App.Resources.logo.png";
                // an unset assembly name is filled once here.
                ResourcesAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            }
            return ImageSource.FromResource(ResourcesAssemblyName + ".Resources." + source);
        }
    }

    public class SKActivityIndicator : ActivityIndicator
    {
        public SKActivityIndicator()
        {
        }
    }
}
