/*
 * ViewCell carrying a bindable HasTransparentCellSelector flag that defaults to true and is read
 * and written through its property wrapper.
 */
using Xamarin.Forms;

namespace DorviNor
{
	public class GarveVelViewCell : ViewCell
	{
		public GarveVelViewCell ()
		{
		}

		public bool HasTransparentCellSelector
		{
			get { return (bool)GetValue (HasTransparentCellSelectorProperty); }
			set { SetValue (HasTransparentCellSelectorProperty, value); }
		}

		public static readonly BindableProperty HasTransparentCellSelectorProperty =
			BindableProperty.Create ("HasTransparentCellSelector", typeof(bool), typeof(GarveVelListView), true);
	}
}
