/*
 * Ticket kinds, per-kind limits and regeneration timings are named here. Limit reuses the names
 * Normal and Premium for 100 and 30, while Type uses 0 and 1, so a name alone does not fix the
 * value.
 */
using System;

namespace Protocol.Define.Ticket
{
	[Serializable]
	public struct Type
	{
		public const int 					Normal			= 0;
		public const int 					Premium			= 1;
		
		public static string ToString(int value)
		{
			switch(value)
			{
				case Normal:	return "Normal";
				case Premium:	return "Premium";
			}
			return string.Empty;
		}
	}

	[Serializable]
	public struct Limit
	{
		public const int 					Normal			= 100;
		public const int 					Premium			= 30;

		public static string ToString(int value)
		{
			switch(value)
			{
				case Normal:	return "Normal";
				case Premium:	return "Premium";
			}
			return string.Empty;
		}
	}

	[Serializable]
	public struct Regen
	{
		/// <summary>
		/// RegenSec is ten times CheckSec (300 = 10 × 30). Regen.ToString(1) returns "RegenCount"
		/// even though 1 is also Type.Premium.
		/// </summary>
		public const int 					RegenSec		= 300;
		public const int 					RegenCount		= 1;
		public const int 					CheckSec		= 30;

		public static string ToString(int value)
		{
			switch(value)
			{
				case RegenSec:		return "RegenSec";
				case RegenCount:	return "RegenCount";
				case CheckSec:		return "CheckSec";
			}
			return string.Empty;
		}
	}
}
