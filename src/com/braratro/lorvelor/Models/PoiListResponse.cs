using Newtonsoft.Json;
using System.Collections.Generic;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Wrapper for a list of POI; ResponseData is null whenever the key is missing from the reply.
	/// </summary>
	public class PoiListResponse
	{
		public PoiListResponse()
		{
		}

		/// <summary>
		/// Omitted arguments stay null, equal to the parameterless constructor.
		/// </summary>
		public PoiListResponse(IList<POI> responseData = null, bool? result = default(bool?), int? errorCode = default(int?), string errorMessage = null)
		{
			ResponseData = responseData;
			Result = result;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ResponseData")]
		public IList<POI> ResponseData { get; set; }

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
