/*
 * Makes the native multi-line editor's background transparent once the renderer has both its
 * native control and element. All other editing behaviour is left to the base editor renderer.
 */
using System.ComponentModel;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using AndroidX.AppCompat.Widget;
using DorviNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DorviNor.GarveVelEditor), typeof(DorviNor.Droid.GarveVelEditorRenderer))]

namespace DorviNor.Droid
{
	public class GarveVelEditorRenderer : EditorRenderer
	{
		public GarveVelEditorRenderer()
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Editor> e) {
			base.OnElementChanged(e);

			if (Control != null && Element != null) {
				Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
			}
		}
	}
}
