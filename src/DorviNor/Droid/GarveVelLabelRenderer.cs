/*
 * Applies line limits, line spacing and optional HTML rendering to labels on Android. On attach,
 * the renderer caps the maximum lines when Lines is positive and chooses the line-spacing mode
 * from a static flag on the label type. It then renders the text as HTML if the label asks for it.
 * Text changes render the HTML again, and every property change resets the text size from the
 * element's font.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Widget;
using DorviNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Views;
using System.Text.RegularExpressions;
using Android.Text;

[assembly: ExportRenderer(typeof(DorviNor.GarveVelLabel), typeof(DorviNor.Droid.GarveVelLabelRenderer))]

namespace DorviNor.Droid
{
	public class GarveVelLabelRenderer : LabelRenderer
	{
		public GarveVelLabelRenderer()
		{



		}

		protected override void OnElementChanged(ElementChangedEventArgs<Label> e) {
			base.OnElementChanged(e);

			if (Control != null && Element != null) {
				if ((Element as GarveVelLabel).Lines > 0)
					Control.SetMaxLines((Element as GarveVelLabel).Lines);
				// With the flag set, LineHeight is used as a spacing multiplier, and only when it
				// is positive (1.5 gives 150% spacing). Without the flag, it is added as extra
				// pixels with a multiplier of 1.
				if (GarveVelLabel.HasNewBehaviour) {
					var lineHeight = (float)Element.LineHeight;
					if (lineHeight > 0) {
						Control.SetLineSpacing(0, lineHeight);
					}
				} else {
					Control.SetLineSpacing((float)Element.LineHeight, 1);
				}
				setHtmlText();

			} else {
				setFontSizeAgain();
			}


		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
			
			base.OnElementPropertyChanged (sender, e);
			if (e.PropertyName == Label.TextProperty.PropertyName) {
				setHtmlText();
			}
			setFontSizeAgain();
		}
		protected void setHtmlText() {
				// HTML rendering happens when the renderer takes the element and on text changes, and
				// only with no LineHeight set and no underline. Otherwise the text set by base stays.
				if ((Element as GarveVelLabel).IsHtml && Element.LineHeight <= 0 && !(Element as GarveVelLabel).HasUnderline) {
					if (Element.Text != null) {
						string stringToSend = Element.Text;
						if ((Element as GarveVelLabel).RemoveImagesFromHtml)
							stringToSend = Regex.Replace(stringToSend, @"(<img\/?[^>]+>)", "", RegexOptions.IgnoreCase);

						// Removes each anchor element together with its inner text, so "see <a
						// href='x'>here</a>." becomes "see .".
						if ((Element as GarveVelLabel).RemoveLinksFromHtml)
							stringToSend = Regex.Replace(stringToSend, "<a\\b[^>]+>([^<]*(?:(?!</a)<[^<]*)*)</a>", "", RegexOptions.IgnoreCase);

						Control.SetText(Android.Text.Html.FromHtml(stringToSend), TextView.BufferType.Spannable);
					}
				}
		}
		protected void setFontSizeAgain() {
			var label = Control;
			var element = Element;
			if (label != null && element != null) {
				var font = element.Font;
				label.SetTextSize(Android.Util.ComplexUnitType.Dip, font.ToScaledPixel());
			}
		}
	}
}
