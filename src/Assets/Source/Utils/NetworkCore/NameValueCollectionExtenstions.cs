/*
 * Joins a NameValueCollection into name=value pairs separated by "&", with no URL encoding. An
 * empty collection yields an empty string, and a name with several values gets them comma-joined.
 */
using System.Collections.Specialized;

namespace NetworkCoreWS
{
	public static class NameValueCollectionExtensions
	{
		public static string ToQueryString(this NameValueCollection source)
		{
			string query = string.Empty;
			foreach (string name in source)
			{
				if (string.Empty != query)
				{
					query += "&";
				}
				query += string.Format("{0}={1}", name, source[name]);
			}

			return query;
		}
	}
}
