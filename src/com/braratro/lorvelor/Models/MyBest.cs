using Newtonsoft.Json;
using System.Collections.Generic;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Bundles foot routes, bike routes, POIs and news in one payload; any list the server omits
	/// stays null, not empty.
	/// </summary>
	public class MyBest
	{
		public MyBest()
		{
		}

		/// <summary>
		/// Both Roadmap lists share one element type; only the argument position tells foot from
		/// bike, so swapping them compiles silently.
		/// </summary>
		public MyBest(IList<Roadmap> roadmapByFoot = null, IList<Roadmap> roadmapByBike = null, IList<POI> pOI = null, IList<News> news = null)
		{
			RoadmapByFoot = roadmapByFoot;
			RoadmapByBike = roadmapByBike;
			this.POI = pOI;
			this.News = news;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "RoadmapByFoot")]
		public IList<Roadmap> RoadmapByFoot { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "RoadmapByBike")]
		public IList<Roadmap> RoadmapByBike { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "POI")]
		public IList<POI> POI { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "News")]
		public IList<News> News { get; set; }
	}
}
