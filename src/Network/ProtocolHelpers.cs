/*
 * Extension methods read typed values out of LitJson JsonData objects by key. Each getter first
 * checks that the key exists and its value is non-null, then converts the value's ToString text.
 * The GetValue family returns the caller's default only when the key is absent or null and lets
 * conversion exceptions escape. The ParseValue family reports any failure through a false return
 * and a zeroed out value. ToArray and ToDictionary return empty collections when the JSON kind
 * does not match, so callers can iterate without checking first.
 */
using System;
using System.Collections;

namespace Protocol
{
	public static class JsonExtentions
	{
		public static bool Contains(this LitJson.JsonData collection, string key)
		{
			// Key lookup goes through JsonData's IDictionary implementation.
			return ((IDictionary)collection).Contains(key);
		}
		
		public static IList ToArray(this LitJson.JsonData collection)
		{
			if (true == collection.IsArray)
				return (IList)collection;
			else
				return new System.Collections.Generic.List<LitJson.JsonData>();
		}

		public static IDictionary ToDictionary(this LitJson.JsonData collection)
		{
			if (true == collection.IsObject)
				return (IDictionary)collection;
			else
				return new System.Collections.Generic.Dictionary<string, LitJson.JsonData>();
		}
		
		/// <summary>
		/// There are three outcomes. A key with a non-null value gives ToArray of that value, which
		/// is an empty list if it is not a JSON array. A key holding null gives an empty JsonData
		/// array. A missing key gives defaultVal, which is null when omitted.
		/// </summary>
		public static IList GetValueArray(this LitJson.JsonData collection, string name, IList defaultVal = null)
		{
			if (true == Contains(collection, name))
			{
				if (null != collection[name])
					return ToArray(collection[name]);
				else
					return new System.Collections.Generic.List<LitJson.JsonData>().ToArray();
			}
			return defaultVal;
		}
		
		public static string GetValueString(this LitJson.JsonData collection, string name, string defaultVal = "")
		{
			if (true == Contains(collection, name) && null != collection[name])
				return collection[name].ToString();
			return defaultVal;
		}
		
		public static int GetValueInteger(this LitJson.JsonData collection, string name, int defaultVal = 0)
		{
			// Convert.ToInt32 on text that is not an integer throws FormatException or
			// OverflowException instead of falling back to defaultVal.
			if (true == Contains(collection, name) && null != collection[name])
				return Convert.ToInt32(collection[name].ToString());
			return defaultVal;
		}
		public static ulong GetValueUnsignedInteger(this LitJson.JsonData collection, string name, ulong defaultVal = 0)
		{
			if (true == Contains(collection, name) && null != collection[name])
				return Convert.ToUInt64(collection[name].ToString());
			return defaultVal;
		}
		public static double GetValueDouble(this LitJson.JsonData collection, string name, double defaultVal = 0)
		{
			if (true == Contains(collection, name) && null != collection[name])
				return Convert.ToDouble(collection[name].ToString());
			return defaultVal;
		}

		/// <summary>
		/// OptionalAttribute makes defaultVal default(T) when the caller omits it. Enum.Parse is
		/// case-sensitive here and throws on an unknown name.
		/// </summary>
		public static T GetValueEnum<T>(this LitJson.JsonData collection, string name, [System.Runtime.InteropServices.OptionalAttribute]T defaultVal)
		{
			if (true == Contains(collection, name) && null != collection[name])
				return (T)Enum.Parse(typeof(T), collection[name].ToString(), false);
			return defaultVal;
		}

		public static bool ParseValueInteger(this LitJson.JsonData collection, string name, out int outValue)
		{
			// The inner if has no else. When the key is missing or null, or TryParse fails,
			// control falls through to the reset below and returns false.
			if (true == Contains(collection, name) && null != collection[name])
				if(int.TryParse(collection[name].ToString(), out outValue))
					return true;
			outValue = 0;
			return false;
		}
		public static bool ParseValueUnsignedInteger(this LitJson.JsonData collection, string name, out ulong outValue)
		{
			if (true == Contains(collection, name) && null != collection[name])
				if (ulong.TryParse(collection[name].ToString(), out outValue))
					return true;
			outValue = 0;
			return false;
		}

		public static bool ParseValueDouble(this LitJson.JsonData collection, string name, out double outValue)
		{
			if (true == Contains(collection, name) && null != collection[name])
				if (double.TryParse(collection[name].ToString(), out outValue))
					return true;
			outValue = 0;
			return false;
		}

		/// <summary>
		/// Enum.Parse also accepts numeric text, so "3" yields the value 3 even when no member is
		/// defined for it. Any parse exception is swallowed and reported as false with default(T).
		/// </summary>
		public static bool ParseValueEnum<T>(this LitJson.JsonData collection, string name, out T outValue) where T : struct
		{
			if (true == Contains(collection, name) && null != collection[name])
			{
				try
				{
					outValue = (T)Enum.Parse(typeof(T), collection[name].ToString(), false);
					return true;
				}
				catch
				{ }
			}
			outValue = default(T);
			return false;
		}
	}
}
