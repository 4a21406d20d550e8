// Replacement for LitJson's JsonMapper (not served by NuGet): text to a JsonData tree, and
// objects to and from JSON by their public properties (enums as numbers), over System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace LitJson
{
	public static class JsonMapper
	{
		private static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions { IncludeFields = true };

		public static JsonData ToObject(string json)
		{
			using (var doc = JsonDocument.Parse(json))
				return FromElement(doc.RootElement);
		}

		public static T ToObject<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, sOptions);
		}

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), sOptions);
		}

		private static JsonData FromElement(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				var obj = new Dictionary<string, JsonData>();
				foreach (var p in e.EnumerateObject())
					obj[p.Name] = FromElement(p.Value);
				return new JsonData(obj);
			case JsonValueKind.Array:
				var arr = new List<JsonData>();
				foreach (var item in e.EnumerateArray())
					arr.Add(FromElement(item));
				return new JsonData(arr);
			case JsonValueKind.String: return new JsonData(e.GetString());
			case JsonValueKind.True: return new JsonData(true);
			case JsonValueKind.False: return new JsonData(false);
			case JsonValueKind.Number:
				int i; long l;
				if (e.TryGetInt32(out i)) return new JsonData(i);
				if (e.TryGetInt64(out l)) return new JsonData(l);
				return new JsonData(e.GetDouble());
			default: return null;
			}
		}
	}
}
