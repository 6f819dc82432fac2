/*
 * Describes a roadmap with its texts, images, map files, total lengths, the Route list and
 * features, all filled from JSON through private setters. CurrentSearchBy is the only member not
 * taken from the JSON. It reads the app singleton on every access, so each Roadmap reports the
 * same search mode at any given moment.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.braratro.lorvelor.Models
{
    public class Roadmap
    {
        /// <summary>
        /// JsonIgnore keeps this out of serialization; without it, Json.NET would write the
        /// singleton's value into every serialized Roadmap.
        /// </summary>
        [JsonIgnore]
        public FormsApp.ViewModels.AppRoadmapViewModel.RoadmapSearchBy CurrentSearchBy
        {
            get
            {
                // Nothing is stored per instance; the result is whatever AppSingleton.Instance
                // holds when the getter runs, so code that reads it later may see a different
                // value.
                return FormsApp.AppSingleton.Instance.CurrentSearchBy;
            }
        }

        public Roadmap()
        {
        }

        public Roadmap(int? id = default(int?), string name = default(string), string abstractProperty = default(string), string description = default(string), string howArrive = default(string), string whereEat = default(string), string whereSleep = default(string), string mainImage = default(string), string mapImage = default(string), IList<string> gallery = default(IList<string>), string mapPDF = default(string), double? totalLength = default(double?), double? totalLengthSumFromRoute = default(double?), IList<Route> routes = default(IList<Route>), IList<Feature> features = default(IList<Feature>))
        {
            ID = id;
            Name = name;
            AbstractProperty = abstractProperty;
            Description = description;
            HowArrive = howArrive;
            WhereEat = whereEat;
            WhereSleep = whereSleep;
            MainImage = mainImage;
            MapImage = mapImage;
            Gallery = gallery;
            MapPDF = mapPDF;
            TotalLength = totalLength;
            TotalLengthSumFromRoute = totalLengthSumFromRoute;
            Routes = routes;
            Features = features;
        }

        [JsonProperty(PropertyName = "ID")]
        public int? ID { get; private set; }

        [JsonProperty(PropertyName = "Name")]
        public string Name { get; private set; }

        [JsonProperty(PropertyName = "Abstract")]
        public string AbstractProperty { get; private set; }

        [JsonProperty(PropertyName = "Description")]
        public string Description { get; private set; }

        [JsonProperty(PropertyName = "HowArrive")]
        public string HowArrive { get; private set; }

        [JsonProperty(PropertyName = "WhereEat")]
        public string WhereEat { get; private set; }

        [JsonProperty(PropertyName = "WhereSleep")]
        public string WhereSleep { get; private set; }

        [JsonProperty(PropertyName = "MainImage")]
        public string MainImage { get; private set; }

        [JsonProperty(PropertyName = "MapImage")]
        public string MapImage { get; private set; }

        [JsonProperty(PropertyName = "Gallery")]
        public IList<string> Gallery { get; private set; }

        [JsonProperty(PropertyName = "MapPDF")]
        public string MapPDF { get; private set; }

        /// <summary>
        /// TotalLength and TotalLengthSumFromRoute both arrive from the JSON; nothing here sums the
        /// Length of each Route, so the two can differ and either can be null.
        /// </summary>
        [JsonProperty(PropertyName = "TotalLength")]
        public double? TotalLength { get; private set; }

        [JsonProperty(PropertyName = "TotalLengthSumFromRoute")]
        public double? TotalLengthSumFromRoute { get; private set; }

        /// <summary>
        /// Each Route arrives with Position 0 and IsLast false, because those members are
        /// JsonIgnore; code that needs them must set them after loading.
        /// </summary>
        [JsonProperty(PropertyName = "Routes")]
        public IList<Route> Routes { get; private set; }

        [JsonProperty(PropertyName = "Features")]
        public IList<Feature> Features { get; private set; }
    }
}
