/*
 * Reply payload with a game id, a nickname, a boolean state and an integer BlockInvite value.
 */
namespace SimpleMQ.protocols
{
	public class UserStateAck
	{
		public int GameID{ get; set; }

		public string NickName{ get; set; }

		public bool State{ get; set; }

		public int BlockInvite{ get; set; }
	}
}
