using System;

namespace DorviNor
{
	using System;
	using System.Threading.Tasks;
	using Xamarin.Forms;
	public class DeviceHelper
	{
		public DeviceHelper()
		{
		}
		/// <summary>Determine the current device is a tablet or not, this is useful to swap layouts when necessary</summary> 
		/// <returns>bool</returns>
		public static bool isTablet()
		{
			// Only the Tablet idiom counts; phones, desktops and others return false.
			if (Device.Idiom == TargetIdiom.Tablet)
			{
				return true;
			}
			return false;
		}

		/// <summary>Helper method to set the left, top, width and height of any BindableObject</summary> 
		/// <returns>The proportional dimensions.</returns>
		/// <param name="bindable">Bindable.</param> 
		/// <param name="left">Left.</param> 
		/// <param name="top">Top.</param> 
		/// <param name="width">Width.</param> 
		/// <param name="height">Height.</param>
		public static void 
		setProportionalDimensions (BindableObject bindable, double left, double top, double width, double height)
		{
			double proportionalX = 0;
			// Proportional X places the child at x times (parent width minus child width), so
			// dividing by (1 - width) puts its left edge at left: left 0.25, width 0.5 gives 0.5.
			// Full width skips the zero division.
			if (left != 0 && width != 1) {
				proportionalX = left / (1 - width);
			}

			double proportionalY = 0;
			// Same conversion for the vertical axis.
			if (top != 0 && height != 1) {
				proportionalY = top / (1 - height);
			}

			AbsoluteLayout.SetLayoutBounds (bindable, new Rectangle (proportionalX, proportionalY, width, height));
			AbsoluteLayout.SetLayoutFlags (bindable, AbsoluteLayoutFlags.All);
		}

		public static void
		fillAbsoluteLayoutWithView (AbsoluteLayout parentView, View childView)
		{
			DeviceHelper.setProportionalDimensions (childView, 0, 0, 1, 1);
			parentView.Children.Add (childView);
		}

		/// <summary>Executes the code whilst freeing the UI timing constraints, this means after the specified amount of time
		/// milliseconds pass, the supplied callback is executed on a background thread</summary>
		/// <returns>void</returns>
		/// <param name="delay">Delay in milliseconds</param>
		/// <param name="callback">Callback to invoke</param>
		/// <param name="executeOnMainThread">If set to <c>true</c> execute on main thread.</param>
		public static void
			Defer(int delay, Action callback, bool executeOnMainThread = false)
		{
			Device.StartTimer(TimeSpan.FromMilliseconds(delay), () =>
			{
				if (executeOnMainThread)
				{
					ExecuteOnMainThread(callback);
				}
				else {
					callback();
				}
				// False stops the timer, so the callback runs once.
				return false;
			});
		}

		/// <summary>Defer task execution  on a separate thread, this fall through after the supplied callback
		/// is executed on a background thread</summary>
		/// <returns>void</returns>
		public static void Defer(Action callback)
		{
			// Nothing is returned, so callers cannot await the work or observe its exceptions.
			Task.Run(() => {
				callback();
			});
		}

		/// <summary>Immediately executes the provided callback on the main thread</summary>
		/// <returns>void</returns>
		/// <param name="callback">Callback to invoke</param>
		public static void
			ExecuteOnMainThread(Action action)
		{
			Device.BeginInvokeOnMainThread(action);
		}
	
	
	}

}
