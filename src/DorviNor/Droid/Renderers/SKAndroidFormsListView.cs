/*
 * List view that, while CellTouchesAllowed is true, never intercepts touches, so child cells
 * receive them. It also replays a gesture to its own touch handling only when the gesture ends
 * like a tap.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace DorviNor.Droid.Renderers
{
	public class SKAndroidFormsListView : ListView
	{
		protected float startX, startY;
		protected DateTime startTime;
		public bool CellTouchesAllowed;
		public float MaxTouchDistance = 40;
		public float MaxTouchTimeMs = 900;

		public SKAndroidFormsListView (Context ctx) : base (ctx)
		{
		}

		public override bool DispatchTouchEvent (MotionEvent e)
		{
			bool b = base.DispatchTouchEvent (e);

			if (CellTouchesAllowed) {
				bool clicked = true;
				if (e.Action == MotionEventActions.Down) {
					startX = e.GetX ();
					startY = e.GetY ();
					startTime = DateTime.Now;
				}
				// By default a release counts as a tap only within 40 units and 900 ms of the
				// press. A move of 30 by 40 gives a distance of 50, so that release is withheld.
				// Other actions are always passed on.
				if (e.Action == MotionEventActions.Up) {
					float x = e.GetX () - startX;
					float y = e.GetY () - startY;
					float distance = (float)Math.Sqrt (x * x + y * y);
					double timeMs = (DateTime.Now - startTime).TotalMilliseconds;
					if (distance > MaxTouchDistance || timeMs > MaxTouchTimeMs) {
						clicked = false;
					}
				}
				if (clicked) {
					base.OnTouchEvent (e);
				}
			}

			return (b);
		}

		public override bool OnInterceptTouchEvent (MotionEvent ev)
		{
			if (CellTouchesAllowed) {
				return (false);
			}
			return base.OnInterceptTouchEvent (ev);
		}

		public override bool OnTouchEvent (MotionEvent e)
		{
			return base.OnTouchEvent (e);
		}
	}
}
