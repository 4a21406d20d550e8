/*
 * Defines integer codes 1 to 4 for exit kinds; ToString returns the constant name, so 0 or any
 * other value gives an empty string.
 */
namespace Protocol.Define.Exit
{
	public struct Type
	{
		public	const	int	ShutDown						= 1;
		public	const	int	Reconnect						= 2;
		public	const	int	Ban								= 3;
		public	const	int	SilentReconnect					= 4;

		public static string ToString(int value)
		{
			if (ShutDown == value) {
				return "ShutDown";
			}

			if (Reconnect == value) {
				return "Reconnect";
			}

			if (Ban == value) {
				return "Ban";
			}

			if (SilentReconnect == value) {
				return "SilentReconnect";
			}

			return string.Empty;
		}
	}
}
