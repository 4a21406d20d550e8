/*
 * Clear states are named for wanted dungeons, quests and floors, and each ToString maps only its
 * own values. Dungeon and quest states share 0, 1 and 2, but FloorClearState stops at Clear, so
 * FloorClearState.ToString(2) returns string.Empty while the other two return "Reward".
 */
using System;

namespace Protocol.Define.Wanted
{
	[Serializable]
	public struct DungeonClearState
	{
		public const int None			= 0;
		public const int Clear			= 1;
		public const int Reward			= 2;
		
		public static string ToString(int value)
		{
			switch(value)
			{
				case None:		return "None";
				case Clear:		return "Clear";
				case Reward:	return "Reward";
			}
			return string.Empty;
		}
	}

	[Serializable]
	public struct QuestClearState
	{
		public const int None			= 0;
		public const int Clear			= 1;
		public const int Reward			= 2;
		
		public static string ToString(int value)
		{
			switch(value)
			{
				case None:		return "None";
				case Clear:		return "Clear";
				case Reward:	return "Reward";
			}
			return string.Empty;
		}
	}

	[Serializable]
	public struct FloorClearState
	{
		public const int None			= 0;
		public const int Clear			= 1;
		
		public static string ToString(int value)
		{
			switch(value)
			{
				case None:		return "None";
				case Clear:		return "Clear";
			}
			return string.Empty;
		}
	}
}
