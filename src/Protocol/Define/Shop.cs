/*
 * Shop item types, time limit kinds, rune rarity values and list filters are named here. Each
 * struct has a ToString that maps its own exact values to names and anything else to string.Empty.
 * Values repeat across structs: 0 is None in both TimeLimitType and FilterType, so a value must be
 * looked up in the struct it came from.
 */
using System;

namespace Protocol.Define.Shop
{
	[Serializable]
	public struct ItemType
	{
		// Shop Package
		public const int Package			= 1001;
		/// <summary>
		/// Codes in this group are four-digit numbers in blocks of a thousand. A name can also
		/// appear elsewhere with another value: NormalTicket is 1002 here but 401 in
		/// OneDayEvent.Type.
		/// </summary>
		public const int NormalTicket		= 1002;
		public const int PremiumTicket		= 1003;
		public const int Battle2x			= 2001;
		public const int Gold2x				= 2002;
		public const int Exp2x  			= 2003;
		public const int Full2x				= 2004;
		public const int Level11			= 3011;
		public const int ItemSlotExtend		= 4001;

		/// <summary>
		/// These codes are declared out of numeric order (9000 before 8000). Switch matching does
		/// not depend on order, so reordering changes nothing in ToString.
		/// </summary>
		public const int Rune				= 9000;
		public const int Gold				= 8000;
		public const int Expansion			= 5000;
		public const int DeckCase			= 6000;
		public const int CardPack			= 7000;
		public const int JokerPack			= 7777;

		public static string ToString(int value)
		{
			switch(value)
			{
				case Package:			return "Package";
				case NormalTicket:		return "NormalTicket";
				case PremiumTicket:		return "PremiumTicket";
				case Battle2x:			return "Battle2x";
				case Gold2x:			return "Gold2x";
				case Exp2x:  			return "Exp2x";
				case Full2x:			return "Full2x";
				case Level11:			return "Level11";
				case ItemSlotExtend:	return "ItemSlotExtend";

				case Rune:				return "Rune";
				case Gold:				return "Gold";
				case Expansion:			return "Expansion";
				case DeckCase:			return "DeckCase";
				case CardPack:			return "CardPack";
				case JokerPack:			return "JokerPack";
			}
			return string.Empty;
		}
	}

	[Serializable]
	public struct TimeLimitType
	{
		public const int None			= 0;
		public const int Daily			= 1;
		public const int Weekly			= 2;
		public const int Monthly		= 3;
		/// <summary>
		/// Indefinite is 9, not 4, so the values 4 to 8 have no name and return string.Empty.
		/// </summary>
		public const int Indefinite		= 9;

		public static string ToString(int value)
		{
			switch(value)
			{
				case None:			return "None";
				case Daily:			return "Daily";
				case Weekly:		return "Weekly";
				case Monthly:		return "Monthly";
				case Indefinite:	return "Indefinite";
			}
			return string.Empty;
		}
	}

	[Serializable]
	public struct ExpBoostRune
	{
		/// <summary>
		/// The five rarity values rise unevenly (3, 4, 7, 10, 15), so a value cannot be computed
		/// from its rarity index. An in-between value such as 5 returns string.Empty.
		/// </summary>
		public const int Rarity0		= 3;
		public const int Rarity1		= 4;
		public const int Rarity2		= 7;
		public const int Rarity3		= 10;
		public const int Rarity4		= 15;

		public static string ToString(int value)
		{
			switch(value)
			{
				case Rarity0:		return "Rarity0";
				case Rarity1:		return "Rarity1";
				case Rarity2:		return "Rarity2";
				case Rarity3:		return "Rarity3";
				case Rarity4:		return "Rarity4";
			}
			return string.Empty;
		}
	}

	[Serializable]
	public struct FilterType
	{
		public const int None			= 0;
		public const int Dungeon		= 1;
		public const int Rating			= 2;
		public const int CardRarity		= 3;

		public static string ToString(int value)
		{
			switch(value)
			{
				case None:			return "None";
				case Dungeon:		return "Dungeon";
				case Rating:		return "Rating";
				case CardRarity:	return "CardRarity";
			}
			return string.Empty;
		}
	}
}
