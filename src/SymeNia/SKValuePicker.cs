/*
 * An AppCompat spinner that shows a list of SKValuePickerItem values through its own
 * SKValuePickerAdapter. The picker also acts as that adapter's layout delegate and pads each text
 * cell. Selection changes are reported to an SKValuePickerDelegate held through a weak reference.
 * Overriding SetSelection sends programmatic selections through SetSelectedPosition, so they reach
 * that delegate too.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Object = Java.Lang.Object;

namespace SymeNia
{
    public class SKValuePicker : AppCompatSpinner, SKValuePickerAdapterDelegate
    {
        protected SKValuePickerAdapter _adapter;

        public SKValuePicker(Context ctx) : base(ctx)
        {
            SKValuePickerInit(ctx);
        }

        public SKValuePicker(Context ctx, SKValuePickerDelegate actionDelegate, List<SKValuePickerItem> dataSource) : base(ctx)
        {
            SKValuePickerInit(ctx);
            this.actionDelegate = actionDelegate;
            changeDataSource(dataSource);
        }

        public SKValuePicker(Context ctx, SKValuePickerDelegate actionDelegate, List<string> dataSource) : base(ctx)
        {
            SKValuePickerInit(ctx);
            this.actionDelegate = actionDelegate;
            changeDataSource(itemsFromStrings(dataSource));
        }

        /// <summary>
        /// Every constructor runs this before setting data, because changeDataSource and the
        /// selection methods use _adapter.
        /// </summary>
        protected void SKValuePickerInit(Context ctx)
        {
            _adapter = new SKValuePickerAdapter(ctx, this);
            base.Adapter = _adapter;
        }

        protected WeakReference weakDelegate;
        public SKValuePickerDelegate actionDelegate
        {
            get
            {
                return (SKValuePickerDelegate)TaltaDex.SKUtils.getWeakObject(weakDelegate);
            }
            set
            {
                TaltaDex.SKUtils.setWeakObject(ref weakDelegate, value);
            }
        }

        /// <summary>
        /// This property is write-only and is applied only on API level 16 or higher. On lower
        /// levels it is ignored.
        /// </summary>
        public Color popupBackground
        {
            set
            {
                if ((int)(Build.VERSION.SdkInt) >= 16)
                {
                    SetPopupBackgroundDrawable(new ColorDrawable(value));
                }
            }
        }

        public SKValuePickerItem getSelectedPickerItem()
        {
            if (_adapter != null)
            {
                // Out-of-range positions, such as when nothing is selected, return null instead of
                // throwing.
                return _adapter.getPickerItemAtIndex(SelectedItemPosition);
            }
            return null;
        }

        /// <summary>
        /// A null list leaves the current data in place. Assigning a list makes the adapter notify
        /// its observers.
        /// </summary>
        public void changeDataSource(List<SKValuePickerItem> dataSource)
        {
            if (dataSource != null)
            {
                _adapter.dataSource = dataSource;
            }
        }

        public void fireNotify()
        {
            _adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Ids follow list order starting at zero, so ["Red", "Blue"] becomes item 0 "Red" and item
        /// 1 "Blue", both with no key.
        /// </summary>
        public static List<SKValuePickerItem> itemsFromStrings(List<string> original_data_source)
        {
            List<SKValuePickerItem> resultList = new List<SKValuePickerItem>();

            int identifier = 0;
            foreach (string item in original_data_source)
            {
                SKValuePickerItem valueItem = new SKValuePickerItem(identifier, item);
                resultList.Add(valueItem);
                identifier++;
            }

            return resultList;
        }

        /// <summary>
        /// Looks up the item at the event's position and reports it together with that position.
        /// </summary>
        protected void SKValuePicker_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (actionDelegate != null)
            {
                SKValuePickerItem item = _adapter.dataSource[e.Position];
                actionDelegate.valuePickerItemSelected(this, item, e.Position);
            }
        }

        public void SetSelectedPosition(int position, bool callDelegate)
        {
            // Calls the base SetSelection directly, because the override below would call back
            // into this method.
            base.SetSelection(position);
            if (callDelegate)
            {
                if (actionDelegate != null)
                {
                    // A negative position still goes to the spinner but is not reported. A
                    // position past the end of the data throws from the list indexer.
                    if (position >= 0)
                    {
                        SKValuePickerItem item = _adapter.dataSource[position];
                        actionDelegate.valuePickerItemSelected(this, item, position);
                    }
                }
            }
        }
        public override void SetSelection(int position)
        {
            SetSelectedPosition(position, true);
        }
        /// <summary>
        /// Virtual, so subclasses can restyle cells. Drop-down rows get twice the dipToPx(25) value
        /// as horizontal padding and the value itself as vertical padding. The closed spinner gets
        /// horizontal padding only.
        /// </summary>
        public virtual void valuePickerAdapterCustomizeTextView(SKValuePickerAdapter adapter, TextView textView, ViewGroup parent, bool isDropDown)
        {
            int padding = SKAndroidHelper.dipToPx(25);
            if (isDropDown)
            {
                textView.SetPadding(padding * 2, padding, padding * 2, padding);
            }
            else
            {
                textView.SetPadding(padding, 0, padding, 0);
            }

        }


    }
}
