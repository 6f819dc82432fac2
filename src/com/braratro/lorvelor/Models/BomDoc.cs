/*
 * Holds one document with its images, attachments, links, related documents and features;
 * DocResponse and Category.Documents carry it. Json.NET builds it through the public parameterless
 * constructor and fills the private setters because each property carries JsonPropertyAttribute.
 * Other code can set those values only through the long constructor, and Body is the only property
 * with a public setter. MainImage derives a display image from the first entry of Images.
 */
using System;
using System.Collections.Generic;

namespace com.braratro.lorvelor.Models
{
    public class BomDoc
    {
        public BomDoc()
        {
        }

        /// <summary>
        /// All parameters are optional and default to null; the lists are stored by reference as
        /// given, so later changes to a passed list show up in this document.
        /// </summary>
        public BomDoc(int? cOID = default(int?), int? docType = default(int?), int? idCategory = default(int?), int? cAID = default(int?), string title = default(string), string abstractProperty = default(string), string body = default(string), string body2 = default(string), string body3 = default(string), string body4 = default(string), string mnemonic = default(string), bool? active = default(bool?), int? order = default(int?), int? relType = default(int?), int? lang = default(int?), IList<Image> images = default(IList<Image>), IList<Attachment> attachments = default(IList<Attachment>), IList<Link> links = default(IList<Link>), IList<BomDoc> related = default(IList<BomDoc>), IList<Feature> allFeatures = default(IList<Feature>))
        {
            COID = cOID;
            DocType = docType;
            IdCategory = idCategory;
            CAID = cAID;
            Title = title;
            AbstractProperty = abstractProperty;
            Body = body;
            Body2 = body2;
            Body3 = body3;
            Body4 = body4;
            Mnemonic = mnemonic;
            Active = active;
            Order = order;
            RelType = relType;
            Lang = lang;
            Images = images;
            Attachments = attachments;
            Links = links;
            Related = related;
            AllFeatures = allFeatures;
        }

        /// <summary>
        /// The C# name drops the underscore of the JSON key CO_ID; the attribute keeps the wire
        /// name.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "CO_ID")]
        public int? COID { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "DocType")]
        public int? DocType { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "IdCategory")]
        public int? IdCategory { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "CA_ID")]
        public int? CAID { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Title")]
        public string Title { get; private set; }

        /// <summary>
        /// abstract is a C# keyword, so the property is named AbstractProperty and the attribute
        /// maps it back to the JSON key Abstract.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Abstract")]
        public string AbstractProperty { get; private set; }

        /// <summary>
        /// Public setter, unlike every other property here, so code outside the class can replace
        /// the body text after deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Body")]
        public string Body { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Body2")]
        public string Body2 { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Body3")]
        public string Body3 { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Body4")]
        public string Body4 { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Mnemonic")]
        public string Mnemonic { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Active")]
        public bool? Active { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Order")]
        public int? Order { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "RelType")]
        public int? RelType { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Lang")]
        public int? Lang { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Images")]
        public IList<Image> Images { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Attachments")]
        public IList<Attachment> Attachments { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Links")]
        public IList<Link> Links { get; private set; }

        /// <summary>
        /// Holds nested BomDoc instances of the same type; each can carry its own Related list, so
        /// the depth is whatever the JSON supplies.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Related")]
        public IList<BomDoc> Related { get; private set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "AllFeatures")]
        public IList<Feature> AllFeatures { get; private set; }

        /// <summary>
        /// Has no setter, so deserialization leaves it alone; being public and not marked
        /// JsonIgnore, Json.NET writes it out when a BomDoc is serialized.
        /// </summary>
        public string MainImage
        {
            get
            {
                // Returns null when Images is null or empty; otherwise only the first image is
                // consulted, so if Images[0].FirstImageAvailable is null the result is null even
                // when a later image has one.
                if (Images == null || Images.Count <= 0) return null;
                return Images[0].FirstImageAvailable;
            }
        }
    }
}
