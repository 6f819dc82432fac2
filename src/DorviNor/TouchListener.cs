/*
 * Android touch listener shared through one lazily created instance. On a press, it copies the
 * Forms button's Text into the native control.
 */
using System;
using DorviNor;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using Android.Views;

namespace DorviNor{
	internal class TouchListener : Java.Lang.Object, Android.Views.View.IOnTouchListener
	{
		public static readonly Lazy<TouchListener> Instance = 
			new Lazy<TouchListener> (() => new TouchListener());
		TouchListener()
		{
		}

		public bool OnTouch(Android.Views.View v, Android.Views.MotionEvent e)
		{			
			// Only views whose Tag holds a ButtonRenderer are handled; any other view passes
			// through untouched.
			var renderer = v.Tag as ButtonRenderer;

			if (renderer != null && e.Action == MotionEventActions.Down) 
			{				
				renderer.Control.Text = renderer.Element.Text;
			}

			// Returning false leaves the touch unconsumed, so the view's normal click handling
			// still runs.
			return false;
		}
	}
}
