// Enums and structs of the combat library (passed to and from it as int).
global using ECardCategory = ECHARECTOR_CATEGORY;

/// <summary>
/// The unnamed members continue from 2, so GLOBAL is 3 and TARGET is 4.
/// </summary>
public enum ETEAM_SIDE {
  ETEAMSIDE_NONE = 0,
  ETEAMSIDE_RED = 1,
  ETEAMSIDE_BLUE = 2,
  ETEAMSIDE_GLOBAL,
  ETEAMSIDE_TARGET
}

/// <summary>
/// The ACS_ names add no values of their own. For example ACS_Water is ESKATTR_COLD, which is 3,
/// and WHOLE is 8, the highest value.
/// </summary>
public enum ESKILL_ATTRIBUTE {
  ESKATTR_NONE = 0,
  ESKATTR_TRUE,
  ESKATTR_FIRE,
  ESKATTR_COLD,
  ESKATTR_HOLY,
  ESKATTR_DARK,
  ESKATTR_ARCANE,
  ESKATTR_NATURE,
  ESKATTR_WHOLE,
  ACS_Fire = ESKATTR_FIRE,
  ACS_Water = ESKATTR_COLD,
  ACS_Holy = ESKATTR_HOLY,
  ACS_Dark = ESKATTR_DARK,
  ACS_Arcane = ESKATTR_ARCANE,
  ACS_Nature = ESKATTR_NATURE
}

public enum ESKILL_BALANCETYPE {
  ESKBTYPE_NONE = 0,
  ESKBTYPE_AGGRESSIVE,
  ESKBTYPE_BALANCE,
  ESKBTYPE_DEFENSIVE
}

public enum ESKILLCASTING_TYPE {
  ESKCASTING_NORMAL = 0,
  ESKCASTING_COUNTER,
  ESKCASTING_HELP,
  ESKCASTING_EXTRA
}

/// <summary>
/// These are the casting-type values themselves: EST_Counter is 1 (COUNTER) and EST_Counter2 is 2
/// (HELP).
/// </summary>
public enum ESKILLTYPE {
  EST_Counter = ESKILLCASTING_TYPE.ESKCASTING_COUNTER,
  EST_Counter2 = ESKILLCASTING_TYPE.ESKCASTING_HELP
}

/// <summary>
/// Miss is 1 and Immune is 2, and 0 has no name here.
/// </summary>
public enum ESKILLDODGE_TYPE {
  SDT_Miss = 1,
  SDT_Immune
}

// No battle yet is one waiting to start: the simulator starts one from NONE (set on Awake, ClearData and before each
// PvP round), which BattleScene only starts from WAIT or END.
public enum EBATTLE_STATUS {
  /// <summary>
  /// WAIT shares 0 with NONE, so INBATTLE continues as 1 and END comes out as 7.
  /// </summary>
  EBTLSTATUS_NONE = 0,
  EBTLSTATUS_WAIT = EBTLSTATUS_NONE,
  EBTLSTATUS_INBATTLE,
  EBTLSTATUS_INITIALIZE,
  EBTLSTATUS_INTROPROCESS,
  EBTLSTATUS_GAMEPROCESS,
  EBTLSTATUS_ENDPROCESS,
  EBTLSTATUS_END
}

public enum EBATTLE_EVENT {
  EBTLEVENT_TAKEDAMAGE = 1,
  EBTLEVENT_DAMAGETO,
  EBTLEVENT_HEALTO,
  EBTLEVENT_SKILLCASTING,
  EBTLEVENT_TEAMHPSHARE,
  EBTLEVENT_DEAD
}

/// <summary>
/// Dungeon is 0 and Simulation is 4.
/// </summary>
public enum EBattleType {
  Battle_Dungeon = 0,
  Battle_PVP,
  Battle_Wanted,
  Battle_LimitedPVE,
  Battle_Simulation
}

public enum EBattleSimulatorTargetScene {
  BST_BattleScene = 0,
  BST_ResultScene
}

public enum EPHASE_TYPE {
  /// <summary>
  /// Only 3 and 5 have names in this enum.
  /// </summary>
  EPHASE_THIRD = 3,
  EPHASE_SPECIAL = 5
}

public enum EANIMATION_PHASE {
  eanim_00_NormalPhase = 0
}

