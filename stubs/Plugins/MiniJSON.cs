// Plug-in replacement (not MiniJSON): Json.Deserialize reads JSON into Dictionary<string, object>,
// List<object>, long (whole numbers), double, bool, string and null, and gives null for text that is
// not JSON; Json.Serialize writes such values (and other lists, dictionaries, primitives) as JSON.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (var doc = JsonDocument.Parse(json)) return Read(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().Aggregate(new Dictionary<string, object>(), (d, p) => { d[p.Name] = Read(p.Value); return d; });
				case JsonValueKind.Array: return e.EnumerateArray().Select(Read).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string Serialize(object obj) { return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType()); }
	}
}
