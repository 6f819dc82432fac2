/*
 * Wraps an HTML string in the shared page style with a fixed grey, left-aligned label look.
 */
using System;
using DorviNor;
using Xamarin.Forms;
using SymeNia;

namespace FormsApp
{
    public class LabelStyleHtmlSourceConverter : BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter, string language)
        {
            // Font size 17 and line height 20 go through SKAndroidHelper.dipToPx before being
            // written as px values in the inline CSS.
            var filter = String.Format("color:#AAAAAA;font-size:{0}px;width:80vw;max-width:80vw;line-height:{1}px;text-align:left;", SKAndroidHelper.dipToPx(17), SKAndroidHelper.dipToPx(20));
            return StyledHtmlSourceConverter.GetStyledSourceForHtml(value as string, filter);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }
    }
}
