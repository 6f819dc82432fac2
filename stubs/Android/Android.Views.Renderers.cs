// Stand-in for the Android host (plain): what renderers change on views (scroll bars, position, measuring), and how views
// draw, take focus, hear keys and get touches: a touch goes to the child under it unless the group intercepts it, else
// to the view's own listener and OnTouchEvent.
using Android.Graphics;

namespace Android.OS
{
    public static class SystemClock
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        // Milliseconds since the host started.
        public static long UptimeMillis() { return clock.ElapsedMilliseconds; }
    }
}

namespace Android.Views
{
    public enum ScrollbarPosition { Default = 0, Left = 1, Right = 2 }

    public enum Keycode { Back = 4 }

    public enum KeyEventActions { Down = 0, Up = 1 }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }

    [System.Flags]
    public enum GravityFlags { Top = 48, Bottom = 80, Left = 3, Right = 5, CenterVertical = 16, CenterHorizontal = 1, Center = 17 }

    public partial class View
    {
        static View focused;
        bool? verticalScrollBar;
        IOnTouchListener touchListener;

        // Views that scroll show a vertical scroll bar unless told otherwise.
        public bool VerticalScrollBarEnabled { get { return verticalScrollBar ?? Scrolls; } set { verticalScrollBar = value; } }
        public bool HorizontalScrollBarEnabled { get; set; }
        public ScrollbarPosition VerticalScrollbarPosition { get; set; }
        internal virtual bool Scrolls { get { return false; } }

        // Where the view is drawn: its layout position moved by its translation.
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public void SetX(float x) { TranslationX = x - Left; }
        public void SetY(float y) { TranslationY = y - Top; }

        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) { OnMeasure(widthMeasureSpec, heightMeasureSpec); }

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        public void Draw(Canvas canvas) { OnDraw(canvas); }
        protected virtual void OnDraw(Canvas canvas) { }

        public bool IsFocused { get { return focused == this; } }

        public bool RequestFocus()
        {
            focused = this;
            return true;
        }

        // A key goes to the view (the focused one, on a phone): a press to OnKeyDown.
        public virtual bool DispatchKeyEvent(KeyEvent e) { return e.Action == KeyEventActions.Down && OnKeyDown(e.KeyCode, e); }
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) { return false; }

        public void SetOnTouchListener(IOnTouchListener l) { touchListener = l; }

        // True when the touch was handled.
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Enabled && touchListener != null && touchListener.OnTouch(this, e))
                return true;
            return OnTouchEvent(e);
        }

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) { return (size & 0x3FFFFFFF) | (int)mode; }
            public static int GetSize(int measureSpec) { return measureSpec & 0x3FFFFFFF; }
        }
    }

    public partial class ViewGroup
    {
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) { return false; }

        // The touch goes to the topmost child under it (in its own coordinates) unless this group intercepts it.
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            if (!OnInterceptTouchEvent(e))
                for (int i = ChildCount - 1; i >= 0; i--)
                {
                    var child = GetChildAt(i);
                    if (child.Visibility == ViewStates.Visible && e.GetX() >= child.Left && e.GetX() < child.Right && e.GetY() >= child.Top && e.GetY() < child.Bottom
                        && child.DispatchTouchEvent(MotionEvent.Obtain(0, 0, e.Action, e.GetX() - child.Left, e.GetY() - child.Top, 0)))
                        return true;
                }
            return base.DispatchTouchEvent(e);
        }

        public virtual void ChildDrawableStateChanged(View child) { }

    }
}
