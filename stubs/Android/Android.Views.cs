// Stand-in for the Android host (plain): views and view groups, keeping their state (a view is told when it leaves its
// parent); the host lays them out and taps them; the window manager and its display.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public interface IViewParent
    {
    }

    public partial class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public IViewParent Parent { get; internal set; }
        public Java.Lang.Object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public ViewStates Visibility { get; set; }
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;

        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width { get { return Right - Left; } }
        public int Height { get { return Bottom - Top; } }

        public event EventHandler Click;

        // True when a click listener ran.
        public virtual bool PerformClick()
        {
            if (Click == null)
                return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        public void Layout(int l, int t, int r, int b)
        {
            bool changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l; Top = t; Right = r; Bottom = b;
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int l, int t, int r, int b) { }

        // Called when the view leaves its parent.
        internal virtual void OnDetachedFromWindow() { }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }
    }

    public partial class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount { get { return children.Count; } }
        public View GetChildAt(int index) { return index >= 0 && index < children.Count ? children[index] : null; }

        public virtual void AddView(View child)
        {
            (child.Parent as ViewGroup)?.RemoveView(child);
            // This stub silently moves a child that still has a parent. Android throws
            // IllegalStateException when the added child already has a parent.
            children.Add(child);
            child.Parent = this;
        }

        public virtual void RemoveView(View child)
        {
            if (children.Remove(child))
            {
                child.Parent = null;
                child.OnDetachedFromWindow();
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in children)
            {
                child.Parent = null;
                child.OnDetachedFromWindow();
            }
            children.Clear();
        }
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    // A touch at a point of a view.
    public class MotionEvent : Java.Lang.Object
    {
        float x, y;

        public MotionEventActions Action { get; private set; }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            // This stub drops the down time, event time and meta state, unlike Android, which
            // keeps them on the event.
            return new MotionEvent { Action = action, x = x, y = y };
        }

        public float GetX() { return x; }
        public float GetY() { return y; }
    }
}

namespace Android.Views
{
    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    // The screen's window manager: its one display has the screen's metrics.
    class WindowManager : Java.Lang.Object, IWindowManager
    {
        public WindowManager(Android.Util.DisplayMetrics metrics) { DefaultDisplay = new Display(metrics); }

        public Display DefaultDisplay { get; }
    }

    public class Display : Java.Lang.Object
    {
        readonly Android.Util.DisplayMetrics metrics;

        internal Display(Android.Util.DisplayMetrics metrics) { this.metrics = metrics; }

        public void GetSize(Android.Graphics.Point outSize)
        {
            outSize.X = metrics.WidthPixels;
            outSize.Y = metrics.HeightPixels;
        }
    }
}
