/*
 * Gives a cell height from a hidden flag. When the flag is false, the height is the parameter
 * parsed as an integer; otherwise it is -1.
 */
using System;
using Xamarin.Forms;

namespace FormsApp
{
    public class ResizableListViewCellHeightConverter : DorviNor.BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter, string language)
        {
            bool? hidden = value as bool?;
            string parameterString = parameter as string;
            int size = -1;
            // An unparsable parameter leaves size at 0, so a visible cell then gets height 0.
            int.TryParse(parameterString, out size);
            if (hidden.HasValue && !hidden.Value)
            {
                return size;
            }

            return -1;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }
    }
}
