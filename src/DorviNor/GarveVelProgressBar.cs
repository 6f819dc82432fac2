/*
 * Adds a bindable BarColor value to the Forms progress bar, blue by default and bound one-way,
 * kept in the bindable property store.
 */
using Xamarin.Forms;

namespace DorviNor
{
	public class GarveVelProgressBar : ProgressBar
	{

		public static readonly BindableProperty BarColorProperty = BindableProperty.Create("BarColor", typeof(Color), typeof(GarveVelProgressBar), Color.Blue, BindingMode.OneWay);

		public Color BarColor
		{
			get { return (Color)this.GetValue(BarColorProperty); }
			set { this.SetValue(BarColorProperty, value); }
		}

	}
}
