/*
 * Describes one route of a roadmap with its texts, gallery, MapGpx, features, length and points of
 * interest, all filled from JSON through private setters. Position, IsFirst and IsLast are
 * client-side state kept out of serialization. Position and IsLast must be assigned by the caller,
 * and IsFirst is derived from Position.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace com.braratro.lorvelor.Models
{
    public class Route
    {
        public Route()
        {
        }

        public Route(int? id = default(int?), string name = default(string), string abstractProperty = default(string), string description = default(string), string mainImage = default(string), IList<string> gallery = default(IList<string>), string mapGpx = default(string), IList<Feature> features = default(IList<Feature>), double? length = default(double?), IList<POI> pointOfInterest = default(IList<POI>))
        {
            ID = id;
            Name = name;
            AbstractProperty = abstractProperty;
            Description = description;
            MainImage = mainImage;
            Gallery = gallery;
            MapGpx = mapGpx;
            Features = features;
            Length = length;
            PointOfInterest = pointOfInterest;
        }

        [JsonProperty(PropertyName = "ID")]
        public int? ID { get; private set; }

        [JsonProperty(PropertyName = "Name")]
        public string Name { get; private set; }

        [JsonProperty(PropertyName = "Abstract")]
        public string AbstractProperty { get; private set; }

        [JsonProperty(PropertyName = "Description")]
        public string Description { get; private set; }

        [JsonProperty(PropertyName = "MainImage")]
        public string MainImage { get; private set; }

        [JsonProperty(PropertyName = "Gallery")]
        public IList<string> Gallery { get; private set; }

        [JsonProperty(PropertyName = "MapGpx")]
        public string MapGpx { get; private set; }

        [JsonProperty(PropertyName = "Features")]
        public IList<Feature> Features { get; private set; }

        [JsonProperty(PropertyName = "Length")]
        public double? Length { get; private set; }

        [JsonProperty(PropertyName = "PointOfInterest")]
        public IList<POI> PointOfInterest { get; private set; }

        /// <summary>
        /// Il numero della cartina successiva.
        /// Parte da 0.
        /// </summary>
        [JsonIgnore]
        public int Position { get; set; }

        [JsonIgnore]
        public bool IsFirst
        {
            get
            {
                // Example: for three routes at positions 0, 1 and 2, only the route at 0 reports
                // true; a route never given a Position also reports true, since int defaults to 0.
                return Position == 0;
            }
        }

        /// <summary>
        /// Independent of Position: nothing keeps the two in step, so the caller must set it on the
        /// route at the highest position, for example the one at 2 of three.
        /// </summary>
        [JsonIgnore]
        public bool IsLast { get; set; }
    }
}
