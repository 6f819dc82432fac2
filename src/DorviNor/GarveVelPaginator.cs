/*
 * Turns a page count into a windowed row of page buttons for the GarveVelSegment base. Setting
 * PageNumber builds one item per page and keeps at most the column limit of them around
 * actualItemIndex. It adds "<" and ">" items whose Index is the neighbouring page, then assigns
 * the result to DataSource, which redraws the grid. A tap makes the base class store the item's
 * Index in actualItemIndex before calling OnClick, but the window is rebuilt only when PageNumber
 * is set again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DorviNor
{
    public class GarveVelPaginator : GarveVelSegment
    {
        public static readonly BindableProperty PageNumberProperty =
            BindableProperty.Create(nameof(PageNumber), typeof(int?), typeof(GarveVelPaginator), default(int?),
                                    BindingMode.TwoWay,
                                    propertyChanged: PageNumberChanged);

        protected List<GarveVelSegmentItem> OriginalDataSource;

        public int? PageNumber
        {
            set
            {
                SetValue(PageNumberProperty, value);
                PaginatorRedraw();
            }
            get
            {
                return (int?)GetValue(PageNumberProperty);
            }
        }

        /// <summary>
        /// Routes binding-driven changes through the setter so they also rebuild the window;
        /// re-setting an equal value does not raise this callback again.
        /// </summary>
        static void PageNumberChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (GarveVelPaginator)bindable;
            view.PageNumber = (int?)newValue;
        }

        protected void PaginatorRedraw()
        {
            // Same limit as the base class uses: MaxItems can raise it above 5 but never lower it.
            var limit = DEFAULT_MAX_ITEMS;
            if (MaxItems != null)
                limit = Math.Max(limit, (int)MaxItems);
            if (PageNumber != null && (int)PageNumber > 0)
            {
                // Rebuilt on every redraw, with Index, Key and Title all equal to the 1-based page
                // number.
                OriginalDataSource = new List<GarveVelSegmentItem>();
                for (var page = 1; page <= PageNumber; page++)
                {
                    OriginalDataSource.Add(new GarveVelSegmentItem { Index= page, Key = (page).ToString() , Title = (page).ToString() });
                }
                var needIndicators = OriginalDataSource.Count > limit;
                var columns = Math.Min(limit, OriginalDataSource.Count);
                var windowItems = new List<GarveVelSegmentItem>();
                if (needIndicators && actualItemIndex > 1)
                    windowItems.Add(new GarveVelSegmentItem { Index = actualItemIndex - 1, Key = (actualItemIndex - 1).ToString() , Title = "<" });
                // Centres the window, kept within the pages; the arrows take their columns. With limit
                // 5 and current page 7, skip is 5, giving "<", 6, 7, 8, ">". On page 1 skip is 0, so
                // pages 1 to 4 show; with no arrows all pages show.
                var skip = actualItemIndex - limit / 2 > 0 ? actualItemIndex - limit / 2 : 0;
                // Counts the arrow items, which use up columns taken from the page items.
                var arrows = needIndicators ? (actualItemIndex > 1 ? 1 : 0) + (actualItemIndex != OriginalDataSource.Count ? 1 : 0) : 0;
                // The Math.Min keeps the last window full: with 10 pages, limit 5 and page 10,
                // take is 4 and skip drops from 8 to 6, giving "<", 7, 8, 9, 10.
                windowItems.AddRange(OriginalDataSource.Skip(Math.Min(skip, OriginalDataSource.Count - (columns - arrows))).Take(columns - arrows));
                if (needIndicators && actualItemIndex != OriginalDataSource.Count)
                    windowItems.Add(new GarveVelSegmentItem { Index = actualItemIndex + 1, Key = (actualItemIndex + 1).ToString() , Title = ">" });

                DataSource = windowItems;
            }
            else
            {
                // A null, zero or negative page count clears the segment.
                DataSource = new List<GarveVelSegmentItem>();
            }
        }
    }
}
