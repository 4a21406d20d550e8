/*
 * Two payloads: an invitation to a channel, and its answer, which says whether the invited user
 * refused.
 */
namespace SimpleMQ.protocols
{
	internal class InviteToChannel
	{
		public string Channel{ get; set; }
		
		public string UserName{ get; set; }
		
		public int UserID{ get; set; }
		
		public bool IsPublic{ get; set; }
	}

	internal class InviteToChannelAck
	{
		public bool IsRefuse{ get; set; }
		
		public int UserID{ get; set; }
		
		public string UserName{ get; set; }
	}
}
