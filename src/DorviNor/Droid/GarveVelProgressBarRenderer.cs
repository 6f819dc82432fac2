/*
 * Keeps the native Android progress bar tinted with the element's BarColor. The color filter is
 * applied when the element is attached, and applied again only when BarColor itself changes. SrcIn
 * keeps the drawable's shape and alpha but replaces its color.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Graphics;

[assembly: ExportRenderer(typeof(DorviNor.GarveVelProgressBar), typeof(DorviNor.Droid.GarveVelProgressBarRenderer))]

namespace DorviNor.Droid
{
	/// <summary>
	/// Tints the native progress drawable with the element's BarColor; the element must be a
	/// GarveVelProgressBar or the cast throws.
	/// </summary>
	public class GarveVelProgressBarRenderer : ProgressBarRenderer
	{
		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.ProgressBar> e)
		{
			base.OnElementChanged(e);

			// The tint is skipped while either side is missing, as when the element is being
			// detached.
			if (Control != null && Element != null)
			{
				Control.ProgressDrawable.SetColorFilter(((GarveVelProgressBar)Element).BarColor.ToAndroid(), PorterDuff.Mode.SrcIn);
			}
		}

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
			base.OnElementPropertyChanged(sender, e);

			if (Control != null && Element != null)
			{
				if (e.PropertyName == GarveVelProgressBar.BarColorProperty.PropertyName)
				{
					Control.ProgressDrawable.SetColorFilter(((GarveVelProgressBar)Element).BarColor.ToAndroid(), PorterDuff.Mode.SrcIn);
                }
            }
        }

    }
}
