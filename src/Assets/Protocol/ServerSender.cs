/*
 * Asks the server for its game server and its chat server by calling two fixed routes through the
 * shared Sender, each with an empty parameter collection.
 */
using System.Collections.Specialized;

namespace Protocol
{
	public class ServerSender
	{
		public ServerSender(Sender sender)
		{
			Sender = sender;
		}
		
		public Sender Sender { get; set; }

		public bool Gameserver()
		{
			NameValueCollection collection = new NameValueCollection();
			return Sender.CallAPI("server/gameserver", collection);
		}

		public bool Chatserver()
		{
			NameValueCollection collection = new NameValueCollection();
			return Sender.CallAPI("server/chatserver", collection);
		}		
	}
}
