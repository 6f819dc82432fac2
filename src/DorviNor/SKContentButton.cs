/*
 * Button that turns green once given non-empty text and red on empty text; the constructor starts
 * it red.
 */
using Xamarin.Forms;

namespace DorviNor
{
	public class SKContentButton : GarveVelButton
	{
		

		public new string Text 
		{
			get { return base.Text; }
			set {
				// An empty string keeps the old text and only turns the button red, while null is
				// not "" and takes the green path.
				if (value != "") {
					if (Device.OS == TargetPlatform.iOS) {
						base.Text = " " + value + " ";
					} else {
						base.Text = value;
					}
					BackgroundColor = Color.Green;
				} else {
					BackgroundColor = Color.Red;
				}
			}
		}

		public SKContentButton()
		{
			BackgroundColor = Color.Red;
		}
	}
}
