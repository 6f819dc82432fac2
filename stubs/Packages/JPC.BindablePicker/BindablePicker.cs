// Stand-in for JPC.BindablePicker (not served here): the base class of GarveVelPicker. The Forms 5 Picker already binds
// ItemsSource, SelectedItem and SelectedIndex, so nothing is added to it.
using Xamarin.Forms;

namespace JPC.BindablePicker
{
    public class BindablePicker : Picker
    {
    }
}
