/*
 * Declares a Label subclass with a settable Lines count that starts at one.
 */
using Xamarin.Forms;
namespace DorviNor
{
    public class GarveVelLabelWithLineHeight : Label
    {
        public int Lines { get; set; } = 1;
    }
}
