/*
 * Chooses the search mode icon. BIKE loads Images.bike_light.png, and any other RoadmapSearchBy
 * value loads Images.trekking_light.png from embedded resources.
 */
using System;
using DorviNor;
using FormsApp.ViewModels;

namespace FormsApp
{
	public class SerchByToIconConverter : BaseConverter
	{
		public override object Convert(object value, Type targetType, object parameter, string language)
		{
			var selected = value as AppRoadmapViewModel.RoadmapSearchBy?;
			return ImageResourceExtension.GetImageFromResource("Images." + (selected.Value == AppRoadmapViewModel.RoadmapSearchBy.BIKE ? "bike" : "trekking") + "_light.png");
		}
		public override object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
