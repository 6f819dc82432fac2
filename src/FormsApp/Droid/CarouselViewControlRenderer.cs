/*
 * Registers this renderer for CarouselViewControl through ExportRenderer on Android; it adds
 * nothing to CarouselViewRenderer and only passes the Android Context to the base constructor.
 */
using Android.Content;
using CarouselView.FormsPlugin.Abstractions;
using CarouselView.FormsPlugin.Android;
using FormsApp.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CarouselViewControl), typeof(CarouselViewControlRenderer))]
namespace FormsApp.Droid
{
    public class CarouselViewControlRenderer : CarouselViewRenderer
    {
        public CarouselViewControlRenderer(Context context) : base(context)
        {
            
        }
    }
}
