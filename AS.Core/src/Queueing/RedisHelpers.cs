using Newtonsoft.Json;

namespace AS.Core.Queueing
{
    /// <summary>
    /// Queue items are stored as JSON strings.
    /// </summary>
    public static class RedisHelpers
    {
        public static string ToJson<T>(T item)
        {
            return JsonConvert.SerializeObject(item);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
