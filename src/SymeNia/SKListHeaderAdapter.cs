/*
 * Maps a data source of sections, each with its rows, onto the flat positions of an Android
 * ListView. Each section takes one header position followed by its rows. All counts, ids and views
 * come from a delegate that is held only weakly. Positions are turned into SKIndexPath values and
 * back by walking the section counts from the start. Header views carry a string tag so a recycled
 * view is passed back only to the same kind of view. The header view at position 0 is cached until
 * the data is reloaded.
 */
#region

using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;

#endregion

namespace SymeNia
{
    public class SKListHeaderAdapter : BaseAdapter
    {
        #region properties

        /// <summary>
        /// Backing store for ListDelegate, held through a WeakReference so the adapter does not
        /// keep the delegate alive. Every method that uses the delegate checks it for null and
        /// falls back to 0 or null.
        /// </summary>
        protected WeakReference weakDelegate;
        public int fixedWidth { get; set; }

        public SKListHeaderAdapterDelegate ListDelegate
        {
            get { return (SKListHeaderAdapterDelegate) TaltaDex.SKUtils.getWeakObject(weakDelegate); }
            set { TaltaDex.SKUtils.setWeakObject(ref weakDelegate, value); }
        }

        /// <summary>
        /// The list is held weakly as well, so getCellAtPosition checks it for null before using
        /// it.
        /// </summary>
        protected WeakReference weakList;

        protected ListView listView
        {
            get { return (ListView) TaltaDex.SKUtils.getWeakObject(weakList); }
            set { TaltaDex.SKUtils.setWeakObject(ref weakList, value); }
        }

        #endregion


        #region view management

        /// <summary>
        /// Header view built for position 0. GetView returns it directly until flushCaches clears
        /// it, which happens on NotifyDataSetChanged or when position 0 is reloaded.
        /// </summary>
        protected View cellZeroCache;

        #endregion

        #region tag management

        /// <summary>
        /// Tag value put on header views. Row views get a null tag.
        /// </summary>
        protected string headerTag = "SKListHeader";

        #endregion

        protected bool isViewHeader(Android.Views.View view)
        {
            // Tag is a Java object, so a view counts as a header only when its tag is a Java
            // string equal to headerTag. A view with any other tag counts as a cell.
            return view != null && view.Tag != null && view.Tag is Java.Lang.String && headerTag.Equals((string)view.Tag);
        }

        protected bool isViewCell(Android.Views.View view)
        {
            return view != null && !isViewHeader(view);
        }

        /// <summary>
        /// Runs on the delegate's result, so it overwrites whatever tag the delegate set. A row
        /// view always ends up with a null tag, so the delegate cannot keep its own data in Tag.
        /// </summary>
        protected Android.Views.View getTaggedView(Android.Views.View view, bool isHeaderView)
        {
            if (view != null)
            {
                view.Tag = isHeaderView ? headerTag : null;
            }

            return view;
        }

