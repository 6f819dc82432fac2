// Stand-in for the Android host (plain): what views keep for their layout and look: layout parameters, padding,
// background, the selected state, and touches.
using Android.Graphics.Drawables;

namespace Android.Views
{
    public partial class View
    {
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        /// <summary>
        /// This stub only stores the value. In Android, setting it also refreshes the view's
        /// drawable state, and a view group passes the new state on to its children.
        /// </summary>
        public virtual bool Selected { get; set; }

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
        }

        /// <summary>
        /// This stub always swaps in a new ColorDrawable. Android recolors the background in place
        /// when it is already a ColorDrawable.
        /// </summary>
        public virtual void SetBackgroundColor(Android.Graphics.Color color) { Background = new ColorDrawable(color); }

        // A touch on the view: a clickable, enabled view takes it.
        public virtual bool OnTouchEvent(MotionEvent e) { return Clickable && Enabled; }
    }

    public partial class ViewGroup
    {
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }

            public int Width { get; set; }
            public int Height { get; set; }
        }
    }
}

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public partial class FrameLayout
    {
        public new class LayoutParams : Android.Views.ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class LinearLayout : Android.Views.ViewGroup
    {
        public LinearLayout(Android.Content.Context context) : base(context) { }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : Android.Views.ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public float Weight { get; set; }
        }
    }

    // The image shown: a drawable resource (by id), a bitmap or a drawable.
    public class ImageView : Android.Views.View
    {
        public ImageView(Android.Content.Context context) : base(context) { }

        public int ImageResource { get; private set; }
        public Android.Graphics.Bitmap ImageBitmap { get; private set; }
        public Drawable Drawable { get; private set; }
        public bool AdjustViewBounds { get; private set; }

        public void SetAdjustViewBounds(bool adjustViewBounds) { AdjustViewBounds = adjustViewBounds; }

        public void SetImageResource(int resId) { ImageResource = resId; ImageBitmap = null; Drawable = null; }
        public void SetImageBitmap(Android.Graphics.Bitmap bm) { ImageBitmap = bm; ImageResource = 0; Drawable = null; }
        public void SetImageDrawable(Drawable drawable) { Drawable = drawable; ImageResource = 0; ImageBitmap = null; }
    }

    public partial class TextView
    {
        public Android.Graphics.Typeface Typeface { get; private set; }
        public Android.Graphics.TypefaceStyle TypefaceStyle { get; private set; }

        public void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style)
        {
            Typeface = tf;
            TypefaceStyle = style;
        }
    }
}
