using Newtonsoft.Json;
using System.Collections.Generic;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Wrapper whose ResponseData is a plain list of strings; null when the key is missing.
	/// </summary>
	public class RoadmapDifficultiesResponse
	{
		public RoadmapDifficultiesResponse()
		{
		}

		/// <summary>
		/// Omitted arguments stay null, matching the parameterless constructor.
		/// </summary>
		public RoadmapDifficultiesResponse(IList<string> responseData = null, bool? result = default(bool?), int? errorCode = default(int?), string errorMessage = null)
		{
			ResponseData = responseData;
			Result = result;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ResponseData")]
		public IList<string> ResponseData { get; set; }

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
