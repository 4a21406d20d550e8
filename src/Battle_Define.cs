/*
 * Defines integer codes 0 to 3 for battle phases; ToString returns a code's constant name, or an
 * empty string for any other value.
 */
namespace Protocol.Define.Battle
{
	public struct State
	{
		public	const	int	BattlePrepared		= 0;
		public	const	int	BattleStart			= 1;
		public	const	int	BattleEnd			= 2;
		public	const	int	BattleResult		= 3;

		public static string ToString(int value)
		{
			if (BattlePrepared == value) {
				return "BattlePrepared";
			}

			if (BattleStart == value) {
				return "BattleStart";
			}

			if (BattleEnd == value) {
				return "BattleEnd";
			}

			if (BattleResult == value) {
				return "BattleResult";
			}

			return string.Empty;
		}
	}
}
