/*
 * Holds the game's shared constants and static helpers that convert between forms of card, race,
 * skill and reward data, and it routes item changes to whichever scene is open. Card races exist
 * in two forms: a one-bit flag, so a deck can hold several races in one int, and a small race
 * number. GetDeckCaseRaceToEnum and GetDeckCaseRaceToFlag convert between the two, and the race
 * tests and counts are built on them. Card-code checks compare fixed code strings. Text helpers
 * pass localization keys to RPGMLocalization. UpdataItem, DeleteItem and ResetLevel11Item read
 * PlayerPawn's current scene and update only that scene's components before or after changing
 * PlayerPawn's owned-card data.
 */
using TBFramework;
using TBNetwork;
using TBUI;
using UnityEngine;

/// <summary>
/// Every member is const or static, so callers use it without creating or loading an instance of
/// this ScriptableObject.
/// </summary>
public class Global : ScriptableObject
{
	public const int MaxCardTradeCount = 6;

	public const int MAX_CARDS_IN_SLOT = 5;

	public const int MAX_CANDIDATES_IN_SLOT = 3;

	public const int MAX_CHATTING_LINE = 64;

	public const long GID_NORMALTICKET = 101L;

	public const long GID_PREMIUMTICKET = 102L;

	/// <summary>
	/// GetJokerCardCode turns these 2xx, 3xx and 4xx IDs into joker card codes; for example
	/// GID_JOKER_STAT_DEX (302) yields "JkSt0201", which IsSubMixStatCard then accepts.
	/// </summary>
	public const long GID_JOKER_PAHSE_1 = 201L;

	public const long GID_JOKER_PAHSE_2 = 202L;

	public const long GID_JOKER_PAHSE_3 = 203L;

	public const long GID_JOKER_PAHSE_4 = 204L;

	public const long GID_JOKER_STAT_STR = 301L;

	public const long GID_JOKER_STAT_DEX = 302L;

	public const long GID_JOKER_STAT_AGI = 303L;

	public const long GID_JOKER_STAT_INT = 304L;

	public const long GID_JOKER_STAT_WIS = 305L;

	public const long GID_JOKER_STAT_CON = 306L;

	public const long GID_JOKER_GRADE_COMMON = 401L;

	public const long GID_JOKER_GRADE_UNCOMMON = 402L;

	public const long GID_JOKER_GRADE_RARE = 403L;

	public const long GID_JOKER_GRADE_EPIC = 404L;

	public const long GID_JOKER_GRADE_LEGEND = 405L;

	public const int BOT_START_DECKINDEX = 40030;

	/// <summary>
	/// These are the same divisors that GetExpiryDay, GetExpiryHour and GetExpiryMinute write out
	/// as literals.
	/// </summary>
	public const int DAY_TO_SECOND = 86400;

	public const int HOUR_TO_SECOND = 3600;

	public const int MINUTE_TO_SECOND = 60;

	public const uint COLOR_RUNE = 3942879487u;

	public const uint COLOR_GOLD = 4289868287u;

	public const uint COLOR_WON = 2432546815u;

	public const string CHATTING_COLOR_SYSTEM1 = "[e19340]";

	public const string CHATTING_COLOR_SYSTEM2 = "[7fe1ed]";

	public const string CHATTING_COLOR_BLOCK = "[583f81]";

	public const string CHATTING_COLOR_DEFAULT = "[989a84]";

	public const string CHATTING_COLOR_MY = "[e4e3c7]";

	public const int BOSS_SUMMONED_TOKEN = 91;

	/// <summary>
	/// GetSkillAttrName and GetSkillAttr both read these names, so they must stay distinct for a
	/// name to map back to its attribute. They are static but not readonly, so reassigning one
	/// changes both directions of the lookup.
	/// </summary>
	public static string SkillAttribute_Arcane = "Arcane";

	public static string SkillAttribute_Cold = "Cold";

	public static string SkillAttribute_Dark = "Dark";

	public static string SkillAttribute_Fire = "Fire";

	public static string SkillAttribute_Holy = "Holy";

	public static string SkillAttribute_Nature = "Nature";

	public static string SkillAttribute_True = "True";

	public static string DummyCardAtlas = "GoWa0101";

	public static ESKILL_ATTRIBUTE DummyCardAttr = ESKILL_ATTRIBUTE.ESKATTR_DARK;

	/// <summary>
	/// These names become the first part of the sprite names that GetSkillSpriteName builds.
	/// </summary>
	public static string BalanceType_None = "None";

	public static string BalanceType_Aggressive = "Aggressive";

	public static string BalanceType_Balance = "Balance";

	public static string BalanceType_Defensive = "Defensive";

	/// <summary>
	/// Each race flag uses one bit. The value 128 (0x80) has no race, which is why race number 8 is
	/// skipped by GetDeckCaseRaceToEnum and GetDeckCaseRaceToFlag.
	/// </summary>
	public const int HUMAN = 1;

	public const int IMP = 2;

	public const int UNDEAD = 4;

	public const int MINOTA = 8;

	public const int ELF = 16;

	public const int SHADOWELF = 32;

	public const int ORC = 64;

	public const int EVIL = 256;

	public const int BOSS = 512;

	public const int ZOMBIE = 1024;

	public const int SKELETON = 2048;

	public const int GHOUL = 4096;

	public const int GOBLIN = 8192;

	public const int KENTAUROS = 16384;

	public const int WERWOLF = 32768;

	public const int BAT = 65536;

	public const int WRAITH = 131072;

	public const int SUCCUBUS = 262144;

