/*
 * Registers a plain ButtonRenderer subclass as the Android renderer for every Xamarin.Forms
 * Button, with no added behaviour.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Xamarin.Forms.Button), typeof(DorviNor.Droid.GenericButtonRenderer))]

namespace DorviNor.Droid
{
    public class GenericButtonRenderer : ButtonRenderer
    {
        public GenericButtonRenderer()
        {
        }        
    }
}
