using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DorviNor.GarveVelSlider), typeof(DorviNor.Droid.GarveVelSliderRenderer))]

namespace DorviNor.Droid
{
	/// <summary>
	/// Slider renderer that forwards touch start and end to the shared GarveVelSlider and maps
	/// native progress back to Value.
	/// </summary>
	public class GarveVelSliderRenderer : SliderRenderer
	{
		public GarveVelSliderRenderer ()
		{
		}

        bool handlersAdded;

        /// <summary>
        /// OnLayout can run many times; the handlers are added at the first run only, so each
        /// touch raises the events once.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            GarveVelSlider ctrl = (GarveVelSlider)this.Element;

            if (Control != null && !handlersAdded)
            {
                handlersAdded = true;
                this.Control.StartTrackingTouch += (object sender, Android.Widget.SeekBar.StartTrackingTouchEventArgs args) =>
                {
                    // TouchDownEvent is invoked with no null check, so a handler must be attached
                    // before the user touches the slider.
                    ctrl.TouchDownEvent.Invoke(this, EventArgs.Empty);
                };

                Control.StopTrackingTouch += (sender, args) =>
                {
                    ctrl.TouchUpEvent.Invoke(this, EventArgs.Empty);
                };

                this.Control.ProgressChanged += (sender, args) => 
                {
                    // Only user drags update Value, so changes caused by setting Value from code
                    // don't feed back into it.
                    if(args.FromUser)
                    {
                        // Progress is read as 0 to 1000 over the range, e.g. Minimum 0, Maximum
                        // 50, Progress 400 gives 20.
                        ctrl.Value = ctrl.Minimum + (((ctrl.Maximum - ctrl.Minimum) * (double)args.Progress / 1000));
                    }
                };
            }
        }
    }
}
