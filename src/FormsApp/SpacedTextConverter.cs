/*
 * Pads a string with the same number of spaces on both sides, with the count taken from the
 * parameter.
 */
using System;
using DorviNor;
using TaltaDex;
using System.Text;

namespace FormsApp
{
    public class SpacedTextConverter : BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter, string language)
        {
            try
            {
                var text = value as string;
                int spaceNum = 0;
                // A missing or non-numeric parameter gives 0 spaces, so the text comes back
                // without padding. For example, parameter 2 turns abc into two spaces, abc, then
                // two more spaces.
                int.TryParse(parameter as string, out spaceNum);
                StringBuilder sb = new StringBuilder(spaceNum);
                for (int i = 0; i < spaceNum; i++ )
                {
                    sb.Append(" ");
                }
                return sb.ToString() + text + sb.ToString();
            }
            catch (Exception exc)
            {
                SKLog.log(exc);
            }

            return value;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }
    }
}
