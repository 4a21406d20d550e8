/*
 * Defines update category codes 1 to 3 with a ToString that returns the constant's name, or an
 * empty string for 0 and other values.
 */
namespace Protocol.Define
{
	public struct UpdateType
	{
		public	const	int	Property						= 1;
		public	const	int	Card							= 2;
		public	const	int	Dungeon							= 3;

		public static string ToString(int value)
		{
			if (Property == value) {
				return "Property";
			}

			if (Card == value) {
				return "Card";
			}

			if (Dungeon == value) {
				return "Dungeon";
			}

			return string.Empty;
		}
	}
}
