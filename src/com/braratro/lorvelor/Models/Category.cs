/*
 * Describes one node of a category tree: Categories holds child nodes of the same type and
 * Documents the BomDoc items under this node. Either list may be null when the JSON omits it, so
 * code walking the tree must check before iterating.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.braratro.lorvelor.Models
{
    public class Category
    {
        public Category()
        {
        }

        public Category(int? id = default(int?), string name = default(string), IList<Category> categories = default(IList<Category>), IList<BomDoc> documents = default(IList<BomDoc>))
        {
            ID = id;
            Name = name;
            Categories = categories;
            Documents = documents;
        }

        [JsonProperty(PropertyName = "ID")]
        public int? ID { get; set; }

        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "Categories")]
        public IList<Category> Categories { get; set; }

        [JsonProperty(PropertyName = "Documents")]
        public IList<BomDoc> Documents { get; set; }
    }
}
