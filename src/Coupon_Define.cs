/*
 * Defines integer codes for coupon types and coupon redemption results, each with a ToString that
 * returns the constant's name or an empty string for unknown values.
 */
namespace Protocol.Define.Coupon
{
	public struct Type
	{
		public	const	int	None					= 0;
		public	const	int	A						= 1;
		public	const	int	B						= 2;

		public static string ToString(int value)
		{
			if (None == value) {
				return "None";
			}

			if (A == value) {
				return "A";
			}

			if (B == value) {
				return "B";
			}

			return string.Empty;
		}
	}

	/// <summary>
	/// Result codes skip from 0 to 6, so values 1 to 5 get an empty string from ToString.
	/// </summary>
	public struct RetCode
	{
		public	const	int	Succeed					= 0;
		public	const	int	UsedCoupon				= 6;
		public	const	int	ExistingCoupon			= 7;
		public	const	int	NotFoundCoupon			= 8;

		public static string ToString(int value)
		{
			if (Succeed == value) {
				return "Succeed";
			}

			if (UsedCoupon == value) {
				return "UsedCoupon";
			}

			if (ExistingCoupon == value) {
				return "ExistingCoupon";
			}

			if (NotFoundCoupon == value) {
				return "NotFoundCoupon";
			}

			return string.Empty;
		}
	}
}
