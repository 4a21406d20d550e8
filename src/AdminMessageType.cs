/*
 * An enum of two admin message kinds, numbered 0 and 1 in declaration order.
 */
namespace SimpleMQ.protocols
{
	public enum AdminMessageType
	{
		USER_MUTE,
		ADMIN_NOTICE,
	}
}
