/*
 * Card-related integer codes are named as const fields in nested structs, and each struct's
 * ToString turns one of its own values back into the constant's name. Lookups are per struct: 3
 * gives "MaxLevel" from Skill.ToString and "Upgrade" from CreatedFlag.ToString, but string.Empty
 * from Card.ToString. Any value without a matching case returns string.Empty rather than null.
 */
using System;

namespace Protocol.Define
{
	/// <summary>
	/// The struct has no instance fields, only constants and a static method, so it acts as a named
	/// group of codes rather than as data.
	/// </summary>
	[Serializable]
	public struct Card
	{
		public const int MaxLevel		= 10;
		public const int Level11		= 11;
		public const int ItemEmpty		= -1;

		/// <summary>
		/// Matches only 10, 11 and -1. C# rejects two switch cases with equal const values, so a
		/// new constant that reuses one of these numbers fails to compile once its case is added
		/// here.
		/// </summary>
		public static string ToString(int value)
		{
			switch(value)
			{
				case MaxLevel:		return "MaxLevel";
				case Level11:		return "Level11";
				case ItemEmpty:		return "ItemEmpty";
			}
			return string.Empty;
		}

		[Serializable]
		public struct Skill
		{
			public const int MaxLevel		= 3;
			public const int MaxUltiLevel	= 1;

			public static string ToString(int value)
			{
				switch(value)
				{
					case MaxLevel:		return "MaxLevel";
					case MaxUltiLevel:	return "MaxUltiLevel";
				}
				return string.Empty;
			}
		}

		[Serializable]
		public struct CreatedFlag
		{
			public const int Default		= 0;
			public const int Tutorial		= 1;
			public const int Shop			= 2;
			public const int Upgrade		= 3;
			public const int Gift			= 4;
			public const int LimitedPvE		= 5;
			public const int CardPack		= 6;
			public const int Message		= 7;

			public static string ToString(int value)
			{
				switch(value)
				{
					case Default:		return "Default";
					case Tutorial:		return "Tutorial";
					case Shop:			return "Shop";
					case Upgrade:		return "Upgrade";
					case Gift:			return "Gift";
					case LimitedPvE:	return "LimitedPvE";
					case CardPack:		return "CardPack";
					case Message:		return "Message";
				}
				return string.Empty;
			}
		}

		[Serializable]
		public struct Phase
		{
			public const int PhaseNone		= -1;
			public const int Phase1			= 0;
			public const int Phase2			= 1;
			public const int Phase3			= 2;
			public const int Phase4			= 3;
			/// <summary>
			/// PhaseMax is 4, the count of Phase1 to Phase4 (values 0 to 3), and PhaseNone (-1)
			/// sits below that range.
			/// </summary>
			public const int PhaseMax		= 4;

			public static string ToString(int value)
			{
				switch(value)
				{
					case PhaseNone:		return "PhaseNone";
					case Phase1:		return "Phase1";
					case Phase2:		return "Phase2";
					case Phase3:		return "Phase3";
					case Phase4:		return "Phase4";
					case PhaseMax:		return "PhaseMax";
				}
				return string.Empty;
			}
		}

		[Serializable]
		public struct ItemSlot
		{
			public const int MaxItemSlot	= 3;

			public static string ToString(int value)
			{
				switch(value)
				{
					case MaxItemSlot:	return "MaxItemSlot";
				}
				return string.Empty;
			}
		}
	}
}
