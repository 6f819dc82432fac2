/*
 * Response envelope whose ResponseData is a list of Category trees, alongside the Result flag,
 * ErrorCode and ErrorMessage. All four are nullable, so a field missing from the JSON reads as
 * null. The shape matches CategoryResponse and DocResponse except for the payload type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.braratro.lorvelor.Models
{
    public class CategoryListResponse
    {
        public CategoryListResponse()
        {
        }

        public CategoryListResponse(IList<Category> responseData = default(IList<Category>), bool? result = default(bool?), int? errorCode = default(int?), string errorMessage = default(string))
        {
            ResponseData = responseData;
            Result = result;
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        [JsonProperty(PropertyName = "ResponseData")]
        public IList<Category> ResponseData { get; set; }

        [JsonProperty(PropertyName = "Result")]
        public bool? Result { get; set; }

        [JsonProperty(PropertyName = "ErrorCode")]
        public int? ErrorCode { get; set; }

        [JsonProperty(PropertyName = "ErrorMessage")]
        public string ErrorMessage { get; set; }
    }
}
