// Replacement for LitJson (not served by NuGet): a JSON value tree that is an IDictionary when it
// holds an object and an IList when it holds an array, with the casts and ToString the game uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace LitJson
{
	public class JsonData : IDictionary, IList
	{
		private readonly object mValue;	// a bool, int, long, double or string
		private readonly Dictionary<string, JsonData> mObject;
		private readonly List<JsonData> mArray;

		internal JsonData(object value) { mValue = value; }
		internal JsonData(Dictionary<string, JsonData> obj) { mObject = obj; }
		internal JsonData(List<JsonData> array) { mArray = array; }

		public bool IsArray { get { return mArray != null; } }
		public bool IsObject { get { return mObject != null; } }

		private Dictionary<string, JsonData> Obj
		{
			get
			{
				if (mObject == null) throw new InvalidOperationException("JsonData is not an object");
				return mObject;
			}
		}

		private List<JsonData> Arr
		{
			get
			{
				if (mArray == null) throw new InvalidOperationException("JsonData is not an array");
				return mArray;
			}
		}

		/// <summary>
		/// Get only in this stub; LitJson's string indexer also has a setter.
		/// </summary>
		public JsonData this[string key]
		{
			get { return Obj[key]; }
		}

		/// <summary>
		/// Both casts convert any held value with Convert, so a string "5" gives 5 and a double 2.6
		/// gives 3; LitJson throws InvalidCastException unless the value is of that very type.
		/// </summary>
		public static explicit operator bool(JsonData d) { return Convert.ToBoolean(d.mValue, CultureInfo.InvariantCulture); }
		public static explicit operator int(JsonData d) { return Convert.ToInt32(d.mValue, CultureInfo.InvariantCulture); }

		public override string ToString()
		{
			if (mObject != null) return "JsonData object";
			if (mArray != null) return "JsonData array";
			return Convert.ToString(mValue, CultureInfo.InvariantCulture);
		}

		// IDictionary
		object IDictionary.this[object key] { get { return Obj[(string)key]; } set { Obj[(string)key] = (JsonData)value; } }
		ICollection IDictionary.Keys { get { return Obj.Keys; } }
		ICollection IDictionary.Values { get { return Obj.Values; } }
		bool IDictionary.IsFixedSize { get { return false; } }
		bool IDictionary.IsReadOnly { get { return false; } }
		void IDictionary.Add(object key, object value) { Obj.Add((string)key, (JsonData)value); }
		void IDictionary.Clear() { Obj.Clear(); }
		bool IDictionary.Contains(object key) { return mObject != null && mObject.ContainsKey((string)key); }
		IDictionaryEnumerator IDictionary.GetEnumerator() { return ((IDictionary)Obj).GetEnumerator(); }
		void IDictionary.Remove(object key) { Obj.Remove((string)key); }

		// IList
		object IList.this[int index] { get { return Arr[index]; } set { Arr[index] = (JsonData)value; } }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		int IList.Add(object value) { Arr.Add((JsonData)value); return mArray.Count - 1; }
		void IList.Clear() { Arr.Clear(); }
		bool IList.Contains(object value) { return Arr.Contains((JsonData)value); }
		int IList.IndexOf(object value) { return Arr.IndexOf((JsonData)value); }
		void IList.Insert(int index, object value) { Arr.Insert(index, (JsonData)value); }
		void IList.Remove(object value) { Arr.Remove((JsonData)value); }
		void IList.RemoveAt(int index) { Arr.RemoveAt(index); }

		// ICollection
		int ICollection.Count { get { return mObject != null ? mObject.Count : mArray != null ? mArray.Count : 0; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		void ICollection.CopyTo(Array array, int index)
		{
			if (mObject != null) ((ICollection)mObject).CopyTo(array, index);
			else ((ICollection)Arr).CopyTo(array, index);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			if (mObject != null) return ((IDictionary)mObject).GetEnumerator();
			return Arr.GetEnumerator();
		}
	}
}
