/*
 * A ListView adapter that forwards the count, items, ids, view types and views to an
 * SKListAdapterDelegate, passing the attached ListView with each call. The delegate and the list
 * are held only through weak references, so both must be kept alive elsewhere. Without a delegate
 * the list is empty, ids equal positions, and every row has view type 0.
 */
using System;

using Android.Widget;
using Android.Views;

namespace SymeNia
{
    public class SKListAdapter : BaseAdapter
    {

        protected WeakReference weakDelegate;
        public SKListAdapterDelegate AdapterDelegate
        {
            get
            {
                return (SKListAdapterDelegate)TaltaDex.SKUtils.getWeakObject(weakDelegate);
            }
            set
            {
                TaltaDex.SKUtils.setWeakObject(ref weakDelegate, value);
            }
        }


        protected WeakReference weakList;
        protected ListView listView
        {
            get
            {
                return (ListView)TaltaDex.SKUtils.getWeakObject(weakList);
            }
            set
            {
                TaltaDex.SKUtils.setWeakObject(ref weakList, value);
            }
        }


        public SKListAdapter() { }

        public SKListAdapter(SKListAdapterDelegate adapterDelegate)
        {
            AdapterDelegate = adapterDelegate;
        }

        public SKListAdapter(SKListAdapterDelegate adapterDelegate, ListView listView)
        {
            AdapterDelegate = adapterDelegate;
            // The delegate is set before attaching, so the adapter is complete by the time it
            // becomes the list's adapter.
            attachToList(listView);
        }

        /// <summary>
        /// A null list is ignored. Otherwise the list is stored and this adapter is installed on
        /// it.
        /// </summary>
        public void attachToList(ListView listView)
        {
            if (listView != null)
            {
                this.listView = listView;
                listView.Adapter = this;
            }
        }
        /// <summary>
        /// Makes the list query the delegate again for the count and the rows.
        /// </summary>
        public void reloadData()
        {
            NotifyDataSetChanged();
        }
        public override Java.Lang.Object GetItem(int position)
        {
            if (AdapterDelegate != null)
            {
                return AdapterDelegate.GetItem(listView, position);
            }
            return null;
        }

        public override long GetItemId(int position)
        {
            if (AdapterDelegate != null)
            {
                return AdapterDelegate.GetItemId(listView, position);
            }
            return position;
        }

        public override int Count
        {
            get
            {
                if (AdapterDelegate != null)
                {
                    return AdapterDelegate.GetItemsCount(listView);
                }
                return 0;
            }
        }

        public override int GetItemViewType(int position)
        {
            if (AdapterDelegate != null)
            {
                return AdapterDelegate.GetItemViewType(listView, position);
            }
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (AdapterDelegate != null)
            {
                return AdapterDelegate.GetView(listView, position, convertView, parent);
            }
            return null;
        }


    }
}
