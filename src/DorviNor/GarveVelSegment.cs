/*
 * Builds a one-row Grid of equal-width buttons from DataSource. The button whose item Index equals
 * actualItemIndex is Accent-coloured and the others are gray. Setting DataSource, MaxItems or
 * OnClick, in code or through bindings via the property-changed callbacks, clears the grid and
 * rebuilds it with Redraw. The column count is the larger of 5 and MaxItems, capped at the item
 * count, and items past it are not shown. A tap stores the item's Index in actualItemIndex and
 * calls OnClick, but changing actualItemIndex does not redraw by itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DorviNor
{
    public class GarveVelSegment : Grid
    {
        public static readonly BindableProperty DataSourceProperty =
            BindableProperty.Create(nameof(DataSource), typeof(ICollection), typeof(GarveVelSegment), default(ICollection),
                                    BindingMode.TwoWay,
                                    propertyChanged: DataSourceChanged);

        public virtual ICollection DataSource
        {
            set
            {
                // SetValue raises DataSourceChanged, which re-enters this setter with the same
                // value; SetValue then changes nothing, so the chain ends.
                SetValue(DataSourceProperty, value);
                Redraw();
            }
            get
            {
                return (ICollection)GetValue(DataSourceProperty);
            }
        }

        /// <summary>
        /// Funnels binding changes into the setter so they trigger Redraw.
        /// </summary>
        static void DataSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (GarveVelSegment)bindable;
            view.DataSource = (ICollection)newValue;
        }

        public static readonly BindableProperty MaxItemsProperty =
            BindableProperty.Create(nameof(MaxItems), typeof(int?), typeof(GarveVelSegment), default(int?),
                                    BindingMode.TwoWay,
                                    propertyChanged: MaxItemsChanged);

        public int? MaxItems
        {
            set
            {
                SetValue(MaxItemsProperty, value);
                Redraw();
            }
            get
            {
                return (int?)GetValue(MaxItemsProperty);
            }
        }

        static void MaxItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (GarveVelSegment)bindable;
            view.MaxItems = (int?)newValue;
        }

        public static readonly BindableProperty OnClickProperty =
            BindableProperty.Create(nameof(OnClick), typeof(Action<GarveVelSegmentItem>), typeof(GarveVelSegment), default(Action<GarveVelSegmentItem>),
                                    BindingMode.TwoWay,
                                    propertyChanged: OnClickChanged);

        public Action<GarveVelSegmentItem> OnClick
        {
            set
            {
                SetValue(OnClickProperty, value);
                Redraw();
            }
            get
            {
                return (Action<GarveVelSegmentItem>)GetValue(OnClickProperty);
            }
        }

        static void OnClickChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (GarveVelSegment)bindable;
            view.OnClick = (Action<GarveVelSegmentItem>)newValue;
        }

        /// <summary>
        /// Acts as a floor for the column limit, so a MaxItems below 5 has no effect.
        /// </summary>
        protected int DEFAULT_MAX_ITEMS = 5;

        /// <summary>
        /// Examples: MaxItems 3 with 8 items gives max(5,3)=5 and then min(5,8)=5; MaxItems 7 with
        /// 4 items gives 4.
        /// </summary>
        protected int GetMaxColumns()
        {
            var maxColumns = DEFAULT_MAX_ITEMS;
            if (MaxItems != null)
                maxColumns = Math.Max(maxColumns, (int)MaxItems);
            if (DataSource != null)
                maxColumns = Math.Min(maxColumns, DataSource.Count);
            return maxColumns;
        }

        /// <summary>
        /// True when there are more items than columns, so some are not shown.
        /// </summary>
        public bool IsResized
        {
            get 
            {
                return (DataSource != null && GetMaxColumns() < DataSource.Count);    
            }
        }

        /// <summary>
        /// Compared against each item's Index to choose the highlighted button; it starts at 1, the
        /// paginator's first page.
        /// </summary>
        public int actualItemIndex = 1;

        protected void Redraw()
        {
            Children.Clear();
            RowDefinitions.Clear();
            ColumnDefinitions.Clear();
            if (DataSource != null)
            {
                var columns = GetMaxColumns();
                if (MaxItems != null)
                    columns = Math.Min(Math.Max(DEFAULT_MAX_ITEMS, (int)MaxItems), DataSource.Count);

                // A single auto-height row holds all the buttons.
                RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

                for (int i = 0; i < columns; i++)
                {
                    ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                }

                var col = 0;

                foreach (var item in DataSource)
                {
                    // Stops adding buttons once every column is filled, dropping the remaining
                    // items.
                    if (col >= columns)
                        return;

                    var visualItem = item as GarveVelSegmentItem;
                    // Entries that are not GarveVelSegmentItem get a placeholder whose Index and
                    // Key are the column number and whose Title is "UND:" followed by it.
                    if (item is GarveVelSegmentItem)
                        visualItem = item as GarveVelSegmentItem;
                    else
                        visualItem = new GarveVelSegmentItem
                        {
                            Index = col,
                            Key = (col).ToString(),
                            Title = "UND:" + (col).ToString()
                        };
                    
                    var btn = new GarveVelButton()
                    {
                        Text = visualItem.Title,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };  

                    if (actualItemIndex == visualItem.Index)
                    {
                        btn.TextColor = Color.Accent;
                    }
                    else
                        btn.TextColor = Color.Gray;

                    // The handler captures this iteration's item; without an OnClick, a tap only
                    // logs and leaves actualItemIndex unchanged.
                    btn.Clicked += (sender , args) =>
                    {
                        if (OnClick != null)
                        {
                            actualItemIndex = visualItem.Index;
                            OnClick(visualItem);
                        }
                        else
                            TaltaDex.SKLog.debug("Invoked empty method");
                    };

                    // col++ places each button in the next column of row 0.
                    Children.Add(btn, col++, 0);
                }
            }
        }
    }
}
