// Stand-in for CarouselView.FormsPlugin's Android renderer (not served here): the base of the app's CarouselViewControlRenderer,
// with its Context constructor and Init. It shows the page of the item at Position: the item template's view bound to that
// item, set as the control's Content, which the host shows.
using System.ComponentModel;
using System.Linq;
using CarouselView.FormsPlugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace CarouselView.FormsPlugin.Android
{
    public class CarouselViewRenderer : ViewRenderer<CarouselViewControl, global::Android.Views.View>
    {
        public CarouselViewRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        // Nothing to set up: the app registers its renderer with ExportRenderer.
        public static void Init()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<CarouselViewControl> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
                ShowPosition();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == CarouselViewControl.ItemsSourceProperty.PropertyName
                || e.PropertyName == CarouselViewControl.ItemTemplateProperty.PropertyName
                || e.PropertyName == CarouselViewControl.PositionProperty.PropertyName)
                ShowPosition();
        }

        void ShowPosition()
        {
            var items = Element.ItemsSource?.Cast<object>().ToList();
            int position = Element.Position;
            DataTemplate template = Element.ItemTemplate;
            if (items == null || template == null || position < 0 || position >= items.Count)
            {
                Element.Content = null;
                return;
            }
            object item = items[position];
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, Element);
            var page = (View)template.CreateContent();
            page.BindingContext = item;
            Element.Content = page;
        }
    }
}
