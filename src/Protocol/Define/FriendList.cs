/*
 * Holds one limit, 50. ToString returns "MaxCount" for 50 and string.Empty for anything else.
 */
using System;

namespace Protocol.Define
{
	[Serializable]
	public struct FriendList
	{
		public const int MaxCount		= 50;

		public static string ToString(int value)
		{
			switch(value)
			{
				case MaxCount:	return "MaxCount";
			}
			return string.Empty;
		}
	}
}
