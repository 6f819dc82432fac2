using Newtonsoft.Json;

namespace com.braratro.lorvelor.Models
{
    /// <summary>
    /// Oggetto che rappresenta un elemento restituito dai servizi Lookup.
    /// </summary>
    public class Lookup
    {
        /// <summary>
        /// Parameterless constructor for deserialization.
        /// </summary>
        public Lookup()
        {
        }

        /// <summary>
        /// Both arguments default to null.
        /// </summary>
        public Lookup(int? id = default(int?), string text = default(string))
        {
            ID = id;
            Text = text;
        }

        /// <summary>
        /// L'id dell'elemento restituito dai servizi di lookup.
        /// </summary>
        [JsonProperty(PropertyName = "ID")]
        public int? ID { get; private set; }

        /// <summary>
        /// Il testo dell'elemento restituito dai servizi di lookup.
        /// </summary>
        [JsonProperty(PropertyName = "Text")]
        public string Text { get; private set; }
    }
}
