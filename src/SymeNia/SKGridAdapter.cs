/*
 * A GridView adapter that gets its count, items and cell views from an SKGridAdapterDelegate, and
 * holds both the delegate and the grid through weak references. It keeps the view made for
 * position 0 in cellZeroCache. When the grid asks for position 0 with that same view, the adapter
 * hands it back and skips the delegate call. Each NotifyDataSetChanged drops that cache and shifts
 * every item id by 1000.
 */
using System;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Runtime;
using Android.App;
using System.Runtime.CompilerServices;

namespace SymeNia
{
    public class SKGridAdapter : BaseAdapter
    {
        protected WeakReference weakDelegate;
        public SKGridAdapterDelegate AdapterDelegate
        {
            get
            {
                return (SKGridAdapterDelegate)TaltaDex.SKUtils.getWeakObject(weakDelegate);
            }
            set
            {
                TaltaDex.SKUtils.setWeakObject(ref weakDelegate, value);
            }
        }


        protected WeakReference weakGrid;
        protected GridView gridView
        {
            get
            {
                return (GridView)TaltaDex.SKUtils.getWeakObject(weakGrid);
            }
            set
            {
                TaltaDex.SKUtils.setWeakObject(ref weakGrid, value);
            }
        }


        /// <summary>
        /// A null grid is ignored. Otherwise the grid is stored and this adapter is installed on
        /// it.
        /// </summary>
        public void attachToGrid(GridView gridView)
        {
            if (gridView != null)
            {
                this.gridView = gridView;
                gridView.Adapter = this;
            }
        }
        public SKGridAdapter()
        {

        }
        public SKGridAdapter(GridView gridView, SKGridAdapterDelegate adapterDelegate)
        {
            AdapterDelegate = adapterDelegate;
            attachToGrid(gridView);
        }

        public SKGridAdapter(SKGridAdapterDelegate adapterDelegate)
        {
            AdapterDelegate = adapterDelegate;
        }

        public bool isCacheEnabled { get; set; } = true;
        View cellZeroCache = null;
        int itemsId = 0;

        public void flushCaches()
        {
            cellZeroCache = null;
        }

        public void reloadData()
        {
            NotifyDataSetChanged();
        }

        public override void NotifyDataSetChanged()
        {
            flushCaches();
            // For example, after two reloads itemsId is 2000, so position 5 reports id 2005.
            itemsId = itemsId + 1000;
            base.NotifyDataSetChanged();
        }


        public View getCellAtIndex(int position)
        {
            if (gridView != null)
            {
                int firstVisiblePosition = gridView.FirstVisiblePosition;
                // Only visible cells exist as children. With FirstVisiblePosition 10, position 12
                // is child 2, and positions outside the visible range return null.
                int wantedChild = position - firstVisiblePosition;
                if (wantedChild < 0 || wantedChild >= gridView.ChildCount)
                {
                    return null;
                }
                return gridView.GetChildAt(wantedChild);
            }
            return null;
        }

        public void reloadCellAtIndex(int position)
        {
            View c = getCellAtIndex(position);
            if (c != null)
            {
                // The cache is switched off so that GetView always calls the delegate, with the
                // existing cell as convertView. The returned view is discarded, so only changes
                // the delegate makes to that cell appear. The previous cache setting is restored
                // afterwards.
                bool cached = isCacheEnabled;
                isCacheEnabled = false;
                GetView(position, c, (ViewGroup)c.Parent);
                isCacheEnabled = cached;
            }
        }

        public override int Count
        {
            get
            {
                // Without a delegate the grid is empty, GetItem returns null and GetView returns
                // null.
                if (AdapterDelegate != null)
                {
                    return AdapterDelegate.GetItemsCount(gridView);
                }
                return 0;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            if (AdapterDelegate != null)
            {
                return AdapterDelegate.GetItem(gridView, position);
            }
            return null;
        }

        public override long GetItemId(int position)
        {
            return itemsId + position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (isCacheEnabled)
            {
                // When position 0 is recycling its own cached cell, that cell is returned
                // unchanged. If the cached cell arrives for any other position it is being reused
                // there, so the cache is dropped.
                if (position == 0 && cellZeroCache != null && convertView == cellZeroCache)
                {
                    return cellZeroCache;
                }
                if (convertView == cellZeroCache)
                {
                    cellZeroCache = null;
                }
            }

            if (AdapterDelegate != null)
            {
                View newView = AdapterDelegate.GetView(gridView, position, convertView, parent);
                if (isCacheEnabled)
                {
                    // The new view is cached for position 0 unless convertView equals the current
                    // cache. When both are null, as on a first call with no recycled view, nothing
                    // is cached.
                    if (position == 0 && convertView != cellZeroCache)
                    {
                        cellZeroCache = newView;
                    }
                }
                return newView;
            }
            return null;
        }
    }
}
