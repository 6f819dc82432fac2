// Stand-in for the Android host (plain): the selected state of views; linear and frame layouts and their parameters;
// image views; text views' typefaces.
using Android.Graphics.Drawables;

namespace Android.Views
{
    public partial class View
    {
        public virtual bool Selected { get; set; }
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
