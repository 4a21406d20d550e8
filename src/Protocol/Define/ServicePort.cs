/*
 * Port numbers are held in two structs, each with its own ToString. Both define a Game constant
 * with different values, 4610 and 4620, so the struct used decides which number the name refers
 * to.
 */
using System;

namespace Protocol.Define.ServicePort
{
	// Match Service Port ==================================
	[Serializable]
	public struct MatchFor
	{
		public const int Game			= 4610;

		public static string ToString(int value)
		{
			switch(value)
			{
				case Game:		return "Game";
			}
			return string.Empty;
		}
	}

	// Chat Service Port ===================================
	[Serializable]
	public struct ChatChannelFor
	{
		public const int Game			= 4620;
		public const int Chat			= 4621;

		public static string ToString(int value)
		{
			switch(value)
			{
				case Game:		return "Game";
				case Chat:		return "Chat";
			}
			return string.Empty;
		}
	}
}