public enum EANIMATION_TYPE {
  Damage = 0,
  Heal,
  Stun,
  Evasion,
  Trigger,
  RaceTrait,
  CardIntro,
  CardOutro
}

public enum EANIMATION_REPLAY {
  None = 0,
  Once,
  Loop
}

public enum ECARD_JOB {
  ECJ_NONE = 0,
  ECJ_WARRIOR,
  ECJ_WIZARD,
  ECJ_WARLOCK,
  ECJ_PRIEST,
  ECJ_HUNTER,
  ECJ_THIEF,
  ECJ_PALADIN,
  ECJ_SHAMAN
}

public enum ECARD_RACE {
  ECR_NONE = 0,
  ECR_HUMAN,
  ECR_IMP,
  ECR_UNDEAD,
  ECR_MINOTA,
  ECR_ELF,
  ECR_SHADOWELF,
  ECR_ORC,
  ECR_EVIL,
  ECR_BOSS,
  ECR_ZOMBIE,
  ECR_SKELETON,
  ECR_GHOUL,
  ECR_GOBLIN,
  ECR_KENTAUROS,
  ECR_WERWOLF,
  ECR_BAT,
  ECR_WRAITH,
  ECR_SUCCUBUS,
  ECR_NAGA,
  ECR_OGRE,
  ECR_DWARF,
  ECR_TWINS,
  ECR_JOKER,
  ECR_TICKET,
  /// <summary>
  /// TICKET is 24 and CARDPACK is set to 26, so no race takes the value 25.
  /// </summary>
  ECR_CARDPACK = 26
}

public enum ECARD_RARITY {
  /// <summary>
  /// This ECR_ prefix belongs to a different enum from ECARD_RACE's, so ECR_COMMON and ECR_NONE
  /// share 0 without clashing.
  /// </summary>
  ECR_COMMON = 0,
  ECR_UNCOMMON,
  ECR_RARE,
  ECR_EPIC,
  ECR_LEGEND
}

// a summoned card's category; ECardCategory (the same enum) calls it ECARDCATEGORY_MAX
public enum ECHARECTOR_CATEGORY {
  /// <summary>
  /// Both names stand for 91.
  /// </summary>
  ECHARECTOR_SUMMON = 91,
  ECARDCATEGORY_MAX = ECHARECTOR_SUMMON
}

public enum ESTAT_ATTRIBUTE {
  ESTATTR_NONE = 0,
  EST_NONE = ESTATTR_NONE
}

public enum ECARDEFFECT_TYPE {
  ECETYPE_NONE = 0,
  ECETYPE_STAT1,
  ECETYPE_STAT2,
  ECETYPE_STAT3,
  ECETYPE_STAT4,
  ECETYPE_STAT5,
  ECETYPE_RSKILL,
  ECETYPE_UPGRADE
}

public enum CARDEFFECT_LIST {
}

public enum ECUSTOMEFFECT_TYPE {
  ECUSTOMEFF_CHARACTERISTIC = 1
}

public enum EFEEDTYPE {
  EFDTYPE_DAMAGE = 0,
  EFDTYPE_HEAL
}

public enum EGRAPHSTICK_TYPE {
  EGRAPHSTICK_DAMAGETO = 0,
  EGRAPHSTICK_TAKEDAMAGE,
  EGRAPHSTICK_HEALTO,
  EGRAPHSTICK_SKILLCOUNT
}

/// <summary>
/// The event kind arrives with its data as a single string.
/// </summary>
public struct stBattleEvent {
  public EBATTLE_EVENT BattleEvent;
  public string EventData;
}

public struct stBTEvent_PhaseData {
  public int[] Data;
}

/// <summary>
/// This gives the time of a death and the side and slot index of the card that died.
/// </summary>
public struct stBTEvent_DeadData {
  public int nTime;
  public ETEAM_SIDE TeamSide;
  public int nIndex;
}

public struct stBTEvent_PPData {
}

public struct stBTEvent_AggroOrder {
  public float EventTime;
  public int AggroOrder;
}

public struct stBTEvent_SkillCasting {
  public float EventTime;
  public float CastingAS;
  public int Mana;
}

/// <summary>
/// These hold the added points for each of the six stats.
/// </summary>
public struct CardStatBase {
  public int AddStr;
  public int AddDex;
  public int AddAgi;
  public int AddInt;
  public int AddWis;
  public int AddCon;
}
