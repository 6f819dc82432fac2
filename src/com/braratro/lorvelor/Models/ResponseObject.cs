using Newtonsoft.Json;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Untyped response wrapper; ResponseData is object, so its content arrives as whatever
	/// Json.NET produces for an untyped value.
	/// </summary>
	public class ResponseObject
	{
		public ResponseObject()
		{
		}

		/// <summary>
		/// Argument order differs from the typed wrappers: result comes first and responseData
		/// last.
		/// </summary>
		public ResponseObject(bool? result = default(bool?), int? errorCode = default(int?), string errorMessage = null, object responseData = null)
		{
			Result = result;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
			ResponseData = responseData;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Result")]
		public bool? Result { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ErrorCode")]
		public int? ErrorCode { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ErrorMessage")]
		public string ErrorMessage { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ResponseData")]
		public object ResponseData { get; set; }
	}
}
