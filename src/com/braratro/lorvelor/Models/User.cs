using Newtonsoft.Json;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// User account, also sent back to the server; the JSON keys First_name and Last_name use
	/// underscores, unlike the C# names.
	/// </summary>
	public class User
	{
		public User()
		{
		}

		/// <summary>
		/// Longitude comes before latitude in this parameter list; passing them in latitude,
		/// longitude order compiles and swaps them.
		/// </summary>
		public User(int? id = default(int?), string firstName = null, string lastName = null, string email = null, string password = null, string tokenString = null, double? longitude = default(double?), double? latitude = default(double?), bool? sharePosition = default(bool?), string fbToken = null, string googleToken = null, string urlAvatar = null, bool? newsletter = default(bool?))
		{
			ID = id;
			FirstName = firstName;
			LastName = lastName;
			Email = email;
			Password = password;
			TokenString = tokenString;
			// These two assignments store the arguments exactly as given, so argument order
			// decides which field gets which value.
			Longitude = longitude;
			Latitude = latitude;
			// SharePosition is nullable, so an unset value is serialized as null rather than
			// false.
			SharePosition = sharePosition;
			FbToken = fbToken;
			GoogleToken = googleToken;
			UrlAvatar = urlAvatar;
			Newsletter = newsletter;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ID")]
		public int? ID { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "First_name")]
		public string FirstName { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Last_name")]
		public string LastName { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Email")]
		public string Email { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Password")]
		public string Password { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "TokenString")]
		public string TokenString { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Longitude")]
		public double? Longitude { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Latitude")]
		public double? Latitude { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "SharePosition")]
		public bool? SharePosition { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "FbToken")]
		public string FbToken { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "GoogleToken")]
		public string GoogleToken { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "UrlAvatar")]
		public string UrlAvatar { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Newsletter")]
		public bool? Newsletter { get; set; }
	}
}
