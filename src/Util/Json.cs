using Newtonsoft.Json;

namespace Launcher.Util
{
    /// <summary>
    /// Reads JSON text through Newtonsoft.Json. Text that is not JSON throws, so callers can fall
    /// back to showing it raw.
    /// </summary>
    public static class Json
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
