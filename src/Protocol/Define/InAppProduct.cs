/*
 * Four in-app product status codes are named, 0 through 3. ToString maps each back to its name and
 * returns string.Empty for any other value.
 */
using System;

namespace Protocol.Define.InAppProduct
{
	[Serializable]
	public struct Status
	{
		public const int None			= 0;
		public const int Purchased		= 1;
		public const int Consumed		= 2;
		public const int Completed		= 3;

		public static string ToString(int value)
		{
			switch(value)
			{
				case None:			return "None";
				case Purchased:		return "Purchased";
				case Consumed:		return "Consumed";
				case Completed:		return "Completed";
			}
			return string.Empty;
		}
	}
}
