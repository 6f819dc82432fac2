using Newtonsoft.Json;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Push subscription keyed in camelCase, unlike the PascalCase keys of the other models; the
	/// attributes keep that casing.
	/// </summary>
	public class PushSubscription
	{
		public PushSubscription()
		{
		}

		public PushSubscription(string endpoint = null, object expirationTime = null, Keys keys = null)
		{
			Endpoint = endpoint;
			// ExpirationTime is object so any JSON shape, including null, binds without a type
			// error.
			ExpirationTime = expirationTime;
			this.Keys = keys;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "endpoint")]
		public string Endpoint { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "expirationTime")]
		public object ExpirationTime { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "keys")]
		public Keys Keys { get; set; }
	}
}
