/*
 * Button subclass that, on iOS, pads its text with a space on each side and adds one to its font
 * size. The four padding values are plain properties with no effect inside this class.
 */
using DorviNor;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using Android.Views;
using Xamarin.Forms;
using Android.Content;

namespace DorviNor
{
	public class GarveVelButton : Button
	{
		public GarveVelButton ()
		{
		}

		/// <summary>
		/// Declared with new, so it hides the base member: a write through a Button-typed reference
		/// skips the iOS padding. On iOS the getter returns the padded text, so "OK" reads back as
		/// " OK ".
		/// </summary>
		public new string Text 
		{
			get { return base.Text; }
			set { 
				if (Device.OS == TargetPlatform.iOS) {
					base.Text = " " + value + " ";
				} else {
					base.Text = value;
				}
			}
		}

		public new double FontSize
		{
			get { return base.FontSize; }
			set {
				if (Device.OS == TargetPlatform.iOS) {
					base.FontSize = value + 1;
				} else {
					base.FontSize = value;
				}
			}
		}

		public int PaddingTop { get; set; }
		public int PaddingBottom { get; set; }
		public int PaddingLeft { get; set; }
		public int PaddingRight { get; set; }
	}
}
