/* Stand-in for the native combat library RPGMCombatSystem: the card list, card data and player cards. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include "RPGMCombatSystem.h"

static CardData *cards;
static int card_count, card_list_loaded;

/* "CODE/attr/balance[/phase]" */
static void parse_skill(const char *text, SkillData *skill)
{
	memset(skill, 0, sizeof(*skill));
	sscanf(text, "%31[^/]/%d/%d/%d", skill->Brief.Code, &skill->Brief.Attr, &skill->Brief.AggressiveType, &skill->Brief.Phase);
}

static void parse_card(char *line)
{
	static const int slots[] = { 0, 1, 2, 3, 4, 6 };
	char *col[11], *save, *skill;
	int n = 0, i;
	CardData c;
	CardDataBrief *b = &c.Brief;

	for (char *s = strtok_r(line, "\t", &save); s && n < 11; s = strtok_r(NULL, "\t", &save))
		col[n++] = s;
	if (n < 10)
		return;
	memset(&c, 0, sizeof(c));
	snprintf(b->Code, CODE_LEN, "%s", col[0]);
	b->Race = atoi(col[2]);
	b->JobGroup = atoi(col[3]);
	b->Category = atoi(col[5]);
	b->Rarity = atoi(col[6]);
	sscanf(col[7], "%d,%d,%d,%d,%d,%d", &b->Base[0], &b->Base[1], &b->Base[2], &b->Base[3], &b->Base[4], &b->Base[5]);
	sscanf(col[8], "%d,%d,%d,%d,%f,%f,%f", &b->HP, &b->Atk, &b->MAtk, &b->Def, &b->Res, &b->Dodge, &b->Acc);
	for (skill = strtok_r(col[9], ",", &save), i = 0; skill && i < 6; skill = strtok_r(NULL, ",", &save), i++)
		parse_skill(skill, &c.Skills[slots[i]]);
	if (n > 10)
		for (skill = strtok_r(col[10], ",", &save), i = 0; skill && i < RANDOM_SKILLS; skill = strtok_r(NULL, ",", &save), i++)
			parse_skill(skill, &c.Random[i]);
	cards = realloc(cards, sizeof(CardData) * (card_count + 1));
	cards[card_count++] = c;
}

static void unload_card_list(void)
{
	free(cards);
	cards = NULL;
	card_count = card_list_loaded = 0;
}

/* path: the folder holding CardList.bytes (the game's stream path), or the file itself. */
EXPORT void CSharp_LoadXMLData(const char *path)
{
	char file[4096], line[4096];
	struct stat st;
	FILE *f;

	unload_card_list();
	if (path == NULL)
		return;
	if (stat(path, &st) == 0 && S_ISDIR(st.st_mode))
		snprintf(file, sizeof(file), "%s/CardList.bytes", path);
	else
		snprintf(file, sizeof(file), "%s", path);
	if ((f = fopen(file, "r")) == NULL) {
		fprintf(stderr, "RPGMCombatSystem: cannot open the card list %s\n", file);
		return;
	}
	while (fgets(line, sizeof(line), f)) {
		line[strcspn(line, "\r\n")] = 0;
		if (line[0] != '#' && line[0] != 0)
			parse_card(line);
	}
	fclose(f);
	card_list_loaded = 1;
}

const CardData *find_card(const char *code)
{
	for (int i = 0; code && i < card_count; i++)
		if (strcmp(cards[i].Brief.Code, code) == 0)
			return &cards[i];
	return NULL;
}

EXPORT int CSharp_FindCardData(const char *code, CardData *data)
{
	const CardData *found;

	if (data == NULL) {
		swig_argument_null("CardData & type is null", "inCardData");
		return 0;
	}
	if (!card_list_loaded) {
		swig_application_error("The card list is not loaded: call RPGMCombatSystem.LoadXMLData(FileUtility.GetStreamFilePath()) first");
		return 0;
	}
	if ((found = find_card(code)) == NULL)
		return 0;
	*data = *found;
	return 1;
}

/* Deck cases (avatars) have no data of their own here: every case takes all races, gives no
   stat bonus and allows every disposition. */
EXPORT int CSharp_FindAvatarData(int code, AvatarData *data)
{
	if (data == NULL) {
		swig_argument_null("AvatarData & type is null", "inAvatarData");
		return 0;
	}
	if (code <= 0)
		return 0;
	memset(data, 0, sizeof(*data));
	for (int i = 0; i < 5; i++)
		data->Disposition[i] = 1;
	return 1;
}

