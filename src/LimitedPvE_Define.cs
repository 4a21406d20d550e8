/*
 * Holds settings for the limited PvE mode: mode, card pack count, filter kinds, stage sequence,
 * floor limits, gold reward and fail limit. Every ToString matches exact constant values and
 * returns an empty string otherwise.
 */
namespace Protocol.Define.LimitedPvE
{
	public struct Mode
	{
		public	const	int	Normal					= 0;

		public static string ToString(int value)
		{
			if (Normal == value) {
				return "Normal";
			}

			return string.Empty;
		}
	}

	/// <summary>
	/// CardPackCount is 2, so ToString(2) returns "CardPackCount" and every other count returns an
	/// empty string.
	/// </summary>
	public struct Create
	{
		public	const	int	CardPackCount			= 2;

		public static string ToString(int value)
		{
			if (CardPackCount == value) {
				return "CardPackCount";
			}

			return string.Empty;
		}
	}

	public struct CardFilterType
	{
		public	const	int	Job						= 1;
		public	const	int	Race					= 2;

		public static string ToString(int value)
		{
			if (Job == value) {
				return "Job";
			}

			if (Race == value) {
				return "Race";
			}

			return string.Empty;
		}
	}

	/// <summary>
	/// Stage codes run from None 0 through CardDraw, DeckEditor, Play and Reward to RewardComplete
	/// 5.
	/// </summary>
	public struct Stage
	{
		public	const	int	None							= 0;
		public	const	int	CardDraw						= 1;
		public	const	int	DeckEditor						= 2;
		public	const	int	Play							= 3;
		public	const	int	Reward							= 4;
		public	const	int	RewardComplete					= 5;

		public static string ToString(int value)
		{
			if (None == value) {
				return "None";
			}

			if (CardDraw == value) {
				return "CardDraw";
			}

			if (DeckEditor == value) {
				return "DeckEditor";
			}

			if (Play == value) {
				return "Play";
			}

			if (Reward == value) {
				return "Reward";
			}

			if (RewardComplete == value) {
				return "RewardComplete";
			}

			return string.Empty;
		}
	}

	public struct Floor
	{
		/// <summary>
		/// Max is a uint while ToString takes an int; the comparison still works, so 50 gives
		/// "Max".
		/// </summary>
		public	const	uint	Max						= 50;

		// 클라이언트 참조용
		public	const	int		NoneMonIndex			= -1;

		public static string ToString(int value)
		{
			if (Max == value) {
				return "Max";
			}

			if (NoneMonIndex == value) {
				return "NoneMonIndex";
			}

			return string.Empty;
		}
	}

	public struct Reward
	{
		public	const	int		Gold					= 50;

		public static string ToString(int value)
		{
			if (Gold == value) {
				return "Gold";
			}

			return string.Empty;
		}
	}

	/// <summary>
	/// Max is 3; ToString names only that exact value.
	/// </summary>
	public struct Fail
	{
		public	const	int	Max							= 3;

		public static string ToString(int value)
		{
			if (Max == value) {
				return "Max";
			}

			return string.Empty;
		}
	}
}
