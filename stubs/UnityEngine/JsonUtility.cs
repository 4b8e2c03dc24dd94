// Stand-in for Unity's JsonUtility: an object's public fields to JSON and back, on System.Text.Json.
// (The game's saved classes hold public fields only, no properties and no [SerializeField].)
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
