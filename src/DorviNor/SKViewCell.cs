/*
 * ViewCell with a HighlightSelection bindable property that is true by default and binds one way;
 * the cell only stores the value.
 */
using Xamarin.Forms;

namespace DorviNor
{
	public class SKViewCell : ViewCell
	{
		public static readonly BindableProperty HighlightSelectionProperty = BindableProperty.Create(
			"HighlightSelection", typeof(bool), typeof(SKViewCell), true, BindingMode.OneWay);

		public bool HighlightSelection
		{
			get { return (bool)GetValue(HighlightSelectionProperty); }
			set { SetValue(HighlightSelectionProperty, value); }
		}
	}
}
