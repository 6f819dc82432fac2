using Newtonsoft.Json;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Roadmap search filter; null fields mean the criterion is unset.
	/// </summary>
	public class RoadmapSearch
	{
		public RoadmapSearch()
		{
		}

		/// <summary>
		/// Length bounds are double while duration bounds are int; nothing here checks that From is
		/// not greater than To.
		/// </summary>
		public RoadmapSearch(int? mode = default(int?), int? region = default(int?), string name = null, string difficulty = null, double? lengthFrom = default(double?), double? lengthTo = default(double?), int? durationFrom = default(int?), int? durationTo = default(int?))
		{
			Mode = mode;
			Region = region;
			Name = name;
			// Difficulty is a string, matching the string list in RoadmapDifficultiesResponse.
			Difficulty = difficulty;
			LengthFrom = lengthFrom;
			LengthTo = lengthTo;
			DurationFrom = durationFrom;
			DurationTo = durationTo;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Mode")]
		public int? Mode { set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Region")]
		public int? Region { set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Name")]
		public string Name { set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Difficulty")]
		public string Difficulty { set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "LengthFrom")]
		public double? LengthFrom { set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "LengthTo")]
		public double? LengthTo { set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "DurationFrom")]
		public int? DurationFrom { set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "DurationTo")]
		public int? DurationTo { set; get; }
	}
}
