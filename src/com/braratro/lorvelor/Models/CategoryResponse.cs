/*
 * Same envelope as CategoryListResponse, but ResponseData carries a single Category, whose own
 * Categories list can nest further nodes. Result, ErrorCode and ErrorMessage are nullable and stay
 * null when the JSON leaves them out, so a null Result is a distinct case from false.
 */
using Newtonsoft.Json;

namespace com.braratro.lorvelor.Models
{
    public class CategoryResponse
    {
        public CategoryResponse()
        {
        }

        public CategoryResponse(Category responseData = default(Category), bool? result = default(bool?), int? errorCode = default(int?), string errorMessage = default(string))
        {
            ResponseData = responseData;
            Result = result;
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        [JsonProperty(PropertyName = "ResponseData")]
        public Category ResponseData { get; set; }

        [JsonProperty(PropertyName = "Result")]
        public bool? Result { get; set; }

        [JsonProperty(PropertyName = "ErrorCode")]
        public int? ErrorCode { get; set; }

        [JsonProperty(PropertyName = "ErrorMessage")]
        public string ErrorMessage { get; set; }
    }
}