	public const int NAGA = 524288;

	public const int DWARF = 1048576;

	public const int TWINS = 2097152;

	public const int JOKER = 4194304;

	public const int TICKET = 8388608;

	public const int OGRE = 16777216;

	public const int CARDPACK = 33554432;

	public const int SEALION = 67108864;

	/// <summary>
	/// Sets all 28 low bits, including 128 and 134217728, which no race constant uses.
	/// GetDeckCaseRaceToFlag returns this for an unknown race number, and GetDeckCaseRaceCount
	/// counts it as zero races.
	/// </summary>
	public const int ALL = 268435455;

	/// <summary>
	/// This class never assigns these fields or the ones below them, so they read 0 until other
	/// code sets them.
	/// </summary>
	public static int MAX_CARDLEVEL;

	public static int MAX_SKILLLEVEL;

	public static int CARDSORT_RACE_IM;

	public static int CARDSORT_RACE_SE;

	public static int CARDSORT_RACE_HU;

	public static int CARDSORT_RACE_DW;

	public static int CARDSORT_RACE_LF;

	public static int CARDSORT_RACE_MT;

	public static int CARDSORT_RACE_TW;

	public static int CARDSORT_RACE_Light;

	public static int CARDSORT_RACE_Dark;

	public static int CARDSORT_RACE_ALL;

	public static int CARDSORT_RARITY_COMMON;

	public static int CARDSORT_RARITY_UNCOMMON;

	public static int CARDSORT_RARITY_RARE;

	public static int CARDSORT_RARITY_EPIC;

	public static int CARDSORT_RARITY_LEGEND;

	public static int CARDSORT_JOKER_STAT;

	public static int CARDSORT_JOKER_ATTR;

	public static int CARDSORT_JOKER_GRADE;

	public static int CARDSORT_JOKER;

	public static int CARDSORT_TICKET;

	public static int CARDSORT_CARDPACK;

	public static int CARDSORT_RARITY_ALL;

	public static int CARDSORT_JOBGROUP_WARRIOR;

	public static int CARDSORT_JOBGROUP_THIEF;

	public static int CARDSORT_JOBGROUP_HUNTER;

	public static int CARDSORT_JOBGROUP_WIZARD;

	public static int CARDSORT_JOBGROUP_WARLOCK;

	public static int CARDSORT_JOBGROUP_PALADIN;

	public static int CARDSORT_JOBGROUP_PRIEST;

	public static int CARDSORT_JOBGROUP_SHAMAN;

	public static int CARDSORT_JOBGROUP_ALL;

	public static float FixedDeltaTick;

	public static float DetectableTime;

	public static float PhaseGenTime;

	public static float InitiativeGenTime;

	public static float InfiniteTime;

	public static float AggroSortingTime;

	/// <summary>
	/// Turns the race number into its flag and tests whether the deck's flag word contains every
	/// bit of that flag.
	/// </summary>
	public static bool IsDeckCaseRace(int deckRaceFlag, int cardRaceEnum)
	{
		// Example: deck 1|4 = 5 and race number 3 give flag 4, and 5 & 4 == 4, so the result is
		// true. An unknown race number gives ALL, which matches only a deck that has all 28 bits
		// set.
		return (deckRaceFlag & GetDeckCaseRaceToFlag(cardRaceEnum)) == GetDeckCaseRaceToFlag(cardRaceEnum);
	}

	/// <summary>
	/// Works like IsDeckCaseRace, except that a deck marked ALL matches no race here.
	/// </summary>
	public static bool IsDeckCaseRaceSymbol(int deckRaceFlag, int cardRaceEnum)
	{
		// Only the exact ALL value is excluded; a deck with every defined race bit but without
		// bits 128 and 134217728 still matches.
		if (deckRaceFlag == 268435455)
		{
			return false;
		}
		return (deckRaceFlag & GetDeckCaseRaceToFlag(cardRaceEnum)) == GetDeckCaseRaceToFlag(cardRaceEnum);
	}

	/// <summary>
	/// Counts how many of the 26 defined race bits are set; bits 128 and 134217728 are never
	/// counted.
	/// </summary>
	public static int GetDeckCaseRaceCount(int cardRace)
	{
		int num = 0;
		// Each test is independent, so the order does not change the count; for example 1|4|16 =
		// 21 gives 3.
		if ((cardRace & 1) == 1)
		{
			num++;
		}
		if ((cardRace & 2) == 2)
		{
			num++;
		}
		if ((cardRace & 4) == 4)
		{
			num++;
		}
		if ((cardRace & 8) == 8)
		{
			num++;
		}
		if ((cardRace & 0x10) == 16)
		{
			num++;
		}
		if ((cardRace & 0x20) == 32)
		{
			num++;
		}
		if ((cardRace & 0x40) == 64)
		{
			num++;
		}
		if ((cardRace & 0x100) == 256)
		{
			num++;
		}
		if ((cardRace & 0x200) == 512)
		{
			num++;
		}
		if ((cardRace & 0x400) == 1024)
		{
			num++;
		}
		if ((cardRace & 0x800) == 2048)
		{
			num++;
		}
		if ((cardRace & 0x1000) == 4096)
		{
			num++;
		}
		if ((cardRace & 0x2000) == 8192)
		{
			num++;
		}
		if ((cardRace & 0x4000) == 16384)
		{
			num++;
		}
		if ((cardRace & 0x8000) == 32768)
		{
			num++;
		}
		if ((cardRace & 0x10000) == 65536)
		{
			num++;
		}
		if ((cardRace & 0x20000) == 131072)
		{
			num++;
		}
		if ((cardRace & 0x40000) == 262144)
		{
			num++;
		}
		if ((cardRace & 0x80000) == 524288)
		{
			num++;
		}
		if ((cardRace & 0x100000) == 1048576)
		{
			num++;
		}
		if ((cardRace & 0x200000) == 2097152)
		{
			num++;
		}
		if ((cardRace & 0x400000) == 4194304)
		{
			num++;
		}
		if ((cardRace & 0x800000) == 8388608)
		{
			num++;
		}
		if ((cardRace & 0x1000000) == 16777216)
		{
			num++;
		}
		if ((cardRace & 0x2000000) == 33554432)
		{
			num++;
		}
		if ((cardRace & 0x4000000) == 67108864)
		{
			num++;
		}
		// A value containing all 28 low bits means every race, and it is reported as 0 rather than
		// 26; this test runs last so that it overrides the count built above.
		if ((cardRace & 0xFFFFFFF) == 268435455)
		{
			num = 0;
		}
		return num;
	}

