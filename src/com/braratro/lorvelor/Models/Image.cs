/*
 * Describes one image of a document, with three string variants Thumb, Normal and Zoom plus a Type
 * code. All properties have public setters except FirstImageAvailable, which comes only from the
 * JSON or the constructor. BomDoc.MainImage reads that value from the first image in a document's
 * list, so it drives which picture a document shows as its main one.
 */
using Newtonsoft.Json;

namespace com.braratro.lorvelor.Models
{
    public class Image
    {
        public Image()
        {
        }

        /// <summary>
        /// Arguments are assigned to the properties one to one; outside deserialization this is the
        /// only way to set FirstImageAvailable.
        /// </summary>
        public Image(int? id = default(int?), bool? active = default(bool?), int? order = default(int?), string description = default(string), string abstractProperty = default(string), int? type = default(int?), string thumb = default(string), string normal = default(string), string zoom = default(string), string firstImageAvailable = default(string))
        {
            ID = id;
            Active = active;
            Order = order;
            Description = description;
            AbstractProperty = abstractProperty;
            Type = type;
            Thumb = thumb;
            Normal = normal;
            Zoom = zoom;
            FirstImageAvailable = firstImageAvailable;
        }

        [JsonProperty(PropertyName = "ID")]
        public int? ID { get; set; }

        [JsonProperty(PropertyName = "Active")]
        public bool? Active { get; set; }

        [JsonProperty(PropertyName = "Order")]
        public int? Order { get; set; }

        [JsonProperty(PropertyName = "Description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "Abstract")]
        public string AbstractProperty { get; set; }

        [JsonProperty(PropertyName = "Type")]
        public int? Type { get; set; }

        [JsonProperty(PropertyName = "Thumb")]
        public string Thumb { get; set; }

        [JsonProperty(PropertyName = "Normal")]
        public string Normal { get; set; }

        [JsonProperty(PropertyName = "Zoom")]
        public string Zoom { get; set; }

        [JsonProperty(PropertyName = "FirstImageAvailable")]
        public string FirstImageAvailable { get; private set; }

        /// <summary>
        /// Values of Type (see the Document*ImageTypeId constants in Global).
        /// </summary>
        public enum TypeEnum
        {
            /// <summary>
            /// The values are not contiguous, and Type is a plain int?, so a Type outside these
            /// four casts to an unnamed TypeEnum value instead of failing; compare against the
            /// members explicitly.
            /// </summary>
            Evidence = 8,
            ImageInEvidence = 13,
            ImageInGallery = 14,
            Partner = 15
        }
    }
}
