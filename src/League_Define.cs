/*
 * Holds league limits and tier codes: a rating range, a member-count range and five tiers. Each
 * struct's ToString names only its own constants and returns an empty string for any other value.
 */
namespace Protocol.Define.League
{
	public struct User
	{
		/// <summary>
		/// Rating bounds; ToString names only the exact values 1000 and 2500, not values between
		/// them.
		/// </summary>
		public	const	int	MinRating				= 1000;
		public	const	int	MaxRating				= 2500;

		public static string ToString(int value)
		{
			if (MinRating == value) {
				return "MinRating";
			}

			if (MaxRating == value) {
				return "MaxRating";
			}

			return string.Empty;
		}
	}

	public struct Member
	{
		public	const	int	Min						= 10;
		public	const	int	Max						= 20;

		public static string ToString(int value)
		{
			if (Min == value) {
				return "Min";
			}

			if (Max == value) {
				return "Max";
			}

			return string.Empty;
		}
	}

	/// <summary>
	/// Tiers run upward from Bronze 0 to Legend 4; Max is 5, one past the last tier, and
	/// ToString(5) returns "Max".
	/// </summary>
	public struct Type
	{
		public	const	int	Bronze					= 0;
		public	const	int	Silver					= 1;
		public	const	int	Gold					= 2;
		public	const	int	Platinum				= 3;
		public	const	int	Legend					= 4;
		public	const	int	Max						= 5;

		public static string ToString(int value)
		{
			if (Bronze == value) {
				return "Bronze";
			}

			if (Silver == value) {
				return "Silver";
			}

			if (Gold == value) {
				return "Gold";
			}

			if (Platinum == value) {
				return "Platinum";
			}

			if (Legend == value) {
				return "Legend";
			}

			if (Max == value) {
				return "Max";
			}

			return string.Empty;
		}
	}
}
