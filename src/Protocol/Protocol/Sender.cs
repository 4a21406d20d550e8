/*
 * Each CallAPI takes the next sequence number, merges the shared Payloads into the caller's
 * parameters, adds the sequence, and hands the full URL, headers and parameters to OnPost,
 * returning its result.
 */
using System;
using System.Collections.Specialized;


namespace Protocol
{
	public class Sender
	{
		public delegate bool PostDelegate( string url, NameValueCollection headers, NameValueCollection parameters, string api, UInt64 sequence );
		
		/// <summary>
		/// The default returns true; handlers added with += run after it, and the last one's result
		/// is what CallAPI returns.
		/// </summary>
		public PostDelegate		OnPost = (string a, NameValueCollection b, NameValueCollection c, string d, UInt64 e) => { return true; };

		#region external
		public Sender(string baseUrl)
		{
			Url = baseUrl;
			Headers = new NameValueCollection();
			Payloads = new NameValueCollection();
		}
		public string	Url { get; set; }
		public NameValueCollection Headers{ get; private set; }
		public NameValueCollection Payloads{ get; private set; }
		public UInt64	Sequence { get; private set; }
		public bool CallAPI(string api, NameValueCollection parameters)
		{
			// Post-increment, so the first call uses 0, the next 1, and so on.
			UInt64 sequence = Sequence++;
			foreach(string key in Payloads)
			{
				// Payload values overwrite caller parameters with the same key, and the caller's
				// collection is changed in place.
				parameters[key] = Payloads[key];
			}
			parameters["sequence"] = sequence.ToString();
			// The URL is plain concatenation, so a base "x/" with api "login" gives "x/login";
			// without the trailing separator the two run together.
			return OnPost(string.Format("{0}{1}", Url, api), Headers, parameters, api, sequence);
		}
		#endregion
	}
}
