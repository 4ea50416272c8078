/*
 * Static wrappers over Json.NET that turn a JSON string into one object, a dictionary or a list of
 * the requested types, and turn any object back into compact single-line JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuavoTor.Common.Serializer
{
    /// <summary>
    /// 使用Json.Net进行JSON系列化和反序列化操作。
    /// </summary>
    public class JsonNetSerializer
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static Dictionary<T1, T2> DeserializeDictionary<T1, T2>(string json)
        {
            return JsonConvert.DeserializeObject<Dictionary<T1, T2>>(json);
        }

        public static List<T> DeserializeList<T>(string json)
        {
            return JsonConvert.DeserializeObject<List<T>>(json);
        }

        public static string Serialize(object obj)
        {
            // Members whose value is null are omitted from the output entirely rather than written
            // as null.
            var setting = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };
            return JsonConvert.SerializeObject(obj, Formatting.None, setting);
        }
    }
}
