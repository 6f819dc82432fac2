// Stand-in for the Android host (plain): widgets keeping their state (text, colours, size, image, progress, rows).
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }

        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

        public string Text
        {
            get { return text; }
            set
            {
                // Setting the same text raises no TextChanged in this stub, unlike Android, whose
                // setText notifies the text watchers on every call, even when the text does not
                // change.
                value = value ?? "";
                if (value == text)
                    return;
                int before = text.Length;
                text = value;
                TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(value, 0, before, value.Length));
            }
        }

        public string Hint { get; set; }
        public int CurrentTextColor { get; private set; } = unchecked((int)0xFF000000);

        // In pixels, as Android keeps it; set in scaled pixels.
        float textSize = 14 * 3f;
        public float TextSize { get { return textSize; } set { SetTextSize(ComplexUnitType.Sp, value); } }

        public void SetTextColor(Android.Graphics.Color color) { CurrentTextColor = color.ToArgb(); }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            var metrics = Context?.Resources.DisplayMetrics ?? new DisplayMetrics();
            // Any unit other than pixels or scaled pixels is taken as dp here, unlike Android,
            // which converts points, inches and millimetres through the screen's xdpi.
            textSize = unit == ComplexUnitType.Px ? size : unit == ComplexUnitType.Sp ? size * metrics.ScaledDensity : size * metrics.Density;
        }
    }

    public partial class Button : TextView
    {
        // The theme gives buttons and edit texts a background.
        public Button(Context context) : base(context) { Background = new Android.Graphics.Drawables.Drawable(); }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { Background = new Android.Graphics.Drawables.Drawable(); }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }

        public bool Indeterminate { get; set; }
        public int Max { get; set; } = 100;
        /// <summary>
        /// Any value is kept in this stub, unlike Android's ProgressBar, which clamps progress to
        /// between 0 and Max.
        /// </summary>
        public virtual int Progress { get; set; }
    }

    public class AbsSeekBar : ProgressBar
    {
        public AbsSeekBar(Context context) : base(context) { }
    }

    public class SeekBar : AbsSeekBar
    {
        int progress;
        bool fromUser;

        public SeekBar(Context context) : base(context) { }

        public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;
        public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public override int Progress
        {
            get { return progress; }
            set
            {
                value = Math.Max(0, Math.Min(Max, value));
                if (value == progress)
                    return;
                progress = value;
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, fromUser));
            }
        }

        // The host's finger: a touch on the thumb, a drag to the progress, the finger lifted.
        public void TouchTo(int progress)
        {
            StartTrackingTouch?.Invoke(this, new StartTrackingTouchEventArgs(this));
            fromUser = true;
            try { Progress = progress; }
            finally { fromUser = false; }
            StopTrackingTouch?.Invoke(this, new StopTrackingTouchEventArgs(this));
        }

        public class StartTrackingTouchEventArgs : EventArgs
        {
            public StartTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; }
            public SeekBar SeekBar { get; }
        }

        public class StopTrackingTouchEventArgs : EventArgs
        {
            public StopTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; }
            public SeekBar SeekBar { get; }
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public abstract partial class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        // The host's finger on a row.
        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
                return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract partial class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context) { }
    }

    public partial class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
    }
}