#define NEW_DELETE(T) \
	EXPORT T *CSharp_new_##T(void) { return calloc(1, sizeof(T)); } \
	EXPORT void CSharp_delete_##T(T *p) { free(p); }
#define GET(T, F, X) EXPORT int CSharp_##T##_##F##_get(T *p) { return p->X; }
#define SET(T, F, X) EXPORT void CSharp_##T##_##F##_set(T *p, int v) { p->X = v; }
#define GET_STRING(T, F, X) EXPORT char *CSharp_##T##_##F##_get(T *p) { return swig_string(p->X); }

NEW_DELETE(CardData)
NEW_DELETE(AvatarData)
EXPORT void CSharp_delete_NativeCardBrief(NativeCardBrief *p) { free(p); }

EXPORT NativeCardBrief *CSharp_new_NativeCardBrief(void)
{
	NativeCardBrief *b = calloc(1, sizeof(NativeCardBrief));
	b->RandomSkill = -1;
	return b;
}

EXPORT CardDataBrief *CSharp_CardData_Brief_get(CardData *p) { return &p->Brief; }
GET_STRING(CardDataBrief, Code, Code)
GET(CardDataBrief, Race, Race)
GET(CardDataBrief, JobGroup, JobGroup)
GET(CardDataBrief, Rarity, Rarity)

EXPORT SkillDataBrief *CSharp_SkillData_Brief_get(SkillData *p) { return &p->Brief; }
GET_STRING(SkillDataBrief, Code, Code)
GET(SkillDataBrief, Attr, Attr)
GET(SkillDataBrief, AggressiveType, AggressiveType)

GET(ItemSlotData, WeaponItem, WeaponItem)
GET(ItemSlotData, WeaponRandomNumber, WeaponRandomNumber)

GET(AvatarData, RaceType, RaceType)
GET(AvatarData, Str, Stat[0])
GET(AvatarData, Dex, Stat[1])
GET(AvatarData, Agi, Stat[2])
GET(AvatarData, Int, Stat[3])
GET(AvatarData, Wis, Stat[4])
GET(AvatarData, Con, Stat[5])
EXPORT int CSharp_AvatarData_GetDisposition(AvatarData *p, int i) { return i >= 0 && i < 5 ? p->Disposition[i] : 0; }

GET(NativeItemBrief, Str, Stat[0])
GET(NativeItemBrief, Dex, Stat[1])
GET(NativeItemBrief, Agi, Stat[2])
GET(NativeItemBrief, Int, Stat[3])
GET(NativeItemBrief, Wis, Stat[4])
GET(NativeItemBrief, Con, Stat[5])

EXPORT int64_t CSharp_NativeCardBrief_UniqueID_get(NativeCardBrief *p) { return p->UniqueID; }
EXPORT void CSharp_NativeCardBrief_UniqueID_set(NativeCardBrief *p, int64_t v) { p->UniqueID = v; }
EXPORT void CSharp_NativeCardBrief_CardCode_set(NativeCardBrief *p, const char *v) { snprintf(p->CardCode, CODE_LEN, "%s", v ? v : ""); }
SET(NativeCardBrief, SkillLevel_1, SkillLevel[0])
SET(NativeCardBrief, SkillLevel_2, SkillLevel[1])
SET(NativeCardBrief, SkillLevel_3, SkillLevel[2])
SET(NativeCardBrief, SkillLevel_4, SkillLevel[3])
SET(NativeCardBrief, RandomSkill, RandomSkill)
SET(NativeCardBrief, RandomSkill_Level, RandomSkill_Level)
SET(NativeCardBrief, UltiSkillLevel, UltiSkillLevel)

/* ---- PlayerCard: an owned card or a card in battle (brief and card data are copied) ---- */

PlayerCard *player_card_new(const NativeCardBrief *brief, const CardData *data)
{
	PlayerCard *c = calloc(1, sizeof(PlayerCard));

	if (brief)
		c->Brief = *brief;
	if (data)
		c->Data = *data;
	c->Level = c->Brief.CardLevel > 0 ? c->Brief.CardLevel : 1;
	c->SkillLevel[0] = 1;
	for (int i = 0; i < 4; i++)
		c->SkillLevel[i + 1] = c->Brief.SkillLevel[i];
	c->SkillLevel[5] = c->Brief.RandomSkill_Level;
	c->SkillLevel[6] = c->Brief.UltiSkillLevel;
	c->RandomSkill = brief ? c->Brief.RandomSkill : -1;
	for (int i = 0; i < WEAPON_SLOTS; i++)
		c->Weapon[i].WeaponItem = c->Weapon[i].WeaponRandomNumber = -1;
	c->DeckID = c->SlotInDeck = -1;
	c->Health = player_card_max_health(c);
	return c;
}

