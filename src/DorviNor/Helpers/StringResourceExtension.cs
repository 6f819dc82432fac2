/*
 * XAML markup extension that returns the text of an embedded resource named by Source. It looks
 * the resource up as "<assembly name>.Resources.<Source>" in a static assembly that defaults to
 * the executing one on first use. If the resource can't be found or read, the exception is logged
 * and null is returned.
 */
using System;
using System.IO;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorviNor.Helpers
{
    [ContentProperty("Source")]
    public class StringResourceExtension : IMarkupExtension
    {      
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
            {
                return null;
            }
            return GetStringFromResource(Source);
        }

        /// <summary>
        /// Static and shared by every instance; set it before the first lookup to read resources
        /// from another assembly.
        /// </summary>
        public static Assembly assembly { get; set; }

        public static string GetStringFromResource(string source)
        {
            if(assembly == null)
			{
                assembly = Assembly.GetExecutingAssembly();
			}

			try
            { 
                var resource = assembly.GetName().Name + ".Resources." + source;
                // GetManifestResourceStream returns null for an unknown name, and the StreamReader
                // constructor then throws ArgumentNullException, which the catch below handles.
                Stream stream = assembly.GetManifestResourceStream(resource);
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                TaltaDex.SKLog.log(ex);
            }

            return null;
        }
    }
}
