/*
 * Customises the native single-line entry on Android: transparent background, vertically centred
 * text, fixed padding and no keyboard suggestions. The background is removed entirely when the
 * element asks for no borders. The renderer also moves its select-all handler from an old element
 * to a new one. Only when the element opts into the accessibility font fix does it reset the text
 * size from the element's font, both on attach and after each property change.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using DorviNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SymeNia;

[assembly: ExportRenderer(typeof(DorviNor.GarveVelEntry), typeof(DorviNor.Droid.GarveVelEntryRenderer))]

namespace DorviNor.Droid
{
	public class GarveVelEntryRenderer : EntryRenderer
	{
		public GarveVelEntryRenderer()
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Entry> e) {
			base.OnElementChanged(e);

			if (Control != null && Element != null) {

				if (Control != null) {
					Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
					Control.Gravity = GravityFlags.CenterVertical;
					Control.SetPadding(10, 2, 10, 0);
					// OR-ing the flag keeps every input type bit already set and only adds the
					// no-suggestions flag.
					Control.InputType |= InputTypes.TextFlagNoSuggestions;
				}

				// An as-cast with no null check, so the element must be a GarveVelEntry.
				if ((Element as GarveVelEntry).NoBorders)
					Control.Background = null;
			}

			if (e.OldElement != null)
				((GarveVelEntry)e.OldElement).SelectAllRequested -= Handle_SelectAllRequested;

			if (e.NewElement != null)
				((GarveVelEntry)e.NewElement).SelectAllRequested += Handle_SelectAllRequested;

			if (Control != null && Element != null && ((GarveVelEntry)Element).UsesFixForBiggerFontSizeInAccessibility) {
				setFontSizeAgain();
			}
		}

		/// <summary>
		/// Focuses the field, dispatches a touch down and up at its top-left corner, then selects
		/// all the text. It returns early while no native control exists.
		/// </summary>
		void Handle_SelectAllRequested(object sender, EventArgs e)
		{
			if (Control == null)
				return;
			
			Control.RequestFocus();
			Control.DispatchTouchEvent(MotionEvent.Obtain(SystemClock.UptimeMillis(), SystemClock.UptimeMillis(), MotionEventActions.Down, 0, 0, 0));
			Control.DispatchTouchEvent(MotionEvent.Obtain(SystemClock.UptimeMillis(), SystemClock.UptimeMillis(), MotionEventActions.Up, 0, 0, 0));
			Control.SelectAll();
		}

		protected void setFontSizeAgain() {
			var editText = (EntryEditText)Control;
			var element = (GarveVelEntry)Element;
			if (editText != null && element != null) {
				var font = element.Font;
				editText.SetTextSize(Android.Util.ComplexUnitType.Dip, font.ToScaledPixel());
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
			base.OnElementPropertyChanged(sender, e);
			if (Control != null && Element != null && ((GarveVelEntry)Element).UsesFixForBiggerFontSizeInAccessibility) {
				setFontSizeAgain();
			}
		}
	}
}