        /// <summary>
        /// Passes convertView on only when it is the same kind as the view being built. Otherwise
        /// it returns null, so the delegate inflates a fresh view instead of binding header content
        /// into a row layout.
        /// </summary>
        protected Android.Views.View getReusableView(Android.Views.View view, bool isHeaderView)
        {
            if (view != null)
            {
                if (isHeaderView)
                {
                    if (isViewHeader(view))
                    {
                        return view;
                    }
                }
                else
                {
                    if (isViewCell(view))
                    {
                        return view;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The list is optional here. attachToList can be called later to bind one.
        /// </summary>
        public SKListHeaderAdapter(SKListHeaderAdapterDelegate listDelegate, ListView listView = null)
        {
            ListDelegate = listDelegate;
            attachToList(listView);
        }

        /// <summary>
        /// Each call adds another ItemClick handler. Attaching the same list twice therefore
        /// delivers ItemSelected twice per click.
        /// </summary>
        public void attachToList(ListView listView)
        {
            if (listView != null)
            {
                this.listView = listView; // we keep weak reference to list, there is no need to keep list reference
                listView.Adapter = this;
                listView.ItemClick += ListView_ItemClick;
            }
        }

        /// <summary>
        /// Header positions reach the delegate too, as a section-only index path (isSection). Rows
        /// arrive with their row number inside the section.
        /// </summary>
        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var indexPath = indexPathForRow(e.Position);
            if (ListDelegate != null)
            {
                ListDelegate.ItemSelected(this, indexPath);
            }
        }

        /// <summary>
        /// Used for header positions by GetItemId(int). Without a delegate every header id is 0.
        /// </summary>
        public virtual long GetSectionId(int section)
        {
            if (ListDelegate != null)
            {
                return ListDelegate.GetSectionId(this, section);
            }

            return 0;
        }

        public virtual long GetItemId(SKIndexPath indexPath)
        {
            if (ListDelegate != null)
            {
                return ListDelegate.GetItemId(this, indexPath);
            }

            return 0;
        }

        /// <summary>
        /// Read again on every loop pass in the indexing methods below, so the delegate's count
        /// should be cheap to compute and stable during a layout pass.
        /// </summary>
        protected virtual int GetSectionsCount()
        {
            if (ListDelegate != null)
            {
                return ListDelegate.GetSectionsCount(this);
            }

            return 0;
        }

        protected virtual int GetCountInSection(int section)
        {
            if (ListDelegate != null)
            {
                return ListDelegate.GetCountInSection(this, section);
            }

            return 0;
        }

        /// <summary>
        /// Recycles convertView only if it is tagged as a header, then tags the delegate's result
        /// as a header.
        /// </summary>
        public virtual Android.Views.View GetViewForHeader(int section, Android.Views.View convertView,
            Android.Views.ViewGroup parent)
        {
            if (ListDelegate != null)
            {
                return getTaggedView(ListDelegate.GetViewForHeader(this, section, getReusableView(convertView, true), parent), true);
            }

            return null;
        }

        /// <summary>
        /// Counterpart for rows: it recycles only untagged views and clears the tag on the result.
        /// </summary>
        public virtual Android.Views.View GetViewForItem(SKIndexPath indexPath,
            Android.Views.View convertView,
            Android.Views.ViewGroup parent)
        {
            if (ListDelegate != null)
            {
                return getTaggedView(ListDelegate.GetViewForItem(this, indexPath, getReusableView(convertView, false), parent), false);
            }

            return null;
        }

        /// <summary>
        /// Hook called by GetView with the flat position after each row view is built. Header views
        /// never reach it. It does nothing by default.
        /// </summary>
        protected virtual void CustomizeRow(int row, Android.Views.View rowView)
        {
        }

        #region list indexing

        /// <summary>
        /// Walks the sections, adding each one's length (rows + 1). Example: sections with 2 and 3
        /// rows have lengths 3 and 4, so positions 0 and 3 are headers and 1, 2, 4, 5 and 6 are
        /// rows. Position 7 or beyond is past the end and returns false.
        /// </summary>
        protected bool isIndexHeader(int position)
        {
            var sectionStart = 0;
            for (var section = 0; section < GetSectionsCount(); section++)
            {
                var rows = GetCountInSection(section);
                var sectionLength = (rows + 1); // +1 is for header

                if (position < (sectionStart + sectionLength))
                {
                    return position == sectionStart;
                }

                sectionStart += sectionLength;
            }

            return false;
        }

        /// <summary>
        /// Same walk as isIndexHeader. Example with sections of 2 and 3 rows: position 5 falls in
        /// section 1, which starts at 3, so row = 5 - 1 - 3 = 1. A position past the end returns
        /// the default SKIndexPath.
        /// </summary>
        protected SKIndexPath indexPathForRow(int position)
        {
            var sectionStart = 0;

            for (var section = 0; section < GetSectionsCount(); section++)
            {
                var rows = GetCountInSection(section);
                var sectionLength = (rows + 1); // +1 is for header

                if (position < (sectionStart + sectionLength))
                {
                    if (position == sectionStart)
                    {
                        return new SKIndexPath(section); // This is a section header
                    }

                    var row = position - 1 - sectionStart;

                    return new SKIndexPath(section, row); // This is a normal row
                }

                sectionStart += sectionLength;
            }

            return default(SKIndexPath);
        }

        /// <summary>
        /// Inverse of indexPathForRow: it adds up the lengths of all earlier sections. Example with
        /// sections of 2 and 3 rows: (1, 1) gives 3 + 1 + 1 = 5. The row is not checked against its
        /// section's count.
        /// </summary>
        protected int positionForIndexPath(SKIndexPath indexPath)
        {
            var sectionStart = 0;

            for (var section = 0; section < indexPath.section; section++)
            {
                var rows = GetCountInSection(section);
                var sectionLength = (rows + 1); // +1 is for header
                sectionStart += sectionLength;
            }

            if (indexPath.isSection)
            {
                return sectionStart;
            }

            return sectionStart + indexPath.row + 1; // + 1 is for heading
        }

        #endregion

        #region cell handling

        /// <summary>
        /// ListView only has child views for visible positions, so the position is offset by
        /// FirstVisiblePosition. Example: if the first visible position is 10, position 12 is child
        /// 2. An off-screen position returns null.
        /// </summary>
        protected Android.Views.View getCellAtPosition(int position)
        {
            if (listView != null)
            {
                var firstListItemPosition = listView.FirstVisiblePosition;
                var childIndex = position - firstListItemPosition;

                if (childIndex < 0 || childIndex >= listView.ChildCount)
                {
                    return null; // invisible
                }

                return listView.GetChildAt(childIndex);
            }

            return null;
        }

        #endregion

        #region data handling

        protected void flushCaches()
        {
            cellZeroCache = null;
        }

        protected int itemsId;

        public void reloadData()
        {
            NotifyDataSetChanged();
        }

        /// <summary>
        /// The cache is cleared before the base notify, so the relayout that follows cannot be
        /// handed the old position-0 view.
        /// </summary>
        public override void NotifyDataSetChanged()
        {
            flushCaches();
            itemsId++;
            base.NotifyDataSetChanged();
        }

        /// <summary>
        /// Rebinds a single visible view in place without a full relayout. The delegate's returned
        /// view is discarded, so this only takes effect when the delegate fills the view it is
        /// given. An off-screen index does nothing beyond the cache flush.
        /// </summary>
        public void reloadCellAtIndex(SKIndexPath indexPath)
        {
            if (positionForIndexPath(indexPath) == 0)
            {
                flushCaches();
            }

            var convertView = getCellAtIndex(indexPath);

            if (convertView != null)
            {
                if (indexPath.isSection)
                {
                    GetViewForHeader(indexPath.section, convertView, (Android.Views.ViewGroup)convertView.Parent);
                }
                else
                {
                    GetViewForItem(indexPath, convertView, (Android.Views.ViewGroup)convertView.Parent);
                }
            }
        }

        public Android.Views.View getCellAtIndex(SKIndexPath indexPath)
        {
            var position = positionForIndexPath(indexPath);

            return getCellAtPosition(position);
        }

        #endregion

        #region android adapter overrides

        /// <summary>
        /// No item objects are exposed. Callers get data through the delegate by index path.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        /// <summary>
        /// Header positions take the delegate's section id and rows take its item id. Both go into
        /// the one id space the list sees.
        /// </summary>
        public override long GetItemId(int position)
        {
            var indexPath = indexPathForRow(position);

            if (indexPath.isSection)
            {
                return GetSectionId(indexPath.section);
            }

            return GetItemId(indexPath);
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView,
            Android.Views.ViewGroup parent)
        {

            // Whenever any section exists, position 0 is the first section's header, so the cached
            // view can be returned without asking the delegate.
            if (position == 0 && cellZeroCache != null)
            {
                return cellZeroCache;
            }

            // The recycler may offer the cached position-0 view for another position. Dropping it
            // keeps the cached view from being rebound to other content while it is still cached.
            if (convertView == cellZeroCache)
            {
                convertView = null;
            }

            var indexPath = indexPathForRow(position);

            if (indexPath.isSection)
            {
                var result = GetViewForHeader(indexPath.section, convertView, parent);

                if (position == 0)
                {
                    cellZeroCache = result;
                }

                return result;
            }
            else
            {
                var result = GetViewForItem(indexPath, convertView, parent);
                this.CustomizeRow(position, result);
                return result;
            }
        }

        /// <summary>
        /// Two view types let the list recycle headers and rows separately. Rows are type 1 and
        /// headers type 2, so ViewTypeCount must take in 0 to 2.
        /// </summary>
        public override int ViewTypeCount => 3;

        /// <summary>
        /// Headers are type 2 and rows type 1, matching ViewTypeCount above.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (isIndexHeader(position))
            {
                return 2;
            }

            return 1;
        }

        /// <summary>
        /// Each section adds its rows plus one header. Example: sections of 2 and 3 rows give 7,
        /// and no sections give 0.
        /// </summary>
        public override int Count
        {
            get
            {
                var result = 0;

                for (var section = 0; section < GetSectionsCount(); section++)
                {
                    result += GetCountInSection(section) + 1;
                }

                return result;
            }
        }

        #endregion
    }
}
