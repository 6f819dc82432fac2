/*
 * Hides both the vertical and horizontal scroll bars of the native scroll view each time the
 * renderer gets an element. Scrolling itself is left to the base renderer.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Xamarin.Forms.Platform;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(DorviNor.GarveVelScrollView), typeof(DorviNor.Droid.GarveVelScrollViewRenderer))]

namespace DorviNor.Droid
{
	public class GarveVelScrollViewRenderer:ScrollViewRenderer
	{
		public GarveVelScrollViewRenderer()
		{
		}

		protected override void OnElementChanged(VisualElementChangedEventArgs e)
		{
			base.OnElementChanged(e);

			VerticalScrollBarEnabled = false;
			HorizontalScrollBarEnabled = false;
		}
	}
}
