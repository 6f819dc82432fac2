/*
 * Shrinks the native progress spinner to half its width and height once the renderer has its
 * control and element. This uses ScaleX and ScaleY, which scale the drawing without changing the
 * view's layout size.
 */
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SymeNia;


[assembly: ExportRenderer(typeof(DorviNor.SKActivityIndicator), typeof(DorviNor.Droid.SKActivityIndicatorRenderer))]

namespace DorviNor.Droid
{
	public class SKActivityIndicatorRenderer : ActivityIndicatorRenderer
	{
		public SKActivityIndicatorRenderer()
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<ActivityIndicator> e) {
			base.OnElementChanged(e);

			if (Control != null && Element != null) {
				Control.ScaleY = 0.5f;
				Control.ScaleX = 0.5f;
			}
		}
	} 
}
