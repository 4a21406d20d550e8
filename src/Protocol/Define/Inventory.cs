/*
 * Inventory size steps are listed, and a size maps back to its step name. Each step adds 25, so
 * ExpansionN equals 25 × (N + 1): Expansion0 is 25, Expansion4 is 125 and Expansion11 is 300.
 */
using System;

namespace Protocol.Define.Inventory
{
	[Serializable]
	public struct Max
	{
		public const int Expansion0			= 25;
		public const int Expansion1			= 50;
		public const int Expansion2			= 75;
		public const int Expansion3			= 100;
		public const int Expansion4			= 125;
		public const int Expansion5			= 150;
		public const int Expansion6			= 175;
		public const int Expansion7			= 200;
		public const int Expansion8			= 225;
		public const int Expansion9			= 250;
		public const int Expansion10		= 275;
		public const int Expansion11		= 300;
		
		/// <summary>
		/// Matches exact step values only, so 130, which falls between Expansion4 and Expansion5,
		/// returns string.Empty.
		/// </summary>
		public static string ToString(int value)
		{
			switch(value)
			{
				case Expansion0:		return "Expansion0";
				case Expansion1:		return "Expansion1";
				case Expansion2:		return "Expansion2";
				case Expansion3:		return "Expansion3";
				case Expansion4:		return "Expansion4";
				case Expansion5:		return "Expansion5";
				case Expansion6:		return "Expansion6";
				case Expansion7:		return "Expansion7";
				case Expansion8:		return "Expansion8";
				case Expansion9:		return "Expansion9";
				case Expansion10:		return "Expansion10";
				case Expansion11:		return "Expansion11";
			}
			return string.Empty;
		}
	}
}
