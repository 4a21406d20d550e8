/*
 * Holds the protocol version number, 9. ToString returns "ProtocolVersion" only for 9.
 */
using System;

namespace Protocol.Define
{
	[Serializable]
	public struct RPGMServer
	{
		public const int ProtocolVersion	= 9; 

		public static string ToString(int value)
		{
			switch(value)
			{
				case ProtocolVersion:		return "ProtocolVersion";
			}
			return string.Empty;
		}
	}
}
