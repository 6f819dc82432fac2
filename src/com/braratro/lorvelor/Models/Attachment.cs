/*
 * Models one attachment record for Json.NET: each property maps to a fixed JSON key, and the
 * nullable types let a field missing from the JSON stay null instead of becoming 0 or false.
 * BomDoc.Attachments holds a list of these.
 */
using Newtonsoft.Json;

namespace com.braratro.lorvelor.Models
{
    public class Attachment
    {
        public Attachment()
        {
        }

        /// <summary>
        /// Every argument defaults to null, so callers can name only the fields they need; Json.NET
        /// builds the object through the public parameterless constructor instead.
        /// </summary>
        public Attachment(int? cOID = default(int?), int? id = default(int?), int? order = default(int?), int? group = default(int?), bool? active = default(bool?), bool? reserved = default(bool?), string description = default(string), string abstractProperty = default(string), object file = default(object))
        {
            COID = cOID;
            ID = id;
            Order = order;
            Group = group;
            Active = active;
            Reserved = reserved;
            Description = description;
            AbstractProperty = abstractProperty;
            File = file;
        }

        [JsonProperty(PropertyName = "CO_ID")]
        public int? COID { get; set; }

        [JsonProperty(PropertyName = "ID")]
        public int? ID { get; set; }

        [JsonProperty(PropertyName = "Order")]
        public int? Order { get; set; }

        [JsonProperty(PropertyName = "Group")]
        public int? Group { get; set; }

        [JsonProperty(PropertyName = "Active")]
        public bool? Active { get; set; }

        [JsonProperty(PropertyName = "Reserved")]
        public bool? Reserved { get; set; }

        [JsonProperty(PropertyName = "Description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "Abstract")]
        public string AbstractProperty { get; set; }

        /// <summary>
        /// Typed as object, so Json.NET keeps a nested JSON object or array as a JToken and a
        /// primitive as its plain value; readers must check the runtime type.
        /// </summary>
        [JsonProperty(PropertyName = "File")]
        public object File { get; set; }
    }
}
