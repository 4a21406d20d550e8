// Replacement for LitJson's JsonMapper (not served by NuGet): text to a JsonData tree, and
// objects to and from JSON by their public properties (enums as numbers), over System.Text.Json.
using System;
using System.Text.Json;

namespace LitJson
{
	public class JsonException : Exception
	{
		public JsonException(string message, Exception inner) : base(message, inner) { }
	}

	public static class JsonMapper
	{
		private static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions { IncludeFields = true };

		public static JsonData ToObject(string json)
		{
			try
			{
				using (var doc = JsonDocument.Parse(json))
					return FromElement(doc.RootElement);
			}
			catch (System.Text.Json.JsonException e)
			{
				throw new JsonException(e.Message, e);
			}
		}

		public static T ToObject<T>(string json)
		{
			try
			{
				return JsonSerializer.Deserialize<T>(json, sOptions);
			}
			catch (System.Text.Json.JsonException e)
			{
				throw new JsonException(e.Message, e);
			}
		}

		public static string ToJson(object obj)
		{
			if (obj is JsonData)
				return ((JsonData)obj).ToJson();
			return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), sOptions);
		}

		private static JsonData FromElement(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				var obj = new JsonData();
				((System.Collections.IDictionary)obj).Clear();
				foreach (var p in e.EnumerateObject())
					obj[p.Name] = FromElement(p.Value);
				return obj;
			case JsonValueKind.Array:
				var arr = new JsonData();
				((System.Collections.IList)arr).Clear();
				foreach (var item in e.EnumerateArray())
					arr.Add(FromElement(item));
				return arr;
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
