/*
 * Latitude and longitude pair with public setters; both are nullable doubles, so a point missing
 * either coordinate deserializes with null there rather than 0.
 */
using Newtonsoft.Json;

namespace com.braratro.lorvelor.Models
{
    public class GpsPoint
    {
        public GpsPoint()
        {
        }

        public GpsPoint(double? lat = default(double?), double? lng = default(double?))
        {
            Lat = lat;
            Lng = lng;
        }

        [JsonProperty(PropertyName = "Lat")]
        public double? Lat { get; set; }

        [JsonProperty(PropertyName = "Lng")]
        public double? Lng { get; set; }
    }
}
