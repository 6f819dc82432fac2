/*
 * Android renderer for GarveVelDatePicker, registered by the assembly attribute below. Once the
 * base renderer has built the native control, it gives the shared element a callOnClick callback
 * that opens the date dialog by simulating a tap on that control.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DorviNor.GarveVelDatePicker), typeof(DorviNor.Droid.SKDatePickerRenderer))]

namespace DorviNor.Droid
{
    public class SKDatePickerRenderer : DatePickerRenderer
    {
        public SKDatePickerRenderer()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
            if (Control != null && Element != null)
            {
                // Only valid for GarveVelDatePicker; any other DatePicker element throws
                // InvalidCastException here.
                var element = (GarveVelDatePicker)Element;
                // Each element change overwrites the element's previous callback with one bound to
                // this renderer.
                element.callOnClick = () =>
                {
                     this.Control.PerformClick();
                };
            }
        }
    }
}
