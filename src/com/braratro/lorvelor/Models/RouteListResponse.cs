using Newtonsoft.Json;
using System.Collections.Generic;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Wrapper for a list of Route; ResponseData is null when the key is absent.
	/// </summary>
	public class RouteListResponse
	{
		public RouteListResponse()
		{
		}

		/// <summary>
		/// Omitted arguments stay null.
		/// </summary>
		public RouteListResponse(IList<Route> responseData = null, bool? result = default(bool?), int? errorCode = default(int?), string errorMessage = null)
		{
			ResponseData = responseData;
			Result = result;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ResponseData")]
		public IList<Route> ResponseData { get; set; }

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
