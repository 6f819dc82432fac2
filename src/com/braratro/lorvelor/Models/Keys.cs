/*
 * Holds two key strings whose JSON names are lowercase p256dh and auth, unlike the capitalized
 * names in the other models; the attributes must keep that exact casing.
 */
using Newtonsoft.Json;

namespace com.braratro.lorvelor.Models
{
    public class Keys
    {
        public Keys()
        {
        }

        public Keys(string p256dh = default(string), string auth = default(string))
        {
            P256dh = p256dh;
            Auth = auth;
        }

        [JsonProperty(PropertyName = "p256dh")]
        public string P256dh { get; set; }

        [JsonProperty(PropertyName = "auth")]
        public string Auth { get; set; }
    }
}
