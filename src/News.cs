/*
 * Holds one news entry; opt-in serialization means only these four attributed properties map to
 * JSON.
 */
using Newtonsoft.Json;

namespace Launcher
{
    [JsonObject(MemberSerialization.OptIn)]
    public class News
    {
        [JsonProperty]
        public string Date { get; set; }
        [JsonProperty]
        public string Title { get; set; }
        [JsonProperty]
        public string Body { get; set; }
        [JsonProperty]
        public string Link { get; set; }
    }
}
