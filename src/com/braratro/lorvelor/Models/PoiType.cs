using Newtonsoft.Json;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// POI category; unlike POI, its setters are public so instances can be edited after
	/// deserialization.
	/// </summary>
	public class PoiType
	{
		public PoiType()
		{
		}

		/// <summary>
		/// All fields default to null, so a bare instance has no ID.
		/// </summary>
		public PoiType(int? id = default(int?), string name = null, string icon = null, string image = null, string description = null)
		{
			ID = id;
			Name = name;
			Icon = icon;
			this.Image = image;
			Description = description;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ID")]
		public int? ID { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Name")]
		public string Name { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Icon")]
		public string Icon { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Image")]
		public string Image { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Description")]
		public string Description { get; set; }
	}
}
