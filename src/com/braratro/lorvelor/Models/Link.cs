/*
 * Describes one link of a document, as listed in BomDoc.Links: Url holds the target, and Order and
 * Group are nullable integers kept as received. TxtColor and CtaColor are plain strings with no
 * format check here. All properties have public setters, so links can be edited after loading.
 */
using Newtonsoft.Json;

namespace com.braratro.lorvelor.Models
{
    public class Link
    {
        public Link()
        {
        }

        /// <summary>
        /// Every argument defaults to null and none is validated, so an empty Url or a malformed
        /// color string is stored as given.
        /// </summary>
        public Link(int? id = default(int?), int? order = default(int?), int? group = default(int?), bool? active = default(bool?), string description = default(string), string abstractProperty = default(string), string url = default(string), string txtColor = default(string), string ctaColor = default(string))
        {
            ID = id;
            Order = order;
            Group = group;
            Active = active;
            Description = description;
            AbstractProperty = abstractProperty;
            Url = url;
            TxtColor = txtColor;
            CtaColor = ctaColor;
        }

        [JsonProperty(PropertyName = "ID")]
        public int? ID { get; set; }

        [JsonProperty(PropertyName = "Order")]
        public int? Order { get; set; }

        [JsonProperty(PropertyName = "Group")]
        public int? Group { get; set; }

        [JsonProperty(PropertyName = "Active")]
        public bool? Active { get; set; }

        [JsonProperty(PropertyName = "Description")]
        public string Description { get; set; }

        /// <summary>
        /// C# reserves abstract, so the JSON key Abstract is mapped onto AbstractProperty, the same
        /// convention used by Attachment, Image and the other models.
        /// </summary>
        [JsonProperty(PropertyName = "Abstract")]
        public string AbstractProperty { get; set; }

        [JsonProperty(PropertyName = "Url")]
        public string Url { get; set; }

        [JsonProperty(PropertyName = "TxtColor")]
        public string TxtColor { get; set; }

        [JsonProperty(PropertyName = "CtaColor")]
        public string CtaColor { get; set; }
    }
}
