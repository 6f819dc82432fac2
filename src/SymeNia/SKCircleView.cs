/*
 * An ImageView that shows a filled, stroked GradientDrawable with rounded corners as its image,
 * over a background color set separately. Changing the fill, the stroke color or the stroke width
 * rebuilds the drawable through reload. The full constructor writes the backing fields directly
 * and then calls reload once.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace SymeNia
{
    public class SKCircleView : ImageView
    {
        protected GradientDrawable gd = new GradientDrawable();
        /// <summary>
        /// This constructor draws nothing until fillColor, strokeColor or strokeWidth is set.
        /// </summary>
        public SKCircleView(Context ctx) : base(ctx) { }
        protected Color _bgColor = Color.Transparent;
        public Color bgColor { get { return _bgColor; } set { _bgColor = value; this.SetBackgroundColor(_bgColor); } }
        protected Color _fillColor = Color.White;
        public Color fillColor { get { return _fillColor; } set { _fillColor = value; reload(); } }
        protected Color _strokeColor = Color.Black;
        public Color strokeColor { get { return _strokeColor; } set { _strokeColor = value; reload(); } }
        protected int _strokeWidth = 2;
        public int strokeWidth { get { return _strokeWidth; } set { _strokeWidth = value; reload(); } }

        public SKCircleView(Context ctx, int size, Color bgColor, Color fillColor, Color strokeColor, int strokeWidth) : base(ctx)
        {
            LayoutParameters = new FrameLayout.LayoutParams(size, size);
            this.bgColor = bgColor;
            _fillColor = fillColor;
            _strokeColor = strokeColor;
            _strokeWidth = strokeWidth;
            reload();
        }

        /// <summary>
        /// Reuses the same drawable instance and reapplies every property, so the latest values
        /// always take effect.
        /// </summary>
        protected void reload()
        {
            gd.SetColor((int)_fillColor);
            gd.SetCornerRadius(200);
            gd.SetStroke(_strokeWidth, _strokeColor);
            SetImageDrawable(gd);
        }

    }
}
