/*
 * Makes deep copies by round-tripping objects through indented JSON with Newtonsoft.Json, writing
 * .NET type names into the output so Deserialize can rebuild the runtime types before casting to
 * T.
 */
using Newtonsoft.Json;

namespace DalraVel
{
    /// <summary>
    /// Provides two-way serialization to json object.
    /// </summary>
    public static class JsonHelper
    {
        public static T Deserialize<T>(string json)
        {
            var settings = new JsonSerializerSettings();
            settings.TypeNameHandling = TypeNameHandling.All; 
            // With no target type given, the result's type comes from the embedded type names; a
            // mismatch with T throws at the cast.
            return (T)JsonConvert.DeserializeObject(json, null, settings);
        }
        public static string Serialize(object value)
        {
            var settings = new JsonSerializerSettings();
            settings.TypeNameHandling = TypeNameHandling.All;
            return JsonConvert.SerializeObject(value, Formatting.Indented, settings);
        }

        public static T DeepCopy<T>(T obj)
        {
            return JsonHelper.Deserialize<T>(JsonHelper.Serialize(obj));
        }

        public static T DeepCopyAndReset<T>(T obj) where T : IRefreshable
        {
            T copy = JsonHelper.DeepCopy<T>(obj);
            // Reload runs only on the freshly deserialized copy, leaving obj unchanged.
            copy.Reload();
            return copy;
        }
    }
}