EXPORT PlayerCard *CSharp_new_PlayerCard(NativeCardBrief *brief, CardData *data) { return player_card_new(brief, data); }
EXPORT void CSharp_delete_PlayerCard(PlayerCard *c) { free(c); }

static int total_stat(const PlayerCard *c, int i)
{
	return c->Data.Brief.Base[i] + c->Add[i] + c->AvatarStat[i] + c->ItemBrief.Stat[i];
}

/* Combat values: the card list gives them at level 1, each level adds a tenth, stats add the rest. */
static int leveled(const PlayerCard *c, int value)
{
	return value + value * (c->Level - 1) / 10;
}

int player_card_max_health(const PlayerCard *c)
{
	return c->BattleHP > 0 ? c->BattleHP : leveled(c, c->Data.Brief.HP) + 10 * total_stat(c, 5);
}

EXPORT int CSharp_PlayerCard_GetAtkPower(PlayerCard *c) { return leveled(c, c->Data.Brief.Atk) + 2 * total_stat(c, 0); }
EXPORT int CSharp_PlayerCard_GetMagicAtkPower(PlayerCard *c) { return leveled(c, c->Data.Brief.MAtk) + 2 * total_stat(c, 3); }
EXPORT float CSharp_PlayerCard_GetDefence(PlayerCard *c) { return c->Data.Brief.Def + total_stat(c, 2) / 2.0f; }
EXPORT float CSharp_PlayerCard_GetMagicResist(PlayerCard *c, int attr) { return c->Data.Brief.Res + total_stat(c, 4) * 0.002f; }
EXPORT float CSharp_PlayerCard_GetDodgeRating(PlayerCard *c) { return c->Data.Brief.Dodge + total_stat(c, 2) * 0.001f; }
EXPORT float CSharp_PlayerCard_GetAccuracyRating(PlayerCard *c) { return c->Data.Brief.Acc + total_stat(c, 1) * 0.001f; }
EXPORT float CSharp_PlayerCard_GetASRate(PlayerCard *c) { return 1.0f + total_stat(c, 1) * 0.005f; }
EXPORT float CSharp_PlayerCard_GetCDRate(PlayerCard *c) { return 1.0f + total_stat(c, 4) * 0.005f; }
EXPORT float CSharp_PlayerCard_GetHitRecoveryRate(PlayerCard *c) { return total_stat(c, 5) * 0.005f; }
EXPORT int CSharp_PlayerCard_GetMaxHealth(PlayerCard *c) { return player_card_max_health(c); }
EXPORT int CSharp_PlayerCard_GetHealth(PlayerCard *c) { return c->Health; }

EXPORT float CSharp_PlayerCard_GetHealthRate(PlayerCard *c)
{
	int max = player_card_max_health(c);
	return max > 0 ? (float)c->Health / max : 0.0f;
}

EXPORT void CSharp_PlayerCard_CalcMaxHealth(PlayerCard *c)
{
	int max = player_card_max_health(c);
	if (c->Owner == NULL || c->Health > max)
		c->Health = max;
}

EXPORT void CSharp_PlayerCard_Build(PlayerCard *c, void *record_table)
{
	c->Dead = 0;
	c->Health = player_card_max_health(c);
}

/* Power point of a phase (0..3: the phase skills, 4: the ultimate). */
EXPORT float CSharp_PlayerCard_GetPowerPoint(PlayerCard *c, int phase)
{
	int slot = phase < 4 ? phase + 1 : 6;
	float power = CSharp_PlayerCard_GetAtkPower(c) + CSharp_PlayerCard_GetMagicAtkPower(c) + CSharp_PlayerCard_GetDefence(c) + player_card_max_health(c) / 10.0f;
	return phase < 0 || phase > 4 ? 0.0f : power * (1.0f + 0.1f * c->SkillLevel[slot]);
}

EXPORT void CSharp_PlayerCard_RefreshCardPP(PlayerCard *c) { }

EXPORT void CSharp_PlayerCard_BuildStatwithAvatar(PlayerCard *c, int avatar_code)
{
	AvatarData a;
	memset(c->AvatarStat, 0, sizeof(c->AvatarStat));
	if (CSharp_FindAvatarData(avatar_code, &a) && (a.RaceType == 0 || (a.RaceType & (1 << c->Data.Brief.Race))))
		memcpy(c->AvatarStat, a.Stat, sizeof(c->AvatarStat));
}

