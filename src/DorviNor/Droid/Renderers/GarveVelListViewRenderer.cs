/*
 * Android renderer for GarveVelListView that swaps in SKAndroidFormsListView as the native list.
 * It applies the element's scrollbar placement and, when requested, a transparent cell selector.
 * Scrollbar placement is applied when the element is attached and again on each change of
 * ScrollPosition or SelectionType. The selector is set only at attach time.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using System.ComponentModel;
using Android.Graphics.Drawables;
using Android.Graphics;

using DorviNor;

[assembly: ExportRenderer(typeof(DorviNor.GarveVelListView), typeof(DorviNor.Droid.Renderers.GarveVelListViewRenderer))]

namespace DorviNor.Droid.Renderers
{
    /// <summary>
    /// Renderer for GarveVelListView: it creates the touch-aware native list and applies the
    /// scrollbar side and selector from the shared element.
    /// </summary>
    public class GarveVelListViewRenderer : ListViewRenderer
    {
        /// <summary>
        /// Typed view of Element; the cast throws if the element is another ListView type.
        /// </summary>
        GarveVelListView ListView
        {
            get { return (GarveVelListView)Element; }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ListView> e)
        {
            base.OnElementChanged(e);
            SetLayout();
            SetSelector();
        }
        
        protected override Android.Widget.ListView CreateNativeControl()
        {
            return new SKAndroidFormsListView(Context);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == GarveVelListView.ScrollPositionProperty.PropertyName || e.PropertyName == GarveVelListView.SelectionTypeProperty.PropertyName)
            {
                SetLayout();
            }
        }

        /// <summary>
        /// Default and Inverted show the vertical scrollbar on the standard side or on the left;
        /// None hides it. Any other value leaves the native settings unchanged.
        /// </summary>
        public void SetLayout()
        {
            switch (ListView.ScrollPosition)
            {
                case SKListViewScrollPosition.Default:
                    Control.VerticalScrollBarEnabled = true;
                    Control.VerticalScrollbarPosition = ScrollbarPosition.Default;
                    break;
                case SKListViewScrollPosition.Inverted:
                    Control.VerticalScrollBarEnabled = true;
                    Control.VerticalScrollbarPosition = ScrollbarPosition.Left;
                    break;
                case SKListViewScrollPosition.None:
                    Control.VerticalScrollBarEnabled = false;
                    break;
            }
        }

        protected void SetSelector()
        {
            GarveVelListView skListView = (this.Element as GarveVelListView);
            // With the flag off, the native list keeps its default selector.
            if (skListView.HasTransparentCellSelector)
            {
                Control.Selector = getListViewSelector(Android.Graphics.Color.Transparent);
            }
        }

        /// <summary>
        /// Builds a selector with one entry that shows the given color only while the window has
        /// focus. In other states no entry matches, so nothing is drawn. Passing a transparent
        /// color makes the highlight invisible.
        /// </summary>
        public static StateListDrawable getListViewSelector(Android.Graphics.Color color)
        {
            {
                StateListDrawable drawable = new StateListDrawable();
                drawable.AddState(new[] { Android.Resource.Attribute.StateWindowFocused }, new ColorDrawable(color));
                return (drawable);
            }
        }
    }
}
