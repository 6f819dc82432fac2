using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Point of interest; properties have private setters, so only this constructor or Json.NET's
	/// attribute-driven binding assigns them.
	/// </summary>
	public class POI
	{
		public POI()
		{
		}

		/// <summary>
		/// Distance is nullable and stays null unless the server supplies it; treat null as
		/// unknown, not as zero.
		/// </summary>
		public POI(int? id = default(int?), PoiType type = null, string name = null, string abstractProperty = null, string description = null, string mainImage = null, IList<string> gallery = null, IList<string> storyGallery = null, IList<string> storyGalleryThumbs = null, GpsPoint coordinates = null, IList<Feature> info = null, double? distance = default(double?))
		{
			ID = id;
			Type = type;
			Name = name;
			AbstractProperty = abstractProperty;
			Description = description;
			MainImage = mainImage;
			Gallery = gallery;
			// StoryGallery and StoryGalleryThumbs are separate lists; nothing here keeps their
			// counts aligned, so index-pairing them needs a bounds check.
			StoryGallery = storyGallery;
			StoryGalleryThumbs = storyGalleryThumbs;
			Coordinates = coordinates;
			Info = info;
			Distance = distance;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ID")]
		public int? ID { get; private set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Type")]
		public PoiType Type { get; private set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Name")]
		public string Name { get; private set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Abstract")]
		public string AbstractProperty { get; private set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Description")]
		public string Description { get; private set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "MainImage")]
		public string MainImage { get; private set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Gallery")]
		public IList<string> Gallery { get; private set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "StoryGallery")]
		public IList<string> StoryGallery { get; private set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "StoryGalleryThumbs")]
		public IList<string> StoryGalleryThumbs { get; private set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Coordinates")]
		public GpsPoint Coordinates { get; private set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Info")]
		public IList<Feature> Info { get; private set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Distance")]
		public double? Distance { get; private set; }
	}
}