static SkillData *skill_at(PlayerCard *c, int i)
{
	SkillData *s = NULL;
	if (i == 5)
		s = c->RandomSkill >= 0 && c->RandomSkill < RANDOM_SKILLS ? &c->Data.Random[c->RandomSkill] : NULL;
	else if (i >= 0 && i < SKILL_SLOTS)
		s = &c->Data.Skills[i];
	return s && s->Brief.Code[0] ? s : NULL;
}

EXPORT SkillData *CSharp_PlayerCard_GetSkillData(PlayerCard *c, int i) { return skill_at(c, i); }
EXPORT SkillData *CSharp_PlayerCard_GetRandomSkillData(PlayerCard *c, int i) { return i >= 0 && i < RANDOM_SKILLS ? &c->Data.Random[i] : NULL; }
EXPORT char *CSharp_PlayerCard_GetSkillCode(PlayerCard *c, int i) { return swig_string(skill_at(c, i) ? skill_at(c, i)->Brief.Code : ""); }
EXPORT int CSharp_PlayerCard_GetSkillLevel(PlayerCard *c, int i) { return i >= 0 && i < SKILL_SLOTS ? c->SkillLevel[i] : 0; }
EXPORT void CSharp_PlayerCard_SetSkillLevel(PlayerCard *c, int i, int level) { if (i >= 0 && i < SKILL_SLOTS) c->SkillLevel[i] = level; }
EXPORT int CSharp_PlayerCard_GetRandomSkillIndex(PlayerCard *c) { return c->RandomSkill; }
EXPORT void CSharp_PlayerCard_SetRandomSkillIndex(PlayerCard *c, int i) { c->RandomSkill = i; }
EXPORT int CSharp_PlayerCard_GetRandomSkillAttr(PlayerCard *c) { return skill_at(c, 5) ? skill_at(c, 5)->Brief.Attr : 0; }

/* The mana a skill asks is its phase: 1..4 for the phase skills, the random skill's own, 5 for the ultimate. */
EXPORT int CSharp_PlayerCard_GetRequestMana(PlayerCard *c, int i)
{
	if (i == 5)
		return skill_at(c, 5) ? skill_at(c, 5)->Brief.Phase : 0;
	return i == 6 ? 5 : (i >= 1 && i <= 4 ? i : 0);
}

EXPORT char *CSharp_PlayerCard_GetRaceAbilSkillCode(PlayerCard *c)
{
	char code[CODE_LEN];
	snprintf(code, sizeof(code), "SK_Race%02d", c->Data.Brief.Race);
	return swig_string(code);
}

EXPORT int CSharp_PlayerCard_GetNextLevelExp(PlayerCard *c) { return c->Level >= MAX_LEVEL ? 0 : 100 * c->Level; }

EXPORT void CSharp_PlayerCard_AddExp(PlayerCard *c, int exp)
{
	int next;
	c->Exp += exp;
	while ((next = CSharp_PlayerCard_GetNextLevelExp(c)) > 0 && c->Exp >= next) {
		c->Exp -= next;
		c->Level++;
	}
}

EXPORT int64_t CSharp_PlayerCard_GetUniqueID(PlayerCard *c) { return c->Brief.UniqueID; }
EXPORT char *CSharp_PlayerCard_GetCode(PlayerCard *c) { return swig_string(c->Data.Brief.Code[0] ? c->Data.Brief.Code : c->Brief.CardCode); }
EXPORT NativeCardBrief *CSharp_PlayerCard_GetBrief(PlayerCard *c) { return &c->Brief; }
EXPORT NativeItemBrief *CSharp_PlayerCard_GetItemBrief(PlayerCard *c) { return &c->ItemBrief; }
EXPORT int CSharp_PlayerCard_GetTeamSide(PlayerCard *c) { return c->TeamSide; }
EXPORT int CSharp_PlayerCard_GetRace(PlayerCard *c) { return c->Data.Brief.Race; }
EXPORT int CSharp_PlayerCard_GetRarity(PlayerCard *c) { return c->Data.Brief.Rarity; }
EXPORT int CSharp_PlayerCard_GetJobGroup(PlayerCard *c) { return c->Data.Brief.JobGroup; }
EXPORT int CSharp_PlayerCard_GetCategory(PlayerCard *c) { return c->Data.Brief.Category; }
EXPORT int CSharp_PlayerCard_IsBossMonster(PlayerCard *c) { return c->Data.Brief.Race == RACE_BOSS; }
EXPORT int CSharp_PlayerCard_GetAggroRanking(PlayerCard *c) { return c->AggroRanking; }

