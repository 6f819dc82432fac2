/*
 * Describes one feature entry as listed in BomDoc.AllFeatures, Roadmap.Features and
 * Route.Features. The three identifier properties map to JSON keys with underscores, and Value is
 * a nullable integer while ValueLoc is a string, so both forms travel side by side. All setters
 * are private: Json.NET fills them through the attributes, and other code can set them only
 * through the constructor.
 */
using Newtonsoft.Json;

namespace com.braratro.lorvelor.Models
{
    public class Feature
    {
        public Feature()
        {
        }

        public Feature(int? gCID = default(int?), int? cVID = default(int?), int? cTID = default(int?), string name = default(string), int? value = default(int?), string valueLoc = default(string))
        {
            GCID = gCID;
            CVID = cVID;
            CTID = cTID;
            Name = name;
            Value = value;
            ValueLoc = valueLoc;
        }

        [JsonProperty(PropertyName = "GC_ID")]
        public int? GCID { get; private set; }

        [JsonProperty(PropertyName = "CV_ID")]
        public int? CVID { get; private set; }

        [JsonProperty(PropertyName = "CT_ID")]
        public int? CTID { get; private set; }

        [JsonProperty(PropertyName = "Name")]
        public string Name { get; private set; }

        [JsonProperty(PropertyName = "Value")]
        public int? Value { get; private set; }

        [JsonProperty(PropertyName = "ValueLoc")]
        public string ValueLoc { get; private set; }
    }
}
