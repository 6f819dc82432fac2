/*
 * A spinner adapter over a list of SKValuePickerItem that shows each item's value string in a
 * TextView, both in the closed spinner and in its drop-down. Each new text cell is passed once to
 * an optional layout delegate, held weakly, for styling. Recycled cells keep that styling and only
 * get new text. Replacing dataSource notifies the last registered observer directly and then every
 * registered observer through NotifyDataSetChanged.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;

namespace SymeNia
{
    public class SKValuePickerAdapter : BaseAdapter, ISpinnerAdapter
    {
        protected List<SKValuePickerItem> _dataSource;
        protected Context _ctx;
        /// <summary>
        /// Only the last registered observer is kept here. UnregisterDataSetObserver clears it only
        /// when that same observer is removed.
        /// </summary>
        protected DataSetObserver _observer;

        protected WeakReference weakDelegate;
        public SKValuePickerAdapterDelegate layoutDelegate
        {
            get
            {
                return (SKValuePickerAdapterDelegate)TaltaDex.SKUtils.getWeakObject(weakDelegate);
            }
            set
            {
                TaltaDex.SKUtils.setWeakObject(ref weakDelegate, value);
            }
        }

        public SKValuePickerAdapter(Context ctx, SKValuePickerAdapterDelegate layoutDelegate = null)
        {
            this._ctx = ctx;
            this.layoutDelegate = layoutDelegate;
        }

        public List<SKValuePickerItem> dataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                _dataSource = value;
                if (_observer != null)
                {
                    // The stored observer gets OnChanged directly. The NotifyDataSetChanged call
                    // that follows then tells every registered observer, including that one.
                    _observer.OnChanged();
                }
                this.NotifyDataSetChanged();
            }
        }
        public SKValuePickerItem getPickerItemAtIndex(int index)
        {
            // This lookup is bounds-checked, so null data, a negative index, or an index at or
            // past Count returns null.
            if (_dataSource != null && index >= 0 && index < _dataSource.Count)
            {
                return _dataSource[index];
            }
            return null;
        }
        public override Java.Lang.Object GetItem(int position)
        {
            // Unlike getPickerItemAtIndex, this indexes the list directly, so the list must be set
            // and callers must stay within Count. It returns the item's value string as a Java
            // object.
            return _dataSource[position].value;
        }

        public override long GetItemId(int position)
        {
            // Items built with the key constructor keep the default id of 0.
            return _dataSource[position].id;

        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled convertView is reused only when it is a TextView. Otherwise a new
            // TextView is built.
            var cell = convertView as TextView;
            if (cell == null)
            {
                cell = new TextView(_ctx);
                AbsListView.LayoutParams viewLayoutParams = new AbsListView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                cell.LayoutParameters = viewLayoutParams;

                // Customization runs only when a cell is created, with isDropDown set to false for
                // the closed spinner.
                if (layoutDelegate != null)
                {
                    layoutDelegate.valuePickerAdapterCustomizeTextView(this, cell, parent, false);
                }
            }
            cell.Text = _dataSource[position].value;

            return cell; // this is the row view (or cell) that we return to be drawn.
        }

        public override int Count
        {
            get
            {
                if (_dataSource != null)
                {
                    return _dataSource.Count;
                }
                return 0;
            }
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            var cell = convertView as TextView;
            if (cell == null)
            {
                // Drop-down cells take their context from the parent list rather than from the
                // stored context, and the delegate is called with isDropDown set to true.
                cell = new TextView(parent.Context);
                AbsListView.LayoutParams viewLayoutParams = new AbsListView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                cell.LayoutParameters = viewLayoutParams;
                if (layoutDelegate != null)
                {
                    layoutDelegate.valuePickerAdapterCustomizeTextView(this, cell, parent, true);
                }
            }
            cell.Text = _dataSource[position].value;
            return cell; // this is the row view (or cell) that we return to be drawn.
        }
        /// <summary>
        /// A single view type matches ViewTypeCount of 1, so every recycled cell is a TextView made
        /// by this adapter.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return 0;
        }


        public override void RegisterDataSetObserver(DataSetObserver observer)
        {
            base.RegisterDataSetObserver(observer);
            this._observer = observer;
        }

        public override void UnregisterDataSetObserver(DataSetObserver observer)
        {
            base.UnregisterDataSetObserver(observer);
            if (this._observer == observer)
            {
                this._observer = null;
            }
        }
        public override bool HasStableIds
        {
            get
            {
                return false;
            }
        }

        public override bool IsEmpty
        {
            get
            {
                // A null list counts as empty, the same as a list with no items.
                return (this._dataSource == null || this._dataSource.Count == 0);
            }
        }
        public override int ViewTypeCount
        {
            get
            {
                return 1;
            }
        }

    }
}