#define CARD_INT(F, X) \
	EXPORT int CSharp_PlayerCard_Get##F(PlayerCard *c) { return c->X; } \
	EXPORT void CSharp_PlayerCard_Set##F(PlayerCard *c, int v) { c->X = v; }
CARD_INT(Level, Level)
CARD_INT(Exp, Exp)
CARD_INT(SkillPoint, SkillPoint)
CARD_INT(ItemSlotNumber, ItemSlotNumber)
CARD_INT(ItemSlotExpansionCount, ItemSlotExpansionCount)
CARD_INT(AddStr, Add[0])
CARD_INT(AddDex, Add[1])
CARD_INT(AddAgi, Add[2])
CARD_INT(AddInt, Add[3])
CARD_INT(AddWis, Add[4])
CARD_INT(AddCon, Add[5])

#define CARD_STAT(F, I) \
	EXPORT int CSharp_PlayerCard_GetBase##F(PlayerCard *c) { return c->Data.Brief.Base[I]; } \
	EXPORT int CSharp_PlayerCard_GetAvatar##F(PlayerCard *c) { return c->AvatarStat[I]; }
CARD_STAT(Str, 0)
CARD_STAT(Dex, 1)
CARD_STAT(Agi, 2)
CARD_STAT(Int, 3)
CARD_STAT(Wis, 4)
CARD_STAT(Con, 5)
EXPORT int CSharp_PlayerCard_GetStrenth(PlayerCard *c) { return total_stat(c, 0); }
EXPORT int CSharp_PlayerCard_GetDexterity(PlayerCard *c) { return total_stat(c, 1); }
EXPORT int CSharp_PlayerCard_GetAgility(PlayerCard *c) { return total_stat(c, 2); }
EXPORT int CSharp_PlayerCard_GetIntelligence(PlayerCard *c) { return total_stat(c, 3); }
EXPORT int CSharp_PlayerCard_GetWisdom(PlayerCard *c) { return total_stat(c, 4); }
EXPORT int CSharp_PlayerCard_GetConstitution(PlayerCard *c) { return total_stat(c, 5); }

EXPORT void CSharp_PlayerCard_SetUsedinDeck(PlayerCard *c, int deck, int slot) { c->DeckID = deck; c->SlotInDeck = slot; }
EXPORT int CSharp_PlayerCard_IsUsedinDeck(PlayerCard *c, int deck) { return c->DeckID == deck; }
EXPORT int CSharp_PlayerCard_GetDeckID(PlayerCard *c) { return c->DeckID; }
EXPORT int CSharp_PlayerCard_GetSlotIndexInDeck(PlayerCard *c) { return c->SlotInDeck; }
EXPORT void CSharp_PlayerCard_SetExpBoost(PlayerCard *c, int boost) { c->ExpBoost = boost; }
EXPORT int CSharp_PlayerCard_IsExpBoost(PlayerCard *c) { return c->ExpBoost; }
EXPORT void CSharp_PlayerCard_SetLevel11Date(PlayerCard *c, int64_t t) { c->Level11Date = t; }
EXPORT int64_t CSharp_PlayerCard_GetLevel11Date(PlayerCard *c) { return c->Level11Date; }

EXPORT void CSharp_PlayerCard_SetWeaponItem(PlayerCard *c, int slot, int weapon, int random)
{
	if (slot >= 0 && slot < WEAPON_SLOTS) {
		c->Weapon[slot].WeaponItem = weapon;
		c->Weapon[slot].WeaponRandomNumber = random;
	}
}

/* The slot by value: the C# side owns the copy and deletes it. */
EXPORT ItemSlotData *CSharp_PlayerCard_GetWeaponItem(PlayerCard *c, int slot)
{
	ItemSlotData *copy;

	if (slot < 0 || slot >= WEAPON_SLOTS)
		return NULL;
	copy = malloc(sizeof(ItemSlotData));
	*copy = c->Weapon[slot];
	return copy;
}

EXPORT void CSharp_delete_ItemSlotData(ItemSlotData *p) { free(p); }
EXPORT void CSharp_PlayerCard_UseWeaponItem(PlayerCard *c, int weapon) { }
