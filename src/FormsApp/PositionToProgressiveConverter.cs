/*
 * Turns a zero-based position into a two-digit label. The label is shifted by the parameter, and
 * an arrow marks the side of the shift.
 */
using System;
using DorviNor;

namespace FormsApp
{
    public class PositionToProgressiveConverter : BaseConverter
    {
		public override object Convert(object value, Type targetType, object parameter, string language)
		{
            int? position = value as int?;
            string numsPar = parameter as string;
            int nums = 0;
            int.TryParse(numsPar, out nums);

            var prefix = (nums < 0 ? "◂ " : "");
            var suffix = (nums > 0 ? " ▸" : "");

            if (!position.HasValue) return "";
            // For example, position 2 with parameter -1 gives "◂ 02", and with parameter 1 gives
            // "04 ▸". A null position gives an empty string.
            return string.Format("{1}{0:00}{2}", position.Value + 1 + nums, prefix, suffix);
		}
		public override object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			return null;
		}
	}
}
