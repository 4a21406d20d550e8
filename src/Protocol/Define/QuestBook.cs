/*
 * Three quest book states are named, 0 to 2, and each maps back to its name. Other values give
 * string.Empty.
 */
using System;

namespace Protocol.Define.QuestBook
{
	[Serializable]
	public struct State
	{
		public const int None = 0;
		public const int AllClear = 1;
		public const int Reward = 2;
		
		public static string ToString(int value)
		{
			switch(value)
			{
				case None:		return "None";
				case AllClear:	return "AllClear";
				case Reward:	return "Reward";
			}
			return string.Empty;
		}
	}
}