	/// <summary>
	/// Returns the race number of the lowest set race bit: bit n gives n+1 up to 7, and from 256
	/// upward it gives n+1 as well, so 8 is never returned. Example: 12 (4|8) returns 3, and an
	/// input with no race bit, such as 0 or 128, returns 0.
	/// </summary>
	public static int GetDeckCaseRaceToEnum(int cardRace)
	{
		if ((cardRace & 1) == 1)
		{
			return 1;
		}
		if ((cardRace & 2) == 2)
		{
			return 2;
		}
		if ((cardRace & 4) == 4)
		{
			return 3;
		}
		if ((cardRace & 8) == 8)
		{
			return 4;
		}
		if ((cardRace & 0x10) == 16)
		{
			return 5;
		}
		if ((cardRace & 0x20) == 32)
		{
			return 6;
		}
		if ((cardRace & 0x40) == 64)
		{
			return 7;
		}
		if ((cardRace & 0x100) == 256)
		{
			return 9;
		}
		if ((cardRace & 0x200) == 512)
		{
			return 10;
		}
		if ((cardRace & 0x400) == 1024)
		{
			return 11;
		}
		if ((cardRace & 0x800) == 2048)
		{
			return 12;
		}
		if ((cardRace & 0x1000) == 4096)
		{
			return 13;
		}
		if ((cardRace & 0x2000) == 8192)
		{
			return 14;
		}
		if ((cardRace & 0x4000) == 16384)
		{
			return 15;
		}
		if ((cardRace & 0x8000) == 32768)
		{
			return 16;
		}
		if ((cardRace & 0x10000) == 65536)
		{
			return 17;
		}
		if ((cardRace & 0x20000) == 131072)
		{
			return 18;
		}
		if ((cardRace & 0x40000) == 262144)
		{
			return 19;
		}
		if ((cardRace & 0x80000) == 524288)
		{
			return 20;
		}
		if ((cardRace & 0x100000) == 1048576)
		{
			return 21;
		}
		if ((cardRace & 0x200000) == 2097152)
		{
			return 22;
		}
		if ((cardRace & 0x400000) == 4194304)
		{
			return 23;
		}
		if ((cardRace & 0x800000) == 8388608)
		{
			return 24;
		}
		if ((cardRace & 0x1000000) == 16777216)
		{
			return 25;
		}
		if ((cardRace & 0x2000000) == 33554432)
		{
			return 26;
		}
		if ((cardRace & 0x4000000) == 67108864)
		{
			return 27;
		}
		return 0;
	}

	/// <summary>
	/// Inverse of GetDeckCaseRaceToEnum for a single race number, e.g. 3 gives 4 and 9 gives 256.
	/// </summary>
	public static int GetDeckCaseRaceToFlag(int cardRace)
	{
		if (cardRace == 1)
		{
			return 1;
		}
		if (cardRace == 2)
		{
			return 2;
		}
		if (cardRace == 3)
		{
			return 4;
		}
		if (cardRace == 4)
		{
			return 8;
		}
		if (cardRace == 5)
		{
			return 16;
		}
		if (cardRace == 6)
		{
			return 32;
		}
		if (cardRace == 7)
		{
			return 64;
		}
		if (cardRace == 9)
		{
			return 256;
		}
		if (cardRace == 10)
		{
			return 512;
		}
		if (cardRace == 11)
		{
			return 1024;
		}
		if (cardRace == 12)
		{
			return 2048;
		}
		if (cardRace == 13)
		{
			return 4096;
		}
		if (cardRace == 14)
		{
			return 8192;
		}
		if (cardRace == 15)
		{
			return 16384;
		}
		if (cardRace == 16)
		{
			return 32768;
		}
		if (cardRace == 17)
		{
			return 65536;
		}
		if (cardRace == 18)
		{
			return 131072;
		}
		if (cardRace == 19)
		{
			return 262144;
		}
		if (cardRace == 20)
		{
			return 524288;
		}
		if (cardRace == 21)
		{
			return 1048576;
		}
		if (cardRace == 22)
		{
			return 2097152;
		}
		if (cardRace == 23)
		{
			return 4194304;
		}
		if (cardRace == 24)
		{
			return 8388608;
		}
		if (cardRace == 25)
		{
			return 16777216;
		}
		if (cardRace == 26)
		{
			return 33554432;
		}
		if (cardRace == 27)
		{
			return 67108864;
		}
		// Numbers 0, 8 and anything above 27 fall through to ALL, so callers that test bits
		// against the result treat them as every race.
		return 268435455;
	}

