using Newtonsoft.Json;
using System;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// POI search filter; each field is nullable so an unset criterion is serialized as null rather
	/// than as zero.
	/// </summary>
	public class PoiSearch
	{
		public PoiSearch()
		{
		}

		/// <summary>
		/// Type and Region are integer IDs, unlike POI.Type, which holds a full PoiType object.
		/// </summary>
		public PoiSearch(int? type = default(int?), int? region = default(int?), string name = null, GpsPoint coords = null, int? radius = default(int?))
		{
			Type = type;
			Region = region;
			Name = name;
			Coords = coords;
			Radius = radius;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Type")]
		public int? Type { set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Region")]
		public int? Region { set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Name")]
		public string Name { set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Coords")]
		public GpsPoint Coords { set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Radius")]
		public int? Radius { set; get; }
	}
}
