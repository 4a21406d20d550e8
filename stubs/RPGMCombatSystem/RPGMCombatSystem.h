/* Stand-in for the native combat library RPGMCombatSystem: the objects behind the C# SWIG proxies. */
#ifndef RPGM_COMBAT_SYSTEM_H
#define RPGM_COMBAT_SYSTEM_H

#include <stdint.h>

#define EXPORT __attribute__((visibility("default")))
#define CODE_LEN 32
#define TEXT_LEN 64
#define SKILL_SLOTS 7     /* 0 basic, 1..4 phase skills, 5 random skill (R-skill), 6 ultimate */
#define RANDOM_SKILLS 8
#define WEAPON_SLOTS 3
#define MAX_LEVEL 10
#define SIDE_RED 1
#define SIDE_BLUE 2
#define CATEGORY_SUMMON 91
#define RACE_BOSS 9

typedef struct { char Code[CODE_LEN]; int Attr, AggressiveType, Phase; } SkillDataBrief;
typedef struct { SkillDataBrief Brief; } SkillData;

typedef struct {
	char Code[CODE_LEN];
	int Race, JobGroup, Category, Rarity;
	int Base[6];                    /* Str Dex Agi Int Wis Con */
	int HP, Atk, MAtk, Def;
	float Res, Dodge, Acc;
} CardDataBrief;

typedef struct {
	CardDataBrief Brief;
	SkillData Skills[SKILL_SLOTS];  /* slot 5 unused here: the random skill comes from Random[] */
	SkillData Random[RANDOM_SKILLS];
} CardData;

typedef struct { int WeaponItem, WeaponRandomNumber; } ItemSlotData;

typedef struct {
	int64_t UniqueID; char CardCode[CODE_LEN];
	int CardLevel, SkillLevel[4], RandomSkill, RandomSkill_Level, UltiSkillLevel;
} NativeCardBrief;

typedef struct { int Stat[6]; } NativeItemBrief;

typedef struct {
	int RaceType, Stat[6];
	int Disposition[5];
} AvatarData;

struct Avatar;

typedef struct PlayerCard {
	NativeCardBrief Brief;
	CardData Data;
	NativeItemBrief ItemBrief;
	int Level, Exp, SkillPoint, SkillLevel[SKILL_SLOTS], RandomSkill;
	int Add[6], AvatarStat[6];
	ItemSlotData Weapon[WEAPON_SLOTS];
	int ItemSlotNumber, ItemSlotExpansionCount;
	int DeckID, SlotInDeck, ExpBoost;
	int64_t Level11Date;
	int BattleHP, Health, Dead, AggroRanking;
	float CastStart, CastTime; int Casting;
	int TeamSide;
	struct Avatar *Owner;
} PlayerCard;

/* swig.c */
char *swig_string(const char *s);
void swig_application_error(const char *message);
void swig_argument_null(const char *message, const char *param);

/* cards.c */
const CardData *find_card(const char *code);
PlayerCard *player_card_new(const NativeCardBrief *brief, const CardData *data);
int player_card_max_health(const PlayerCard *c);
float CSharp_PlayerCard_GetHealthRate(PlayerCard *c);

#endif
