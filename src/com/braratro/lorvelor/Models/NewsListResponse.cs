using Newtonsoft.Json;
using System.Collections.Generic;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Wrapper for a list of News; a missing ResponseData key leaves null, not an empty list, so
	/// enumerate only after a null check.
	/// </summary>
	public class NewsListResponse
	{
		public NewsListResponse()
		{
		}

		/// <summary>
		/// Omitted arguments stay null, same as the parameterless constructor.
		/// </summary>
		public NewsListResponse(IList<News> responseData = null, bool? result = default(bool?), int? errorCode = default(int?), string errorMessage = null)
		{
			ResponseData = responseData;
			Result = result;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ResponseData")]
		public IList<News> ResponseData { get; set; }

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
