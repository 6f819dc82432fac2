/*
 * Holds one GPX point with a name, coordinates, elevation and a time string, and turns its
 * coordinates into a Google Maps position. Callers can build it from numbers or from raw text.
 */
using System.Globalization;

namespace FormsApp.Core.GPX
{
    public class GPXTrack
    {
        public string Name { get; set; } = "";
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Elevation { get; set; }
        public string Time { get; set; } = "";

        public GPXTrack(string Name, double Latitude, double Longitude, double Elevation, string Time)
        {
            this.Name = Name;
            this.Latitude = Latitude;
            this.Longitude = Longitude;
            this.Elevation = Elevation;
            this.Time = Time;
        }

        /// <summary>
        /// Each null text field becomes 0. Other text is parsed with the invariant culture, so
        /// "45.5" reads as 45.5 whatever the device locale. Malformed text throws a
        /// FormatException.
        /// </summary>
        public GPXTrack(string Name, string Latitude, string Longitude, string Elevation, string Time)
        {
            this.Name = Name;
            this.Latitude = Latitude is not null ? double.Parse(Latitude, CultureInfo.InvariantCulture) : 0;
            this.Longitude = Longitude is not null ? double.Parse(Longitude, CultureInfo.InvariantCulture) : 0;
            this.Elevation = Elevation is not null ? double.Parse(Elevation, CultureInfo.InvariantCulture) : 0;
            this.Time = Time;
        }

        #region Public Methods

        /// <summary>
        /// Only latitude and longitude are used; elevation, time and name are not part of the
        /// returned position.
        /// </summary>
        public Xamarin.Forms.GoogleMaps.Position getPosition()
        {
            return new Xamarin.Forms.GoogleMaps.Position(Latitude, Longitude);
        }

        #endregion
    }
}
