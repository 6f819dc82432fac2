/*
 * On attach, caps the label's lines when Lines is positive. It also adds the element's LineHeight
 * as extra spacing in pixels between lines, keeping the multiplier at 1, so line spacing grows by
 * a fixed amount.
 */
using Android.Content;
using Android.Widget;
using DorviNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DorviNor.GarveVelLabelWithLineHeight), typeof(DorviNor.Droid.GarveVelLabelWithLineHeightRenderer))]

namespace DorviNor.Droid
{
	public class GarveVelLabelWithLineHeightRenderer : LabelRenderer
	{
		public GarveVelLabelWithLineHeightRenderer()
		{
			
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Label> e) {
			base.OnElementChanged(e);

			if (Control != null && Element != null) {
				if ((Element as GarveVelLabelWithLineHeight).Lines > 0)
					Control.SetMaxLines((Element as GarveVelLabelWithLineHeight).Lines);
				Control.SetLineSpacing((float)Element.LineHeight, 1);
			}
		}
			
		}
}
