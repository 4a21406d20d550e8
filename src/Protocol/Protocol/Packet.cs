/*
 * Wraps one JSON parameter object and forwards typed lookups to JsonExtentions, passing each
 * caller's default through.
 */
using System.Collections;

namespace Protocol
{
	public class Packet
	{
		public Packet(LitJson.JsonData parameters)
		{
			Parameters = parameters;
		}

		public LitJson.JsonData Parameters { get; set; }

		public IList GetValueArray(string name, IList defaultVal = null)
		{
			return Protocol.JsonExtentions.GetValueArray(Parameters, name, defaultVal);
		}
		
		public string GetValueString(string name, string defaultVal = "")
		{
			return Protocol.JsonExtentions.GetValueString(Parameters, name, defaultVal);
		}
		
		public int GetValueInteger(string name, int defaultVal = 0)
		{
			return Protocol.JsonExtentions.GetValueInteger(Parameters, name, defaultVal);
		}
		
		/// <summary>
		/// OptionalAttribute lets callers omit defaultVal.
		/// </summary>
		public T GetValueEnum<T>(string name, [System.Runtime.InteropServices.OptionalAttribute]T defaultVal)
		{
			return Protocol.JsonExtentions.GetValueEnum<T>(Parameters, name, defaultVal);
		}

		public bool IsSucceed(object result)
		{
			// Result code 0 means success; the cast is an unboxing conversion, so the object must
			// hold a boxed int and throws for other types such as long.
			return (int)result == 0 ? true : false;
		}
	}
}
