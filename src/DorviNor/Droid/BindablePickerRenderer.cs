/*
 * Android renderer for GarveVelPicker, registered by the assembly attribute below. After the base
 * renderer creates the native control, it centres the text, makes the native background drawable
 * transparent and applies the element's TextSize when one is set. It also gives the shared element
 * a callOnClick callback that opens the native picker by simulating a tap on the control.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(DorviNor.GarveVelPicker), typeof(DorviNor.Droid.BindablePickerRenderer))]

namespace DorviNor.Droid
{
    public class BindablePickerRenderer : Xamarin.Forms.Platform.Android.AppCompat.PickerRenderer
    {
        public BindablePickerRenderer()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            if (Control != null && Element != null)
            {
                Control.Gravity = Android.Views.GravityFlags.Center;
                // Tinting with a transparent colour in SrcIn mode makes the whole background
                // drawable invisible, including its underline.
                Control.Background.SetColorFilter(Android.Graphics.Color.Transparent, Android.Graphics.PorterDuff.Mode.SrcIn);

                // Only valid for GarveVelPicker; any other Picker element throws
                // InvalidCastException here.
                var element = (GarveVelPicker)Element;
                // default(float) is 0, so a TextSize left at 0 keeps the native control's own
                // size.
                if (element.TextSize != default(float))
                {
                    this.Control.TextSize = element.TextSize;
                }

                // Each element change overwrites the previous callback; the null-conditional call
                // does nothing if Control is gone.
                element.callOnClick = () =>
                {
                    Control?.PerformClick();
                };
            }
        }
    }
}
