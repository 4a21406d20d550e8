/*
 * One-day event kinds are named and grouped by hundreds: 101–102, 201–205, 301–303 and 401–402.
 * ToString maps an exact code to its name or returns string.Empty.
 */
using System;

namespace Protocol.Define.OneDayEvent
{
	[Serializable]
	public struct Type
	{
		public const int Gold					= 101;
		public const int Rune					= 102;
		/// <summary>
		/// 201 also appears in JokerCard.Type as Phase1, so a bare integer must be read with its
		/// own struct: this ToString gives "JokerCommon", while JokerCard.Type.ToString gives
		/// "Phase1".
		/// </summary>
		public const int JokerCommon			= 201;
		public const int JokerUnCommon			= 202;
		public const int JokerRare				= 203;
		public const int JokerEpic				= 204;
		public const int JokerLegend			= 205;
		public const int Exp2x					= 301;
		public const int Gold2x					= 302;
		public const int Speed2x				= 303;
		public const int NormalTicket			= 401;
		public const int PremiumTicket			= 402;

		public static string ToString(int value)
		{
			switch(value)
			{
				case Gold:			return "Gold";
				case Rune:			return "Rune";
				case JokerCommon:	return "JokerCommon";
				case JokerUnCommon:	return "JokerUnCommon";
				case JokerRare:		return "JokerRare";
				case JokerEpic:		return "JokerEpic";
				case JokerLegend:	return "JokerLegend";
				case Exp2x:			return "Exp2x";
				case Gold2x:		return "Gold2x";
				case Speed2x:		return "Speed2x";
				case NormalTicket:	return "NormalTicket";
				case PremiumTicket:	return "PremiumTicket";
			}
			return string.Empty;
		}
	}
}
