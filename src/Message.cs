/*
 * Holds a received message's type name and JSON body, and maps that body to a typed object.
 */
using System;
using LitJson;

namespace SimpleMQ
{
	public class Message
	{
		public string Type { get; set; }

		public string Body { get; set; }
				
		public T ToObject<T>()
		{
			T result = default(T);
			// A mapping failure is swallowed, so the caller gets default(T) (null for classes)
			// instead of an exception.
			try
            {
				result = JsonMapper.ToObject<T>( this.Body );
			}
			catch( Exception )
            {
			}
			
			return result;
		}
	};
}