	/// <summary>
	/// Each helper returns the whole number of units in the tick value, not a remainder, so 90000
	/// seconds gives 1 day but 25 hours.
	/// </summary>
	public static int GetExpiryDay(float inTick)
	{
		// The int cast truncates toward zero, so any value under 86400, including a negative one
		// above -86400, gives 0.
		return (int)(inTick / 86400f);
	}

	public static int GetExpiryHour(float inTick)
	{
		return (int)(inTick / 3600f);
	}

	public static int GetExpiryMinute(float inTick)
	{
		return (int)(inTick / 60f);
	}

	/// <summary>
	/// Each listed race maps to its STR_RACE_ key in the localization table with index 0.
	/// </summary>
	public static string GetRaceString(ECARD_RACE race)
	{
		switch (race)
		{
		case ECARD_RACE.ECR_HUMAN:
			return RPGMLocalization.instance.Get(0, "STR_RACE_HUMAN");
		case ECARD_RACE.ECR_IMP:
			return RPGMLocalization.instance.Get(0, "STR_RACE_IMP");
		case ECARD_RACE.ECR_UNDEAD:
			return RPGMLocalization.instance.Get(0, "STR_RACE_UNDEAD");
		case ECARD_RACE.ECR_MINOTA:
			return RPGMLocalization.instance.Get(0, "STR_RACE_MINOTA");
		case ECARD_RACE.ECR_ELF:
			return RPGMLocalization.instance.Get(0, "STR_RACE_ELF");
		case ECARD_RACE.ECR_SHADOWELF:
			return RPGMLocalization.instance.Get(0, "STR_RACE_SHADOWELF");
		case ECARD_RACE.ECR_ORC:
			return RPGMLocalization.instance.Get(0, "STR_RACE_ORC");
		case ECARD_RACE.ECR_EVIL:
			return RPGMLocalization.instance.Get(0, "STR_RACE_EVIL");
		case ECARD_RACE.ECR_BOSS:
			return RPGMLocalization.instance.Get(0, "STR_RACE_BOSS");
		case ECARD_RACE.ECR_ZOMBIE:
			return RPGMLocalization.instance.Get(0, "STR_RACE_ZOMBIE");
		case ECARD_RACE.ECR_SKELETON:
			return RPGMLocalization.instance.Get(0, "STR_RACE_SKELETON");
		case ECARD_RACE.ECR_GHOUL:
			return RPGMLocalization.instance.Get(0, "STR_RACE_GHOUL");
		case ECARD_RACE.ECR_GOBLIN:
			return RPGMLocalization.instance.Get(0, "STR_RACE_GOBLIN");
		case ECARD_RACE.ECR_KENTAUROS:
			return RPGMLocalization.instance.Get(0, "STR_RACE_KENTAUROS");
		case ECARD_RACE.ECR_WERWOLF:
			return RPGMLocalization.instance.Get(0, "STR_RACE_WERWOLF");
		case ECARD_RACE.ECR_BAT:
			return RPGMLocalization.instance.Get(0, "STR_RACE_BAT");
		case ECARD_RACE.ECR_WRAITH:
			return RPGMLocalization.instance.Get(0, "STR_RACE_WRAITH");
		case ECARD_RACE.ECR_SUCCUBUS:
			return RPGMLocalization.instance.Get(0, "STR_RACE_SUCCUBUS");
		case ECARD_RACE.ECR_NAGA:
			return RPGMLocalization.instance.Get(0, "STR_RACE_NAGA");
		case ECARD_RACE.ECR_DWARF:
			return RPGMLocalization.instance.Get(0, "STR_RACE_DWARF");
		case ECARD_RACE.ECR_TWINS:
			return RPGMLocalization.instance.Get(0, "STR_RACE_TWINS");
		case ECARD_RACE.ECR_JOKER:
			return RPGMLocalization.instance.Get(0, "STR_RACE_JOKER");
		case ECARD_RACE.ECR_CARDPACK:
			return RPGMLocalization.instance.Get(0, "STR_RACE_CARDPACK");
		// Any race value without a case above returns an empty string, not a localization key.
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Maps an attribute to one of the SkillAttribute_ names; values with no case leave the result
	/// empty.
	/// </summary>
	public static string GetSkillAttrName(ESKILL_ATTRIBUTE type)
	{
		string result = string.Empty;
		switch (type)
		{
		case ESKILL_ATTRIBUTE.ESKATTR_TRUE:
			result = SkillAttribute_True;
			break;
		case ESKILL_ATTRIBUTE.ESKATTR_FIRE:
			result = SkillAttribute_Fire;
			break;
		case ESKILL_ATTRIBUTE.ESKATTR_COLD:
			result = SkillAttribute_Cold;
			break;
		case ESKILL_ATTRIBUTE.ESKATTR_HOLY:
			result = SkillAttribute_Holy;
			break;
		case ESKILL_ATTRIBUTE.ESKATTR_DARK:
			result = SkillAttribute_Dark;
			break;
		case ESKILL_ATTRIBUTE.ESKATTR_ARCANE:
			result = SkillAttribute_Arcane;
			break;
		case ESKILL_ATTRIBUTE.ESKATTR_NATURE:
			result = SkillAttribute_Nature;
			break;
		}
		return result;
	}

	/// <summary>
	/// Compares with ==, which is ordinal and case-sensitive, so "fire" does not match "Fire".
	/// </summary>
	public static ESKILL_ATTRIBUTE GetSkillAttr(string inName)
	{
		if (inName == SkillAttribute_Arcane)
		{
			return ESKILL_ATTRIBUTE.ESKATTR_ARCANE;
		}
		if (inName == SkillAttribute_Cold)
		{
			return ESKILL_ATTRIBUTE.ESKATTR_COLD;
		}
		if (inName == SkillAttribute_Dark)
		{
			return ESKILL_ATTRIBUTE.ESKATTR_DARK;
		}
		if (inName == SkillAttribute_Fire)
		{
			return ESKILL_ATTRIBUTE.ESKATTR_FIRE;
		}
		if (inName == SkillAttribute_Holy)
		{
			return ESKILL_ATTRIBUTE.ESKATTR_HOLY;
		}
		if (inName == SkillAttribute_Nature)
		{
			return ESKILL_ATTRIBUTE.ESKATTR_NATURE;
		}
		if (inName == SkillAttribute_True)
		{
			return ESKILL_ATTRIBUTE.ESKATTR_TRUE;
		}
		// A null, unknown or empty name falls back to ESKATTR_WHOLE, which GetSkillAttrName has no
		// name for.
		return ESKILL_ATTRIBUTE.ESKATTR_WHOLE;
	}

	/// <summary>
	/// Any balance type without a case returns an empty string.
	/// </summary>
	public static string GetBalanceTypeName(ESKILL_BALANCETYPE type)
	{
		string result = string.Empty;
		switch (type)
		{
		case ESKILL_BALANCETYPE.ESKBTYPE_NONE:
			result = BalanceType_None;
			break;
		case ESKILL_BALANCETYPE.ESKBTYPE_AGGRESSIVE:
			result = BalanceType_Aggressive;
			break;
		case ESKILL_BALANCETYPE.ESKBTYPE_BALANCE:
			result = BalanceType_Balance;
			break;
		case ESKILL_BALANCETYPE.ESKBTYPE_DEFENSIVE:
			result = BalanceType_Defensive;
			break;
		}
		return result;
	}

	/// <summary>
	/// string.Compare returns 0 only on a match, and it treats a null code as less than any
	/// literal, so null returns false here and in the checks below.
	/// </summary>
	public static bool IsSubMixAttrCard(string code)
	{
		if (string.Compare("JkAt0102", code) == 0)
		{
			return true;
		}
		if (string.Compare("JkAt0202", code) == 0)
		{
			return true;
		}
		if (string.Compare("JkAt0302", code) == 0)
		{
			return true;
		}
		if (string.Compare("JkAt0402", code) == 0)
		{
			return true;
		}
		return false;
	}

	public static bool IsSubMixStatCard(string code)
	{
		if (string.Compare("JkSt0101", code) == 0)
		{
			return true;
		}
		if (string.Compare("JkSt0201", code) == 0)
		{
			return true;
		}
		if (string.Compare("JkSt0301", code) == 0)
		{
			return true;
		}
		if (string.Compare("JkSt0401", code) == 0)
		{
			return true;
		}
		if (string.Compare("JkSt0501", code) == 0)
		{
			return true;
		}
		if (string.Compare("JkSt0601", code) == 0)
		{
			return true;
		}
		return false;
	}

	public static bool IsSubMixJokerCard(string code)
	{
		if (string.Compare("JkGr0101", code) == 0)
		{
			return true;
		}
		if (string.Compare("JkGr0102", code) == 0)
		{
			return true;
		}
		if (string.Compare("JkGr0103", code) == 0)
		{
			return true;
		}
		if (string.Compare("JkGr0104", code) == 0)
		{
			return true;
		}
		if (string.Compare("JkGr0105", code) == 0)
		{
			return true;
		}
		return false;
	}

	public static bool IsTicketCard(string code)
	{
		if (string.Compare("TiCk0101", code) == 0)
		{
			return true;
		}
		if (string.Compare("TiCk0102", code) == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Both the CaSg and CaPk code families count as card packs; a code outside this exact list
	/// returns false even if it follows the same pattern.
	/// </summary>
	public static bool IsCardPack(string code)
	{
		if (string.Compare("CaSg0101", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg0102", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg0103", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg0104", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg0105", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg0205", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg1101", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg1201", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg1301", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg1401", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg1501", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg1601", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg1701", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg1801", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk0101", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk0102", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk0103", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk0104", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk0105", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk0205", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk1101", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk1201", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk1301", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk1401", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk1501", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk1601", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk1701", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk1801", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg2101", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg2201", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaSg2301", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk2101", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk2201", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk2301", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk3101", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk3201", code) == 0)
		{
			return true;
		}
		if (string.Compare("CaPk3301", code) == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The codes returned here are exactly the ones IsSubMixAttrCard, IsSubMixStatCard and
	/// IsSubMixJokerCard accept, so any non-empty result passes IsSubCard; unknown IDs give an
	/// empty string.
	/// </summary>
	public static string GetJokerCardCode(long inType)
	{
		if (inType == 201)
		{
			return "JkAt0102";
		}
		if (inType == 202)
		{
			return "JkAt0202";
		}
		if (inType == 203)
		{
			return "JkAt0302";
		}
		if (inType == 204)
		{
			return "JkAt0402";
		}
		if (inType == 301)
		{
			return "JkSt0101";
		}
		if (inType == 302)
		{
			return "JkSt0201";
		}
		if (inType == 303)
		{
			return "JkSt0301";
		}
		if (inType == 304)
		{
			return "JkSt0401";
		}
		if (inType == 305)
		{
			return "JkSt0501";
		}
		if (inType == 306)
		{
			return "JkSt0601";
		}
		if (inType == 401)
		{
			return "JkGr0101";
		}
		if (inType == 402)
		{
			return "JkGr0102";
		}
		if (inType == 403)
		{
			return "JkGr0103";
		}
		if (inType == 404)
		{
			return "JkGr0104";
		}
		if (inType == 405)
		{
			return "JkGr0105";
		}
		return string.Empty;
	}

	/// <summary>
	/// The localized template gets inCount as {0}, so the template text decides where and whether
	/// the count is shown; an unlisted type returns an empty string without any lookup.
	/// </summary>
	public static string GetOneDayBonusTypeString(int inType, int inCount)
	{
		if (inType == 101)
		{
			return string.Format(RPGMLocalization.instance.Get(0, "STR_ACCUMULATE_ACCESS_REWARD_GOLD"), inCount);
		}
		if (inType == 102)
		{
			return string.Format(RPGMLocalization.instance.Get(0, "STR_ACCUMULATE_ACCESS_REWARD_RUNE"), inCount);
		}
		if (inType == 301)
		{
			return string.Format(RPGMLocalization.instance.Get(0, "STR_ACCUMULATE_ACCESS_REWARD_CASH_EXP_2X"), inCount);
		}
		if (inType == 302)
		{
			return string.Format(RPGMLocalization.instance.Get(0, "STR_ACCUMULATE_ACCESS_REWARD_CASH_GOLD_2X"), inCount);
		}
		if (inType == 303)
		{
			return string.Format(RPGMLocalization.instance.Get(0, "STR_ACCUMULATE_ACCESS_REWARD_CASH_BATTLE_2X"), inCount);
		}
		if (inType == 201)
		{
			return string.Format(RPGMLocalization.instance.Get(0, "STR_ACCUMULATE_ACCESS_REWARD_JOKER_APPRENTICE"), inCount);
		}
		if (inType == 202)
		{
			return string.Format(RPGMLocalization.instance.Get(0, "STR_ACCUMULATE_ACCESS_REWARD_JOKER_EXPERT"), inCount);
		}
		if (inType == 203)
		{
			return string.Format(RPGMLocalization.instance.Get(0, "STR_ACCUMULATE_ACCESS_REWARD_JOKER_ELITE"), inCount);
		}
		if (inType == 204)
		{
			return string.Format(RPGMLocalization.instance.Get(0, "STR_ACCUMULATE_ACCESS_REWARD_JOKER_EPIC"), inCount);
		}
		if (inType == 205)
		{
			return string.Format(RPGMLocalization.instance.Get(0, "STR_ACCUMULATE_ACCESS_REWARD_JOKER_LEGEND"), inCount);
		}
		if (inType == 401)
		{
			return string.Format(RPGMLocalization.instance.Get(0, "STR_ACCUMULATE_ACCESS_REWARD_TICKET_NORMAL"), inCount);
		}
		if (inType == 402)
		{
			return string.Format(RPGMLocalization.instance.Get(0, "STR_ACCUMULATE_ACCESS_REWARD_TICKET_PREMIUM"), inCount);
		}
		return string.Empty;
	}

	/// <summary>
	/// True if any of the five code checks matches. Each check is a pure comparison, so their order
	/// affects only how many comparisons run before a match.
	/// </summary>
	public static bool IsSubCard(string code)
	{
		if (IsSubMixAttrCard(code))
		{
			return true;
		}
		if (IsSubMixStatCard(code))
		{
			return true;
		}
		if (IsSubMixJokerCard(code))
		{
			return true;
		}
		if (IsTicketCard(code))
		{
			return true;
		}
		if (IsCardPack(code))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// These race numbers map through GetDeckCaseRaceToFlag to the JOKER (23), TICKET (24) and
	/// CARDPACK (26) flags, matching the three races GetItemTypeFromCardRace treats as non-card
	/// items.
	/// </summary>
	public static bool IsSpecialCard(int inRace)
	{
		if (inRace == 23)
		{
			return true;
		}
		if (inRace == 24)
		{
			return true;
		}
		if (inRace == 26)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Any race other than joker, ticket or card pack is treated as an ordinary card.
	/// </summary>
	public static DeckEditScene.EDeckEditorItemType GetItemTypeFromCardRace(ECARD_RACE inRace)
	{
		if (inRace == ECARD_RACE.ECR_JOKER)
		{
			return DeckEditScene.EDeckEditorItemType.Joker;
		}
		if (inRace == ECARD_RACE.ECR_TICKET)
		{
			return DeckEditScene.EDeckEditorItemType.Ticket;
		}
		if (inRace == ECARD_RACE.ECR_CARDPACK)
		{
			return DeckEditScene.EDeckEditorItemType.CardPack;
		}
		return DeckEditScene.EDeckEditorItemType.Card;
	}

	/// <summary>
	/// Only the result and deck-edit scenes are updated; in any other scene the call does nothing.
	/// </summary>
	public static void UpdataItem(DeckEditScene.EDeckEditorItemType itemType, long itemId)
	{
		if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_RESULT)
		{
			// FindWithTag's result is used without a null check, so an object tagged ResultScene
			// must exist whenever the current scene is ESS_RESULT.
			ResultScene resultScene = GameObject.FindWithTag("ResultScene").GetComponent("ResultScene") as ResultScene;
			// Unity's bool conversion is false for a null or destroyed component, so the slot is
			// left untouched when the component is missing.
			if ((bool)resultScene)
			{
				resultScene.UpgradeSlot(itemId);
			}
		}
		else if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT)
		{
			// An object tagged DeckEditScene must likewise exist whenever the current scene is
			// ESS_DECKEDIT.
			DeckEditScene deckEditScene = GameObject.FindWithTag("DeckEditScene").GetComponent("DeckEditScene") as DeckEditScene;
			if ((bool)deckEditScene)
			{
				// The grid item is replaced first, then the card slot is refreshed with false (the
				// same call DeleteItem makes with true), and the deck is saved by GID last.
				deckEditScene.ChangeGridItem(itemType, itemId);
				deckEditScene.UpdateCardSlot(itemId, false);
				deckEditScene.AutoSaveToGID(itemId);
			}
		}
	}

	/// <summary>
	/// The scene views are updated first. The card is then dropped from PlayerPawn's data in every
	/// scene, including scenes that have no view update.
	/// </summary>
	public static void DeleteItem(DeckEditScene.EDeckEditorItemType itemType, long itemId)
	{
		if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_RESULT)
		{
			ResultScene resultScene = GameObject.FindWithTag("ResultScene").GetComponent("ResultScene") as ResultScene;
			if ((bool)resultScene)
			{
				resultScene.RemoveSlot(itemId);
			}
		}
		else if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT)
		{
			DeckEditScene deckEditScene = GameObject.FindWithTag("DeckEditScene").GetComponent("DeckEditScene") as DeckEditScene;
			if ((bool)deckEditScene)
			{
				deckEditScene.RemoveGridItem(itemType, itemId);
				deckEditScene.UpdateCardSlot(itemId, true);
			}
			// Unlike the scene lookups, the upgrade group is checked for null first, because it
			// may be absent while deck editing.
			if (GameObject.FindWithTag("UpGradeGroup") != null)
			{
				RPGMUpGradeItem rPGMUpGradeItem = GameObject.FindWithTag("UpGradeGroup").GetComponent("RPGMUpGradeItem") as RPGMUpGradeItem;
				if ((bool)rPGMUpGradeItem)
				{
					rPGMUpGradeItem.OnDeleteItem(itemId);
				}
			}
		}
		// The owned-card list is tried first; only when RemoveOwnedCard reports false is the ID
		// removed from the sub-mix cards.
		if (!PlayerPawn.Instance.RemoveOwnedCard(itemId))
		{
			PlayerPawn.Instance.RemoveSubMixCard(itemId);
		}
	}

	/// <summary>
	/// The deck is sent first and then SaveDeckOriginAt is called, in that order.
	/// </summary>
	public static void OnSaveDeck()
	{
		PlayerPawn.Instance.SendSavePlayerDeck();
		PlayerPawn.Instance.SaveDeckOriginAt();
	}

	/// <summary>
	/// A null card always returns false. Otherwise the skill at the given index must be below its
	/// cap and the card must have at least one skill point.
	/// </summary>
	public static bool CheckSkillLevel(PlayerCard card, int index)
	{
		if (card == null)
		{
			return false;
		}
		int skillLevel = card.GetSkillLevel(index);
		// Skill index 6 is capped at level 1 and every other index at level 3; for example level 2
		// at index 0 with 1 point returns true, while level 1 at index 6 returns false.
		if (index == 6)
		{
			return skillLevel < 1 && card.GetSkillPoint() > 0;
		}
		return skillLevel < 3 && card.GetSkillPoint() > 0;
	}

	/// <summary>
	/// Builds "&lt;balance&gt;_&lt;attribute&gt;" when state is true and "&lt;balance&gt;_None"
	/// otherwise. For example, aggressive and fire give "Aggressive_Fire".
	/// </summary>
	public static string GetSkillSpriteName(SkillData skData, bool state)
	{
		if (state)
		{
			// The Brief fields are cast straight to the enums, so an unmapped value leaves its
			// part empty, giving a name such as "Aggressive_".
			return string.Format("{0}_{1}", GetBalanceTypeName((ESKILL_BALANCETYPE)skData.Brief.AggressiveType), GetSkillAttrName((ESKILL_ATTRIBUTE)skData.Brief.Attr));
		}
		return string.Format("{0}_None", GetBalanceTypeName((ESKILL_BALANCETYPE)skData.Brief.AggressiveType));
	}

	/// <summary>
	/// type selects one of five grade keys and id is formatted into the template as {0}.
	/// </summary>
	public static string GetLeagueName(int type, int id)
	{
		string[] array = new string[5] { "STR_LEAGUE_GRADE_APPRENTICE", "STR_LEAGUE_GRADE_EXPERT", "STR_LEAGUE_GRADE_ELITE", "STR_LEAGUE_GRADE_EPIC", "STR_LEAGUE_GRADE_LEGEND" };
		// A type outside 0 to 4 throws IndexOutOfRangeException, because the array is indexed
		// without a range check.
		return string.Format(RPGMLocalization.instance.Get(0, array[type]), id);
	}

	/// <summary>
	/// Only these seven keys are looked up, each under its own name; any other key returns an empty
	/// string.
	/// </summary>
	public static string GetPopupTitle(string type)
	{
		string empty = string.Empty;
		if (type == "STR_POPUP_TITL_ALERT")
		{
			empty = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT");
		}
		else if (type == "STR_POPUP_TITL_BUY")
		{
			empty = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_BUY");
		}
		else if (type == "STR_POPUP_TITL_CONFIRM")
		{
			empty = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_CONFIRM");
		}
		else if (type == "STR_POPUP_TITL_ERROR")
		{
			empty = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ERROR");
		}
		else if (type == "STR_POPUP_TITL_RESET_SKILL")
		{
			empty = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_RESET_SKILL");
		}
		else if (type == "STR_POPUP_TITL_SAVE_DECK")
		{
			empty = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_SAVE_DECK");
		}
		else if (type == "STR_POPUP_TITL_REVERT_DECK")
		{
			empty = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_REVERT_DECK");
		}
		return empty;
	}

	public static EQUEST_LOCATION_TYPE GetQuestLocationByFloorId(int floorId)
	{
		// The ranges are tested from the highest down, and an id that fits none of them is not
		// classified.
		EQUEST_LOCATION_TYPE result = EQUEST_LOCATION_TYPE.QL_UNKNOWN;
		if (floorId >= 100000 && floorId <= 100005)
		{
			result = EQUEST_LOCATION_TYPE.QL_PVP;
		}
		else if (floorId >= 90000 && floorId <= 99999)
		{
			result = EQUEST_LOCATION_TYPE.QL_WANTED;
		}
		else if (floorId >= 80000 && floorId <= 89999)
		{
			result = EQUEST_LOCATION_TYPE.QL_CHALLENGE;
		}
		else if (floorId >= 70000 && floorId <= 79999)
		{
			result = EQUEST_LOCATION_TYPE.QL_SHOP;
		}
		else if (floorId <= DataDungeonFloor.GetDataCount())
		{
			// Any id that misses the ranges above, including ids above 100005, ids in the gaps
			// below 70000 and negative ids, counts as a dungeon floor when it is no larger than
			// the DataDungeonFloor count.
			result = EQUEST_LOCATION_TYPE.QL_DUNGEON;
		}
		return result;
	}

	/// <summary>
	/// Does nothing when no owned card has this GID. Otherwise it resets the card's skills,
	/// refreshes the open scene, forces level 10 and 10 skill points, and then refreshes the card
	/// back view if one is shown.
	/// </summary>
	public static void ResetLevel11Item(long gid)
	{
		PlayerCard ownedPlayerCardByGID = PlayerPawn.Instance.GetOwnedPlayerCardByGID(gid);
		if (ownedPlayerCardByGID != null)
		{
			if ((bool)PlayerPawn.Instance)
			{
				// The skill reset is handled as a received reset with 0 as the second argument. It
				// runs before the level and skill points are overwritten below.
				PlayerPawn.Instance.ProcessReceivedCardSkillReset(gid, 0);
				if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT)
				{
					SceneManager.Instance.DeckScene.RefreshSkillPoint(ownedPlayerCardByGID, true);
				}
				else if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_RESULT)
				{
					SceneManager.Instance.resultScene.RefreshSkillPoint(ownedPlayerCardByGID, true);
				}
			}
			// The level and skill points are set directly on the card object after the scene
			// refresh above.
			ownedPlayerCardByGID.SetLevel(10);
			ownedPlayerCardByGID.SetSkillPoint(10);
			// The card back view is refreshed last, so it shows the level and skill points that
			// were just set.
			if (SceneManager.Instance.CardBack != null)
			{
				SceneManager.Instance.CardBack.SetExItem();
				SceneManager.Instance.CardBack.SetExItemTime();
				SceneManager.Instance.CardBack.SetLevel();
				SceneManager.Instance.CardBack.RefreshSkillPoint();
			}
		}
	}

	/// <summary>
	/// Opens at most one popup, based on the normal-card count of the shop item and on whether the
	/// inventory can still be expanded.
	/// </summary>
	public static void VerifyInvenSize(int itemIndex, PopupData.DelegateClick callbackExpansionOk = null, PopupData.DelegateClick callbackExpansionCancel = null, PopupData.DelegateClick callbackOk = null, PopupData.DelegateClick callbackCancel = null)
	{
		stShop_ItemData cardDataByShopId = ShopManager.Instance.GetCardDataByShopId(itemIndex);
		int nNormalCards = cardDataByShopId.nNormalCards;
		// Items that add no normal cards show no popup and invoke no callbacks.
		if (nNormalCards <= 0)
		{
			return;
		}
		// With expansion available, the popup message comes from PlayerPawn and is given the card
		// count, and the expansion callbacks are used; otherwise a fixed can't-expand message is
		// shown with the plain ok and cancel callbacks.
		if (PlayerPawn.Instance.CanBuyInvenExpansion())
		{
			string textForBuyingExpansion = PlayerPawn.Instance.GetMessageTextForBuyingExpansion(nNormalCards);
			PopupManager.Instance.PushPopupDialogLocalized(textForBuyingExpansion, "STR_POPUP_TITL_ALERT", 6, callbackExpansionOk, callbackExpansionCancel);
		}
		else
		{
			PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_INVEN_CANTEXPANTION", "STR_POPUP_TITL_ALERT", 2, callbackOk, callbackCancel);
		}
	}

	/// <summary>
	/// Indexes 1 to 5 select a clear-limit message key; any other index returns an empty string.
	/// </summary>
	public static string GetLimitedDungeonName(int index)
	{
		string empty = string.Empty;
		if (index == 1)
		{
			return RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_DUNGEON_LIMIT_CLEAR_APPRENTICE");
		}
		if (index == 2)
		{
			return RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_DUNGEON_LIMIT_CLEAR_EXPERT");
		}
		if (index == 3)
		{
			return RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_DUNGEON_LIMIT_CLEAR_ELITE");
		}
		if (index == 4)
		{
			return RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_DUNGEON_LIMIT_CLEAR_EPIC");
		}
		if (index == 5)
		{
			return RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_DUNGEON_LIMIT_CLEAR_LEGEND");
		}
		return empty;
	}
}
