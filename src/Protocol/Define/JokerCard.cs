/*
 * Joker card codes are named in three groups by hundreds: 201–204 for phases, 301–306 for stats
 * and 401–405 for grades. The hundreds digit tells the group, for example 304 / 100 = 3. ToString
 * returns the name for an exact code and string.Empty otherwise.
 */
using System;

namespace Protocol.Define.JokerCard
{
	[Serializable]
	public struct Type
	{
		/// <summary>
		/// These phase codes do not share values with Card.Phase: here Phase1 is 201, while there
		/// it is 0.
		/// </summary>
		public const int Phase1						= 201;
		public const int Phase2						= 202;
		public const int Phase3						= 203;
		public const int Phase4						= 204;
		public const int StatStr					= 301;
		public const int StatDex					= 302;
		public const int StatAgi					= 303;
		public const int StatInt					= 304;
		public const int StatWis					= 305;
		public const int StatCon					= 306;
		public const int GradeCommon				= 401;
		public const int GradeUnCommon				= 402;
		public const int GradeRare					= 403;
		public const int GradeEpic					= 404;
		public const int GradeLegend				= 405;

		public static string ToString(int value)
		{
			switch(value)
			{
				case Phase1:			return "Phase1";
				case Phase2:			return "Phase2";
				case Phase3:			return "Phase3";
				case Phase4:			return "Phase4";
				case StatStr:			return "StatStr";
				case StatDex:			return "StatDex";
				case StatAgi:			return "StatAgi";
				case StatInt:			return "StatInt";
				case StatWis:			return "StatWis";
				case StatCon:			return "StatCon";
				case GradeCommon:		return "GradeCommon";
				case GradeUnCommon:		return "GradeUnCommon";
				case GradeRare:			return "GradeRare";
				case GradeEpic:			return "GradeEpic";
				case GradeLegend:		return "GradeLegend";
			}
			return string.Empty;
		}
	}
}
