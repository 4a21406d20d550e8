/*
 * Requests a link over the "web_protocol/getlink" route through the shared Sender, sending lang,
 * location and extras, each formatted so that null becomes an empty string.
 */
using System.Collections.Specialized;

namespace Protocol
{
	public class Web_ProtocolSender
	{
		public Web_ProtocolSender(Sender sender)
		{
			Sender = sender;
		}
		
		public Sender Sender { get; set; }

		public bool Getlink(string lang, string location, string extras)
		{
			NameValueCollection collection = new NameValueCollection();
			collection["lang"] = string.Format("{0}", lang);
			collection["location"] = string.Format("{0}", location);
			collection["extras"] = string.Format("{0}", extras);
			return Sender.CallAPI("web_protocol/getlink", collection);
		}
	}
}
