using Newtonsoft.Json;
using System;
using System.Collections.Generic;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// News item; setters are private, so after construction the fields change only through this
	/// constructor or the JSON deserializer.
	/// </summary>
	public class News
	{
		public News()
		{
		}

		/// <summary>
		/// The abstractProperty argument maps to the JSON key "Abstract"; renaming the attribute
		/// breaks binding with the server.
		/// </summary>
		public News(int? id = default(int?), string title = null, string abstractProperty = null, string description = null, DateTime? date = default(DateTime?), string mainImage = null, IList<Feature> region = null)
		{
			ID = id;
			Title = title;
			AbstractProperty = abstractProperty;
			Description = description;
			Date = date;
			MainImage = mainImage;
			Region = region;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ID")]
		public int? ID { private set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Title")]
		public string Title { private set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Abstract")]
		public string AbstractProperty { private set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Description")]
		public string Description { private set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Date")]
		public DateTime? Date { private set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "MainImage")]
		public string MainImage { private set; get; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Region")]
		public IList<Feature> Region { private set; get; }
	}
}
