/*
 * Two tutorial card pack kinds are named, and each pack gets a gold amount and fixed card code
 * strings. ToString takes only integers, so it maps Gold and nothing else; the card code strings
 * have no lookup.
 */
using System;

namespace Protocol.Define.TutorialCardPack
{
	[Serializable]
	public struct Type
	{
		public const int 		Single				= 1;
		public const int 		Silver				= 2;

		public static string ToString(int value)
		{
			switch(value)
			{
				case Single:		return "Single";
				case Silver:		return "Silver";
			}
			return string.Empty;
		}
	}

	[Serializable]
	public struct SinglePack
	{
		public const int 		Gold				= 90;
		public const string		CardCode			= "ImPr0102";
		
		public static string ToString(int value)
		{
			switch(value)
			{
				case Gold:		return "Gold";
			}
			return string.Empty;
		}
	}
	
	[Serializable]
	public struct SilverPack
	{
		/// <summary>
		/// SilverPack's gold, 900, is ten times SinglePack's 90. It lists eight card codes, where
		/// SinglePack lists one.
		/// </summary>
		public const int 		Gold				= 900;
		public const string		CardCode1			= "DfTh0201";
		public const string		CardCode2			= "HuHt0101";
		public const string		CardCode3			= "HuWz0101";
		public const string		CardCode4			= "DfWl0101";
		public const string		CardCode5			= "HuTh0101";
		public const string		CardCode6			= "DfPa0101";
		public const string		CardCode7			= "ImSh0201";
		public const string		CardCode8			= "HuWa0203";

		public static string ToString(int value)
		{
			switch(value)
			{
				case Gold:		return "Gold";
			}
			return string.Empty;
		}
	}
}
