/*
 * Holds default values for four settings; because two share 1 and two share 0, ToString returns
 * the first match: "MainTheme" for 1 and "Chatting" for 0.
 */
namespace Protocol.Define.Config
{
	public struct Default
	{
		public	const	int	MainTheme					= 1;
		public	const	int	EffectAudio					= 1;
		public	const	int	Chatting					= 0;
		public	const	int	Challenge					= 0;

		public static string ToString(int value)
		{
			if (MainTheme == value) {
				return "MainTheme";
			}

			if (EffectAudio == value) {
				return "EffectAudio";
			}

			if (Chatting == value) {
				return "Chatting";
			}

			if (Challenge == value) {
				return "Challenge";
			}

			return string.Empty;
		}
	}
}
