// Plug-in replacement (not LitJson): JsonMapper.ToJson writes an object's public fields and properties,
// dictionaries, lists, arrays and primitives as JSON; ToObject<T> reads JSON back into T.
// Both work over System.Text.Json.
using System.Text.Json;

namespace LitJson
{
	public static class JsonMapper
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), options); }
		public static T ToObject<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}
}
