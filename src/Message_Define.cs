/*
 * Defines codes 0 to 10 for the kinds of content a message can carry: cards, decks, packs,
 * tickets, currencies and 2x boosts. ToString returns the constant's name for any code in that
 * range.
 */
namespace Protocol.Define.Message
{
	public struct Type
	{
		public	const	int	Card						= 0;
		public	const	int	CardDeck					= 1;
		public	const	int	CardPack					= 2;
		public	const	int	PremiumTicket				= 3;
		public	const	int	Gold						= 4;
		public	const	int	Rune						= 5;
		public	const	int	Joker						= 6;
		public	const	int	Exp2x						= 7;
		public	const	int	Gold2x						= 8;
		public	const	int	BattleSpeed2x				= 9;
		public	const	int	NormalTicket				= 10;

		/// <summary>
		/// Checks run in declaration order; any value outside 0 to 10, such as 11 or -1, returns an
		/// empty string.
		/// </summary>
		public static string ToString(int value)
		{
			if (Card == value) {
				return "Card";
			}

			if (CardDeck == value) {
				return "CardDeck";
			}

			if (CardPack == value) {
				return "CardPack";
			}

			if (PremiumTicket == value) {
				return "PremiumTicket";
			}

			if (Gold == value) {
				return "Gold";
			}

			if (Rune == value) {
				return "Rune";
			}

			if (Joker == value) {
				return "Joker";
			}

			if (Exp2x == value) {
				return "Exp2x";
			}

			if (Gold2x == value) {
				return "Gold2x";
			}

			if (BattleSpeed2x == value) {
				return "BattleSpeed2x";
			}

			if (NormalTicket == value) {
				return "NormalTicket";
			}

			return string.Empty;
		}
	}
}
