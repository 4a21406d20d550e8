// Replacement for LitJson (not served by NuGet): a JSON value tree that is an IDictionary when it
// holds an object and an IList when it holds an array, with the casts and ToString the game uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LitJson
{
	public enum JsonType
	{
		None, Object, Array, String, Int, Long, Double, Boolean
	}

	public class JsonData : IDictionary, IList
	{
		private JsonType mType;
		private object mValue;
		private Dictionary<string, JsonData> mObject;
		private List<JsonData> mArray;

		public JsonData() { }
		public JsonData(bool value) { mType = JsonType.Boolean; mValue = value; }
		public JsonData(int value) { mType = JsonType.Int; mValue = value; }
		public JsonData(long value) { mType = JsonType.Long; mValue = value; }
		public JsonData(double value) { mType = JsonType.Double; mValue = value; }
		public JsonData(string value) { mType = JsonType.String; mValue = value; }

		public JsonType GetJsonType() { return mType; }
		public bool IsArray { get { return mType == JsonType.Array; } }
		public bool IsObject { get { return mType == JsonType.Object; } }
		public bool IsString { get { return mType == JsonType.String; } }
		public bool IsInt { get { return mType == JsonType.Int; } }
		public bool IsLong { get { return mType == JsonType.Long; } }
		public bool IsDouble { get { return mType == JsonType.Double; } }
		public bool IsBoolean { get { return mType == JsonType.Boolean; } }

		private Dictionary<string, JsonData> Obj
		{
			get
			{
				if (mType == JsonType.None) { mType = JsonType.Object; mObject = new Dictionary<string, JsonData>(); }
				if (mType != JsonType.Object) throw new InvalidOperationException("JsonData is not an object");
				return mObject;
			}
		}

		private List<JsonData> Arr
		{
			get
			{
				if (mType == JsonType.None) { mType = JsonType.Array; mArray = new List<JsonData>(); }
				if (mType != JsonType.Array) throw new InvalidOperationException("JsonData is not an array");
				return mArray;
			}
		}

		public JsonData this[string key]
		{
			get { return Obj[key]; }
			set { Obj[key] = value; }
		}

		public JsonData this[int index]
		{
			get { return Arr[index]; }
			set { Arr[index] = value; }
		}

		public int Add(object value)
		{
			Arr.Add(ToData(value));
			return mArray.Count - 1;
		}

		public int Count { get { return mType == JsonType.Object ? mObject.Count : mType == JsonType.Array ? mArray.Count : 0; } }

		public static implicit operator JsonData(bool v) { return new JsonData(v); }
		public static implicit operator JsonData(int v) { return new JsonData(v); }
		public static implicit operator JsonData(long v) { return new JsonData(v); }
		public static implicit operator JsonData(double v) { return new JsonData(v); }
		public static implicit operator JsonData(string v) { return new JsonData(v); }

		public static explicit operator bool(JsonData d) { return Convert.ToBoolean(d.mValue, CultureInfo.InvariantCulture); }
		public static explicit operator int(JsonData d) { return Convert.ToInt32(d.mValue, CultureInfo.InvariantCulture); }
		public static explicit operator long(JsonData d) { return Convert.ToInt64(d.mValue, CultureInfo.InvariantCulture); }
		public static explicit operator double(JsonData d) { return Convert.ToDouble(d.mValue, CultureInfo.InvariantCulture); }
		public static explicit operator string(JsonData d) { return d.mValue as string; }

		private static JsonData ToData(object value)
		{
			if (value == null || value is JsonData) return (JsonData)value;
			if (value is bool) return new JsonData((bool)value);
			if (value is int) return new JsonData((int)value);
			if (value is long) return new JsonData((long)value);
			if (value is double) return new JsonData((double)value);
			return new JsonData(value.ToString());
		}

		public override string ToString()
		{
			switch (mType)
			{
			case JsonType.Object: return "JsonData object";
			case JsonType.Array: return "JsonData array";
			case JsonType.Boolean: return (bool)mValue ? "True" : "False";
			case JsonType.None: return "Uninitialized JsonData";
			default: return Convert.ToString(mValue, CultureInfo.InvariantCulture);
			}
		}

		public string ToJson()
		{
			var sb = new StringBuilder();
			WriteTo(sb);
			return sb.ToString();
		}

		internal void WriteTo(StringBuilder sb)
		{
			switch (mType)
			{
			case JsonType.Object:
				sb.Append('{');
				bool first = true;
				foreach (var kv in mObject)
				{
					if (!first) sb.Append(',');
					first = false;
					sb.Append(System.Text.Json.JsonSerializer.Serialize(kv.Key)).Append(':');
					if (kv.Value == null) sb.Append("null"); else kv.Value.WriteTo(sb);
				}
				sb.Append('}');
				break;
			case JsonType.Array:
				sb.Append('[');
				for (int i = 0; i < mArray.Count; ++i)
				{
					if (i > 0) sb.Append(',');
					if (mArray[i] == null) sb.Append("null"); else mArray[i].WriteTo(sb);
				}
				sb.Append(']');
				break;
			case JsonType.String: sb.Append(System.Text.Json.JsonSerializer.Serialize((string)mValue)); break;
			case JsonType.Boolean: sb.Append((bool)mValue ? "true" : "false"); break;
			case JsonType.None: sb.Append("null"); break;
			default: sb.Append(Convert.ToString(mValue, CultureInfo.InvariantCulture)); break;
			}
		}

		// IDictionary
		object IDictionary.this[object key] { get { return Obj[(string)key]; } set { Obj[(string)key] = ToData(value); } }
		ICollection IDictionary.Keys { get { return Obj.Keys; } }
		ICollection IDictionary.Values { get { return Obj.Values; } }
		bool IDictionary.IsFixedSize { get { return false; } }
		bool IDictionary.IsReadOnly { get { return false; } }
		void IDictionary.Add(object key, object value) { Obj.Add((string)key, ToData(value)); }
		void IDictionary.Clear() { Obj.Clear(); }
		bool IDictionary.Contains(object key) { return mType == JsonType.Object && mObject.ContainsKey((string)key); }
		IDictionaryEnumerator IDictionary.GetEnumerator() { return ((IDictionary)Obj).GetEnumerator(); }
		void IDictionary.Remove(object key) { Obj.Remove((string)key); }

		// IList
		object IList.this[int index] { get { return Arr[index]; } set { Arr[index] = ToData(value); } }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		void IList.Clear() { Arr.Clear(); }
		bool IList.Contains(object value) { return Arr.Contains(ToData(value)); }
		int IList.IndexOf(object value) { return Arr.IndexOf(ToData(value)); }
		void IList.Insert(int index, object value) { Arr.Insert(index, ToData(value)); }
		void IList.Remove(object value) { Arr.Remove(ToData(value)); }
		void IList.RemoveAt(int index) { Arr.RemoveAt(index); }

		// ICollection
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		void ICollection.CopyTo(Array array, int index)
		{
			if (mType == JsonType.Object) ((ICollection)mObject).CopyTo(array, index);
			else ((ICollection)Arr).CopyTo(array, index);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			if (mType == JsonType.Object) return ((IDictionary)mObject).GetEnumerator();
			return Arr.GetEnumerator();
		}
	}
}
