/*
 * Draws a custom circular button on Android. The theme background is made transparent, and OnDraw
 * paints a white ring with black outlines and, inside it, a white disc with a black outline, all
 * scaled to the view's current size. Base OnDraw is not called, so only the background and this
 * artwork are painted, not the button's text.
 */
using System;

using Android.Runtime;
using Android.Graphics;
using Android.Widget;
using Android.Content;

namespace DorviNor.Droid
{
	public class PaintCodeButton : Button
	{
        public const int ButtonWidth = 120;

        public PaintCodeButton(Context context) : base(context)
        {
            // Hiding the default background this way keeps its padding and state handling while
            // leaving the drawing to OnDraw. Mutated first, so buttons whose background shares its
            // state keep theirs visible.
            Background.Mutate().Alpha = 0;
        }

        protected override void OnDraw(Canvas canvas) {
            // draw path
            Rect frame = new Rect(0, 0, Width, Height);
            Paint paint;
            // Fill color shared by the ring and the inner disc; both outlines are drawn in black.
            Android.Graphics.Color color = Android.Graphics.Color.White;
            RectF ovalOval = new RectF((float)(frame.Left + Java.Lang.Math.Floor(((frame.Width() - 120f) * 0.5f + 0.5f))), (float)(frame.Top + Java.Lang.Math.Floor((frame.Height() - 120f) * 0.5f + 0.5f)), (float)(frame.Left + Java.Lang.Math.Floor((frame.Width() - 120f) * 0.5f + 0.5f)) + 120f, (float)(frame.Top + Java.Lang.Math.Floor((frame.Height() - 120f) * 0.5f + 0.5f)) + 120f);
            Path path = new Path();
            // First contour: a circle inset by one twelfth of the frame on each side, traced top,
            // left, bottom, right. For a 120 by 120 view it spans 10 to 110 on both axes.
            path.MoveTo(frame.Left + frame.Width() * 0.50000f, frame.Top + frame.Height() * 0.08333f);
            path.CubicTo(frame.Left + frame.Width() * 0.41628f, frame.Top + frame.Height() * 0.08333f, frame.Left + frame.Width() * 0.33832f, frame.Top + frame.Height() * 0.10803f, frame.Left + frame.Width() * 0.27302f, (frame.Top + frame.Height() * 0.15053f));
            path.CubicTo(frame.Left + frame.Width() * 0.15883f, frame.Top + frame.Height() * 0.22484f, frame.Left + frame.Width() * 0.08333f, frame.Top + frame.Height() * 0.35360f, frame.Left + frame.Width() * 0.08333f, frame.Top + frame.Height() * 0.50000f);
            path.CubicTo(frame.Left + frame.Width() * 0.08333f, frame.Top + frame.Height() * 0.73012f, frame.Left + frame.Width() * 0.26988f, frame.Top + frame.Height() * 0.91667f, frame.Left + frame.Width() * 0.50000f, frame.Top + frame.Height() * 0.91667f);
            path.CubicTo(frame.Left + frame.Width() * 0.73012f, frame.Top + frame.Height() * 0.91667f, frame.Left + frame.Width() * 0.91667f, frame.Top + frame.Height() * 0.73012f, frame.Left + frame.Width() * 0.91667f, (frame.Top + frame.Height() * 0.50000f));
            path.CubicTo(frame.Left + frame.Width() * 0.91667f, frame.Top + frame.Height() * 0.26988f, frame.Left + frame.Width() * 0.73012f, frame.Top + frame.Height() * 0.08333f, frame.Left + frame.Width() * 0.50000f, (frame.Top + frame.Height() * 0.08333f));
            path.Close();
            // Second contour: an ellipse filling the whole frame, using the usual quarter-circle
            // control offset (0.5 ± 0.27614), traced right, bottom, left, top, the opposite
            // direction to the first. Under Android's default winding fill the two contours cancel
            // inside the inner circle, so the fill below yields a ring rather than a disc.
            path.MoveTo(frame.Left + frame.Width(), frame.Top + frame.Height() * 0.50000f);
            path.CubicTo(frame.Left + frame.Width(), (frame.Top + frame.Height() * 0.77614f), frame.Left + frame.Width() * 0.77614f, frame.Top + frame.Height(), frame.Left + frame.Width() * 0.50000f, frame.Top + frame.Height());
            path.CubicTo(frame.Left + frame.Width() * 0.22386f, frame.Top + frame.Height(), (float)frame.Left, (frame.Top + frame.Height() * 0.77614f), (float)frame.Left, frame.Top + frame.Height() * 0.50000f);
            path.CubicTo((float)frame.Left, (frame.Top + frame.Height() * 0.33689f), frame.Left + frame.Width() * 0.07810f, frame.Top + frame.Height() * 0.19203f, frame.Left + frame.Width() * 0.19894f, (frame.Top + frame.Height() * 0.10076f));
            path.CubicTo(frame.Left + frame.Width() * 0.28269f, (frame.Top + frame.Height() * 0.03751f), frame.Left + frame.Width() * 0.38696f, frame.Top, frame.Left + frame.Width() * 0.50000f, (float)frame.Top);
            path.CubicTo(frame.Left + frame.Width() * 0.77614f, (float)frame.Top, (frame.Left + frame.Width()), (frame.Top + frame.Height() * 0.22386f), (frame.Left + frame.Width()), frame.Top + frame.Height() * 0.50000f);
            path.Close();

            // draw circle fill
            paint = new Paint();
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = color;
            canvas.DrawPath(path, paint);

            // draw circle stroke
            paint = new Paint();
            paint.StrokeWidth = 1;
            paint.StrokeMiter = 10;
            canvas.Save();
            paint.SetStyle(Paint.Style.Stroke);
            paint.Color = Android.Graphics.Color.Black;
            // Outlines both contours, which gives the ring black edges on its outside and its
            // inside.
            canvas.DrawPath(path, paint);
            canvas.Restore();

            // Draw oval
            RectF ovalRect = new RectF((float)(frame.Left + Java.Lang.Math.Floor(frame.Width() * 0.12917f)) + 0.5f, (float)(frame.Top + Java.Lang.Math.Floor(frame.Height() * 0.12083f)) + 0.5f, (float)(frame.Left + Java.Lang.Math.Floor(frame.Width() * 0.87917f)) + 0.5f, (float)(frame.Top + Java.Lang.Math.Floor(frame.Height() * 0.87083f)) + 0.5f);
            // The disc sits inside the ring's hole with a gap. Its edges are floored to whole
            // pixels and moved half a pixel so the 1-pixel stroke lands on a single pixel row. For
            // 120 by 120: left floor(15.5)+0.5 = 15.5, right floor(105.5)+0.5 = 105.5, top
            // floor(14.5)+0.5 = 14.5, bottom floor(104.5)+0.5 = 104.5, against the hole's 10 to
            // 110.
            Path oval = new Path();
            oval.AddOval(ovalRect, Android.Graphics.Path.Direction.Cw);

            // oval draw (fill)
            paint = new Paint();
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = color;
            canvas.DrawPath(oval, paint);

            // oval draw (stroke)
            paint = new Paint();
            paint.StrokeWidth = 1;
            paint.StrokeMiter = 10;
            canvas.Save();
            paint.SetStyle(Paint.Style.Stroke);
            paint.Color = Android.Graphics.Color.Black;
            // Black outline of the disc, drawn after its fill so it stays on top.
            canvas.DrawPath(oval, paint);
            canvas.Restore();
        }


    }
}
