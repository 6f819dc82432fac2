using Newtonsoft.Json;
using System.Collections.Generic;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Wrapper for a list of PoiType; ResponseData stays null when the server omits it.
	/// </summary>
	public class PoiTypeListResponse
	{
		public PoiTypeListResponse()
		{
		}

		/// <summary>
		/// Omitted arguments leave the same nulls as the parameterless constructor.
		/// </summary>
		public PoiTypeListResponse(IList<PoiType> responseData = null, bool? result = default(bool?), int? errorCode = default(int?), string errorMessage = null)
		{
			ResponseData = responseData;
			Result = result;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ResponseData")]
		public IList<PoiType> ResponseData { get; set; }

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
