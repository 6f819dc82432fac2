// Stand-in for the Android host (plain): what renderers change on widgets (text lines, spacing, capitals, gravity, input
// type, selection, progress drawable, list selector) with the theme's defaults (buttons in capitals, lists and scroll
// views with a vertical scroll bar), styled text from HTML, and the layouts renderers build (a list's rows one under
// another, a relative layout's children at its top left).
using System;
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;

namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    public static class Math
    {
        public static double Floor(double a) { return System.Math.Floor(a); }
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Attribute
        {
            public const int StateWindowFocused = 16842909;
        }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { ClassText = 1, ClassNumber = 2, TextVariationPassword = 0x80, TextFlagNoSuggestions = 0x80000 }

    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public static class Html
    {
        class Spanned : Java.Lang.Object, ISpanned
        {
            readonly string text;

            public Spanned(string text) { this.text = text; }

            public override string ToString() { return text; }
        }

        // The text the HTML shows: breaks and paragraphs as new lines, an image as an object character, tags dropped.
        public static ISpanned FromHtml(string source)
        {
            string text = Regex.Replace(source ?? "", "\\s+", " ");
            text = Regex.Replace(text, "<br\\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "</?(p|div|h[1-6]|li)\\b[^>]*>", "\n\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<img\\b[^>]*>", "\uFFFC", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
            return new Spanned(Regex.Replace(text, " *\n[ \n]*\n *", "\n\n").Trim());
        }
    }
}

namespace Android.Widget
{
    public partial class TextView
    {
        bool? allCaps;

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

        public int MaxLines { get; private set; } = int.MaxValue;
        public float LineSpacingExtra { get; private set; }
        public float LineSpacingMultiplier { get; private set; } = 1;
        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Left;
        public InputTypes InputType { get; set; } = InputTypes.ClassText;

        // Buttons show their text in capitals (the theme's text appearance) unless told otherwise.
        public bool AllCaps { get { return allCaps ?? this is Button; } }

        public void SetMaxLines(int maxLines) { MaxLines = maxLines; }
        public void SetAllCaps(bool allCaps) { this.allCaps = allCaps; }

        public void SetLineSpacing(float add, float mult)
        {
            LineSpacingExtra = add;
            LineSpacingMultiplier = mult;
        }

        public void SetText(Java.Lang.ICharSequence text, BufferType type) { Text = text?.ToString(); }
    }

    public partial class EditText
    {
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }

        public void SelectAll()
        {
            SelectionStart = 0;
            SelectionEnd = Text.Length;
        }

        // A tap puts the cursor in the field.
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (Enabled && e.Action == MotionEventActions.Up)
                RequestFocus();
            base.OnTouchEvent(e);
            return true;
        }
    }

    public partial class ProgressBar
    {
        public Drawable ProgressDrawable { get; set; } = new Drawable();
    }

    public partial class AbsListView
    {
        float downY;

        public Drawable Selector { get; set; } = new Drawable();
        internal override bool Scrolls { get { return true; } }

        // A finger moved farther than the touch slop (8 dp) scrolls the list: the list takes the touch from its rows.
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (ev.Action == MotionEventActions.Down)
                downY = ev.GetY();
            return ev.Action == MotionEventActions.Move && Math.Abs(ev.GetY() - downY) > 8 * Context.Resources.DisplayMetrics.Density;
        }

        // The rows one under another, each as tall as a list item (48 dp).
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int height = (int)(48 * Context.Resources.DisplayMetrics.Density);
            for (int i = 0; i < ChildCount; i++)
                GetChildAt(i).Layout(0, i * height, r - l, (i + 1) * height);
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        // Each child at the top left, as large as its layout parameters ask (the whole layout, its measured size, or pixels).
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                var p = child.LayoutParameters;
                int width = p == null || p.Width == LayoutParams.MatchParent ? r - l : p.Width == LayoutParams.WrapContent ? child.MeasuredWidth : p.Width;
                int height = p == null || p.Height == LayoutParams.MatchParent ? b - t : p.Height == LayoutParams.WrapContent ? child.MeasuredHeight : p.Height;
                child.Layout(0, 0, width, height);
            }
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }
}

namespace AndroidX.Core.Widget
{
    public partial class NestedScrollView
    {
        internal override bool Scrolls { get { return true; } }
    }
}
