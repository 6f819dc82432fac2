using Newtonsoft.Json;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Wrapper for a single Roadmap; ResponseData is null when absent.
	/// </summary>
	public class RoadmapResponse
	{
		public RoadmapResponse()
		{
		}

		/// <summary>
		/// Every argument defaults to null.
		/// </summary>
		public RoadmapResponse(Roadmap responseData = null, bool? result = default(bool?), int? errorCode = default(int?), string errorMessage = null)
		{
			ResponseData = responseData;
			Result = result;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ResponseData")]
		public Roadmap ResponseData { get; set; }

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
