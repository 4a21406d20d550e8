/*
 * Defines match outcome codes 0 to 2 with a ToString that returns the constant's name, or an empty
 * string otherwise.
 */
namespace Protocol.Define.Match
{
	public struct State
	{
		public	const	int	LongTimeQueue				= 0;
		public	const	int	Bot							= 1;
		public	const	int	Fail						= 2;

		public static string ToString(int value)
		{
			if (LongTimeQueue == value) {
				return "LongTimeQueue";
			}

			if (Bot == value) {
				return "Bot";
			}

			if (Fail == value) {
				return "Fail";
			}

			return string.Empty;
		}
	}
}
