/*
 * Five dungeon kinds are named as codes 0 to 4. ToString gives a code's name, or string.Empty for
 * any other value, such as 5.
 */
using System;

namespace Protocol.Define.Dungeon
{
	[Serializable]
	public struct Type
	{
		public const int Normal		= 0;
		public const int Night		= 1;
		public const int Hell		= 2;
		public const int BossRush	= 3;
		public const int Limited	= 4;
		
		public static string ToString(int value)
		{
			switch(value)
			{
				case Normal:		return "Normal";
				case Night:			return "Night";
				case Hell:			return "Hell";
				case BossRush:		return "BossRush";
				case Limited:		return "Limited";
			}
			return string.Empty;
		}
	}
}
