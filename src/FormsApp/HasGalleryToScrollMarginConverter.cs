/*
 * Produces a scroll margin that pulls content up by the shared top margin. When a gallery is
 * present, it adds 150 units of bottom space.
 */
using System;
using Xamarin.Forms;
using DorviNor;
using FormsApp.ViewModels;

namespace FormsApp
{
    public class HasGalleryToScrollMarginConverter : BaseConverter
	{
        public int TopMargin { get; private set; } 

        public override object Convert(object value, Type targetType, object parameter, string language)
        {
            bool? hasGallery = value as bool?;

            return new Thickness(0, -AppBaseViewModel.TopMargin, 0, (hasGallery.HasValue && hasGallery.Value ? 150 : 0));
        }

		public override object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
