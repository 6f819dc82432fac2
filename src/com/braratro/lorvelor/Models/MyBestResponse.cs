using Newtonsoft.Json;
namespace com.braratro.lorvelor.Models{
	/// <summary>
	/// Wrapper holding a single MyBest object; ResponseData stays null when the key is absent, so
	/// callers must check it before reading lists.
	/// </summary>
	public class MyBestResponse
	{
		public MyBestResponse()
		{
		}

		/// <summary>
		/// Every argument defaults to null, matching what the parameterless constructor leaves
		/// behind.
		/// </summary>
		public MyBestResponse(MyBest responseData = null, bool? result = default(bool?), int? errorCode = default(int?), string errorMessage = null)
		{
			ResponseData = responseData;
			Result = result;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}

		// retrieve property name from foreign JSON
		[JsonProperty(PropertyName = "ResponseData")]
		public MyBest ResponseData { get; set; }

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
