/*
 * Slider that exposes TouchDown and TouchUp events. The constructor builds public handler
 * delegates that re-raise those events with the slider as sender and empty args, discarding the
 * invoker's own sender and arguments.
 */
using System;

using Xamarin.Forms;

namespace DorviNor
{
	public class GarveVelSlider : Slider
	{
		public event EventHandler TouchDown;
		public event EventHandler TouchUp;
		public EventHandler TouchDownEvent;
		public EventHandler TouchUpEvent;

		public GarveVelSlider()
		{
			TouchDownEvent = (object sender, EventArgs e) =>{
				TouchDown?.Invoke(this, EventArgs.Empty);
			};
			TouchUpEvent = (object sender, EventArgs e) =>{
				TouchUp?.Invoke(this, EventArgs.Empty);
			};
		}
	}
}
