/*
 * Request payload naming a source and a target by integer id.
 */
namespace SimpleMQ.protocols
{
	public class UserStateReq
	{
		public int From{ get; set; }

		public int To{ get; set; }
	}
}
