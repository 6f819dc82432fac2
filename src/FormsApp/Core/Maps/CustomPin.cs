using Xamarin.Forms.GoogleMaps;

namespace FormsApp.Core.Maps
{
    /// <summary>
    /// A map pin with its icon name; PoiIndex is the position in the form's POI list, -1 for
    /// pins that are not POIs (route start/end, users).
    /// </summary>
    public class CustomPin
    {
        public Pin Pin { get; set; }
        public string Image { get; set; }
        public int PoiIndex { get; set; } = -1;
    }
}
