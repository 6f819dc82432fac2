/*
 * Chooses a list template for each image model by its Type. Evidence uses IconItemTemplate, images
 * in evidence or in the gallery use ImageItemTemplate, and Partner uses PartnerItemTemplate.
 */
using System;
using Xamarin.Forms;
using com.braratro.lorvelor.Models;
using Image = com.braratro.lorvelor.Models.Image;

namespace FormsApp.TemplateSelectors
{
    public class DocumentImageListTemplateSelector : DataTemplateSelector
	{
		public DataTemplate IconItemTemplate { get; set; }
        public DataTemplate ImageItemTemplate { get; set; }
        public DataTemplate PartnerItemTemplate { get; set; }


		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			if (item is Image)
			{
                switch ((item as Image).Type.Value) {
                    case ((int)Image.TypeEnum.Evidence):
                        return IconItemTemplate;
                    case ((int)Image.TypeEnum.ImageInEvidence):
                    case ((int)Image.TypeEnum.ImageInGallery):
                        return ImageItemTemplate;
                    case ((int)Image.TypeEnum.Partner):
                        return PartnerItemTemplate;
                }
			}

            // Items that are not images, and image types outside these cases, get no template.
            return null;
		}

	}
}
