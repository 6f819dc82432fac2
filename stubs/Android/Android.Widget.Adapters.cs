// Stand-in for the Android host (plain): adapters and the views that show them. A list or grid shows a row for each
// position of its adapter, asking the adapter for the row's view (and handing back the view that showed that position
// before, when of the same type), and shows them again when the adapter's data change; all rows are on the screen. A
// spinner shows its selected item; a tap opens its drop-down rows as a dialog to choose from.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Views;

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
    }
}

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        public abstract int Count { get; }
        public virtual bool HasStableIds { get { return false; } }
        public virtual bool IsEmpty { get { return Count == 0; } }
        public virtual int ViewTypeCount { get { return 1; } }

        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public virtual int GetItemViewType(int position) { return 0; }
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) { return GetView(position, convertView, parent); }

        public virtual void RegisterDataSetObserver(DataSetObserver observer) { observers.Add(observer); }
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) { observers.Remove(observer); }

        public virtual void NotifyDataSetChanged()
        {
            foreach (var observer in observers.ToArray())
                observer.OnChanged();
        }
    }

    public abstract partial class AdapterView
    {
        public const int InvalidPosition = -1;

        IAdapter adapter;
        Observer observer;
        readonly List<int> rowTypes = new List<int>();

        // All rows are on the screen, from the first.
        public int FirstVisiblePosition { get { return 0; } }
        public int SelectedItemPosition { get; protected set; } = InvalidPosition;

        protected IAdapter RawAdapter
        {
            get { return adapter; }
            set
            {
                if (adapter != null)
                    adapter.UnregisterDataSetObserver(observer);
                adapter = value;
                if (adapter != null)
                    adapter.RegisterDataSetObserver(observer ?? (observer = new Observer(this)));
                OnDataChanged();
            }
        }

        protected virtual void OnDataChanged()
        {
            var shown = new List<View>();
            for (int i = 0; i < ChildCount; i++)
                shown.Add(GetChildAt(i));
            var shownTypes = new List<int>(rowTypes);
            RemoveAllViews();
            rowTypes.Clear();
            for (int i = 0; adapter != null && i < adapter.Count; i++)
            {
                int type = adapter.GetItemViewType(i);
                // This stub reuses views by position: a row gets back the view that showed the
                // same position, if the view type matches. Android's list instead recycles
                // scrapped views of the same type from any position, and builds only the rows that
                // are on screen.
                var view = adapter.GetView(i, i < shown.Count && shownTypes[i] == type ? shown[i] : null, this);
                AddView(view);
                rowTypes.Add(type);
            }
        }

        class Observer : DataSetObserver
        {
            readonly AdapterView owner;

            public Observer(AdapterView owner) { this.owner = owner; }

            public override void OnChanged() { owner.OnDataChanged(); }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract partial class AbsListView
    {
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public partial class ListView
    {
        public IListAdapter Adapter { get { return (IListAdapter)RawAdapter; } set { RawAdapter = value; } }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }

        public IListAdapter Adapter { get { return (IListAdapter)RawAdapter; } set { RawAdapter = value; } }
    }

    // The selected item's view is the spinner's one child.
    public abstract class AbsSpinner : AdapterView
    {
        protected AbsSpinner(Context context) : base(context) { }

        public ISpinnerAdapter Adapter { get { return (ISpinnerAdapter)RawAdapter; } set { RawAdapter = value; } }

        public virtual void SetSelection(int position)
        {
            if (RawAdapter != null && position >= 0 && position < RawAdapter.Count)
                SelectedItemPosition = position;
            ShowSelected();
        }

        // New data keep the selection where it is still valid, else select the first item.
        protected override void OnDataChanged()
        {
            int count = RawAdapter?.Count ?? 0;
            if (SelectedItemPosition < 0 || SelectedItemPosition >= count)
                SelectedItemPosition = count > 0 ? 0 : InvalidPosition;
            ShowSelected();
        }

        void ShowSelected()
        {
            var shown = GetChildAt(0);
            RemoveAllViews();
            if (SelectedItemPosition >= 0)
                AddView(RawAdapter.GetView(SelectedItemPosition, shown, this));
        }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { Clickable = true; }

        public Android.Graphics.Drawables.Drawable PopupBackground { get; private set; }

        public void SetPopupBackgroundDrawable(Android.Graphics.Drawables.Drawable background) { PopupBackground = background; }

        // The drop-down: each row's text to choose from.
        public override bool PerformClick()
        {
            // This stub opens the popup even after a click listener ran, and reports the click
            // unhandled when there is no adapter. Android's Spinner shows its popup only when no
            // listener handled the click, and then reports the click handled.
            base.PerformClick();
            var adapter = Adapter;
            if (adapter == null)
                return false;
            var popup = new Android.App.AlertDialog(Context);
            for (int i = 0; i < adapter.Count; i++)
            {
                int position = i;
                var row = adapter.GetDropDownView(i, null, this);
                // Each drop-down row becomes a text choice, taken from the row if it is a
                // TextView, or else from the item's ToString. Android shows the drop-down views
                // themselves.
                popup.AddChoice((row as TextView)?.Text ?? adapter.GetItem(i)?.ToString(), () => SetSelection(position));
            }
            popup.Show();
            return true;
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatSpinner : Android.Widget.Spinner
    {
        public AppCompatSpinner(Context context) : base(context) { }
    }
}
