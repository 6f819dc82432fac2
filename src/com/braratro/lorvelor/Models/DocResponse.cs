/*
 * Envelope for one document: ResponseData is a BomDoc and the other three fields report the
 * outcome. Unlike BomDoc, every property here has a public setter, so the envelope can be built or
 * changed freely, while the wrapped document's fields stay fixed except Body.
 */
using Newtonsoft.Json;

namespace com.braratro.lorvelor.Models
{
    public class DocResponse
    {
        public DocResponse()
        {
        }

        public DocResponse(BomDoc responseData = default(BomDoc), bool? result = default(bool?), int? errorCode = default(int?), string errorMessage = default(string))
        {
            ResponseData = responseData;
            Result = result;
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        [JsonProperty(PropertyName = "ResponseData")]
        public BomDoc ResponseData { get; set; }

        [JsonProperty(PropertyName = "Result")]
        public bool? Result { get; set; }

        [JsonProperty(PropertyName = "ErrorCode")]
        public int? ErrorCode { get; set; }

        [JsonProperty(PropertyName = "ErrorMessage")]
        public string ErrorMessage { get; set; }
    }
}
