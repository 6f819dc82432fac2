/*
 * Adjusts the Android button for a custom button element: once the renderer gets its element it
 * turns off all-caps, copies any positive padding from the element onto the native view, and sets
 * the text size from the element's font. The font size is set again after every property change.
 * This means the last size applied always follows the element's font, after the base renderer has
 * handled the change.
 */
using System.ComponentModel;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using DorviNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DorviNor.GarveVelButton), typeof(DorviNor.Droid.GarveVelButtonRenderer))]

namespace DorviNor.Droid
{
	public class GarveVelButtonRenderer : ButtonRenderer
	{


		public GarveVelButtonRenderer()
		{

		}

		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
		{
			base.OnElementChanged(e);
			if (Control != null && Element != null){

                Control.SetAllCaps(false);

                Control.SetTextSize(Android.Util.ComplexUnitType.Px, Control.TextSize - 4);

                // Padding is copied only when at least one side is above zero, so all zeros keep
                // the native default. For example, PaddingTop 8 with the other sides 0 gives
                // padding (0, 8, 0, 0).
                if ((Element as GarveVelButton).PaddingTop > 0 || (Element as GarveVelButton).PaddingLeft > 0 || (Element as GarveVelButton).PaddingRight > 0 || (Element as GarveVelButton).PaddingBottom > 0) {
					Control.SetPadding((Element as GarveVelButton).PaddingLeft, (Element as GarveVelButton).PaddingTop, (Element as GarveVelButton).PaddingRight, (Element as GarveVelButton).PaddingBottom);
				}


			}

			setFontSizeAgain();
		}

		public override void ChildDrawableStateChanged(Android.Views.View child)
		{
			base.ChildDrawableStateChanged(child);

			// fix the way DrawableState are not set
			Control.Text = Control.Text;
		}

		/// <summary>
		/// Converts the element's font to scaled pixels and applies that value in dip units. It
		/// does nothing until both the native control and the element exist.
		/// </summary>
		protected void setFontSizeAgain() {
			var button = Control;
			var element = Element;
			if (button != null && element != null) {
				var font = element.Font;
				button.SetTextSize(Android.Util.ComplexUnitType.Dip, font.ToScaledPixel());
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
			base.OnElementPropertyChanged (sender, e);

			setFontSizeAgain();
		}

	}
}
