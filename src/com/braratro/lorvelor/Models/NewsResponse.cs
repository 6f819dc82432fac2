using Newtonsoft.Json;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Wrapper for a single News item; ResponseData is null when the server sends none.
	/// </summary>
	public class NewsResponse
	{
		public NewsResponse()
		{
		}

		/// <summary>
		/// All arguments default to null, matching the parameterless constructor.
		/// </summary>
		public NewsResponse(News responseData = null, bool? result = default(bool?), int? errorCode = default(int?), string errorMessage = null)
		{
			ResponseData = responseData;
			Result = result;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ResponseData")]
		public News ResponseData { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "Result")]
		public bool? Result { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ErrorCode")]
		public int? ErrorCode { get; set; }

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ErrorMessage")]
		public string ErrorMessage { get; set; }
	}
}
