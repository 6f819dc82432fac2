/*
 * Chooses the template for roadmap detail rows by item type. A Route uses the stop template, and
 * POI and News use their own templates. Every other item, including null, falls through to the
 * seller template.
 */
using Xamarin.Forms;
using com.braratro.lorvelor.Models;

namespace FormsApp.TemplateSelectors
{
    public class RoadmapDetailListTemplateSelector : DataTemplateSelector
	{
		public DataTemplate StopItemTemplate { get; set; }
		public DataTemplate PoiItemTemplate { get; set; }
		public DataTemplate NewsItemTemplate { get; set; }
		public DataTemplate SellerItemTemplate { get; set; }


		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			if (item is Route)
			{
				return StopItemTemplate;
			}
			else if (item is POI)
            {
				return PoiItemTemplate;
			}
			else if (item is News)
			{
				return NewsItemTemplate;
			}
			else
            {
				return SellerItemTemplate;
			}
		}
	}
}
