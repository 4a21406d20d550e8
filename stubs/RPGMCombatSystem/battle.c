/* Stand-in for the native combat library RPGMCombatSystem: replays the server's battle record to the event observer. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "RPGMCombatSystem.h"

/* ---- EventObserver: the C# subclass's overridden methods, called back through SWIG's director ---- */

enum { ON_LOG, ON_LOG_ERROR, ON_DEBUG, ON_SKILL_CASTING, ON_SKILL_CASTING_PROCESS, ON_PLAY_HIT, ON_PLAY_HEAL,
	ON_PLAY_STUN, ON_END_STUN, ON_ADD_BUFF, ON_REMOVE_BUFF, ON_ADD_DEBUFF, ON_REMOVE_DEBUFF, ON_AGGRO_RANKING,
	ON_COMPONENT_ARROW, ON_CASTING_DONE, ON_DODGE, ON_DEAD, ON_END_BATTLE, ON_PLAY_CUSTOM_EFFECT,
	ON_UPDATE_FORCE_END, ON_UPDATE_FORCE, ON_SUMMON, OBSERVER_CALLBACKS };

typedef struct { void *Callback[OBSERVER_CALLBACKS]; } EventObserver;

typedef void (*OnText)(int, int64_t, const char *);
typedef void (*OnCasting)(int, int64_t, const char *, int, int);
typedef void (*OnValue)(int, int64_t, float);
typedef void (*OnAmount)(int, int64_t, int, int, int, float, int, int64_t);
typedef void (*OnCard)(int, int64_t);
typedef void (*OnCardInt)(int, int64_t, int);
typedef void (*OnCardInt2)(int, int64_t, int, int);
typedef void (*OnArrow)(int, int64_t, int64_t, int, int);
typedef void (*OnDodge)(int, int64_t, int64_t, int, int, int);
typedef void (*OnSide)(int);
typedef void (*OnDelta)(float);
typedef void (*OnVoid)(void);

static EventObserver *observer;

EXPORT EventObserver *CSharp_new_EventObserver(void) { return calloc(1, sizeof(EventObserver)); }

EXPORT void CSharp_delete_EventObserver(EventObserver *o)
{
	if (observer == o)
		observer = NULL;
	free(o);
}

EXPORT void CSharp_EventObserver_director_connect(EventObserver *o, void *cb0, void *cb1, void *cb2, void *cb3, void *cb4,
	void *cb5, void *cb6, void *cb7, void *cb8, void *cb9, void *cb10, void *cb11, void *cb12, void *cb13, void *cb14,
	void *cb15, void *cb16, void *cb17, void *cb18, void *cb19, void *cb20, void *cb21, void *cb22)
{
	void *cb[OBSERVER_CALLBACKS] = { cb0, cb1, cb2, cb3, cb4, cb5, cb6, cb7, cb8, cb9, cb10, cb11, cb12, cb13, cb14,
		cb15, cb16, cb17, cb18, cb19, cb20, cb21, cb22 };
	memcpy(o->Callback, cb, sizeof(cb));
}

EXPORT void CSharp_SetEventObserver(EventObserver *o) { observer = o; }

/* The callback the current observer overrides, or NULL. */
static void *on(int event)
{
	return observer ? observer->Callback[event] : NULL;
}

/* ---- Avatar: one side's line-up ---- */

typedef struct RecordDataTable RecordDataTable;

typedef struct Avatar {
	int TeamSide, Code, UserGameID, Rating, Bot;
	char NickName[TEXT_LEN], DeckName[TEXT_LEN];
	PlayerCard **Cards;
	int CardCount;
	RecordDataTable *Table;
} Avatar;

static void avatar_clear(Avatar *a)
{
	for (int i = 0; i < a->CardCount; i++)
		free(a->Cards[i]);
	free(a->Cards);
	a->Cards = NULL;
	a->CardCount = 0;
}

static PlayerCard *avatar_add(Avatar *a, int64_t gid, const char *code, int level, int hp)
{
	NativeCardBrief brief;
	PlayerCard *c;

	memset(&brief, 0, sizeof(brief));
	brief.UniqueID = gid;
	brief.CardLevel = level;
	brief.RandomSkill = -1;
	snprintf(brief.CardCode, CODE_LEN, "%s", code);
	c = player_card_new(&brief, find_card(code));
	c->BattleHP = hp;
	c->Health = player_card_max_health(c);
	c->TeamSide = a->TeamSide;
	c->Owner = a;
	a->Cards = realloc(a->Cards, sizeof(PlayerCard *) * (a->CardCount + 1));
	a->Cards[a->CardCount++] = c;
	return c;
}

EXPORT PlayerCard *CSharp_Avatar_GetPlayerCardByGID(Avatar *a, int64_t gid)
{
	for (int i = 0; a && i < a->CardCount; i++)
		if (a->Cards[i]->Brief.UniqueID == gid)
			return a->Cards[i];
	return NULL;
}

static int avatar_alive(Avatar *a)
{
	int alive = 0;
	for (int i = 0; a && i < a->CardCount; i++)
		alive += !a->Cards[i]->Dead;
	return alive;
}

EXPORT Avatar *CSharp_new_Avatar(void) { return calloc(1, sizeof(Avatar)); }
EXPORT PlayerCard *CSharp_Avatar_GetPlayerCard(Avatar *a, int i) { return i >= 0 && i < a->CardCount ? a->Cards[i] : NULL; }
EXPORT int CSharp_Avatar_GetAvatarCode(Avatar *a) { return a->Code; }
EXPORT int CSharp_Avatar_GetUserGameID(Avatar *a) { return a->UserGameID; }
EXPORT int CSharp_Avatar_GetRating(Avatar *a) { return a->Rating; }
EXPORT int CSharp_Avatar_IsBot(Avatar *a) { return a->Bot; }
EXPORT char *CSharp_Avatar_GetNickName(Avatar *a) { return swig_string(a->NickName); }
EXPORT char *CSharp_Avatar_GetDeckName(Avatar *a) { return swig_string(a->DeckName); }
/* The record drives the battle (RecordDataTable_Update): an avatar needs no enemy and only tells whether it still stands. */
EXPORT void CSharp_Avatar_SetEnemyAvatar(Avatar *a, Avatar *enemy) { }
EXPORT int CSharp_Avatar_Update(Avatar *a, float delta) { return avatar_alive(a) > 0; }
EXPORT int CSharp_Avatar_ProcessByRecord(Avatar *a, float delta) { return avatar_alive(a) > 0; }

/* ---- RecordDataTable: the record lines "<time> <type> <data>" (README, "Record line format") ---- */

enum { REC_AVATAR = 1, REC_CARD, REC_CAST, REC_HIT, REC_HEAL, REC_STUN, REC_END_STUN, REC_ADD_BUFF, REC_REMOVE_BUFF,
	REC_ADD_DEBUFF, REC_REMOVE_DEBUFF, REC_AGGRO, REC_ARROW, REC_DODGE, REC_DEAD, REC_EFFECT, REC_SUMMON, REC_DEBUG,
	REC_END };

typedef struct { float Time; int Type; char *Data; } RecordLine;

struct RecordDataTable {
	RecordLine *Lines;
	int LineCount, LineUps, Next, Ended;
	float Now;
	Avatar *Side[3];
};

static void table_clear(RecordDataTable *t)
{
	for (int i = 0; i < t->LineCount; i++)
		free(t->Lines[i].Data);
	free(t->Lines);
	t->Lines = NULL;
	t->LineCount = 0;
}

static void table_rewind(RecordDataTable *t)
{
	t->LineUps = t->Next = t->Ended = 0;
	t->Now = 0;
}

EXPORT RecordDataTable *CSharp_new_RecordDataTable(void) { return calloc(1, sizeof(RecordDataTable)); }

EXPORT void CSharp_delete_RecordDataTable(RecordDataTable *t)
{
	for (int s = SIDE_RED; s <= SIDE_BLUE; s++)
		if (t->Side[s])
			t->Side[s]->Table = NULL;
	table_clear(t);
	free(t);
}

EXPORT void CSharp_delete_Avatar(Avatar *a)
{
	if (a->Table && a->Table->Side[a->TeamSide] == a)
		a->Table->Side[a->TeamSide] = NULL;
	avatar_clear(a);
	free(a);
}

EXPORT int CSharp_RecordDataTable_ReadRecordStreamData(RecordDataTable *t, const char *text)
{
	char time[32];
	int type, at;
	RecordLine *line;

	if (text == NULL || sscanf(text, "%31s %d%n", time, &type, &at) < 2)
		return 0;
	for (char *p = time; *p; p++)
		if (*p == ',')
			*p = '.';
	while (text[at] == ' ')
		at++;
	t->Lines = realloc(t->Lines, sizeof(RecordLine) * (t->LineCount + 1));
	line = &t->Lines[t->LineCount++];
	line->Time = strtof(time, NULL);
	line->Type = type;
	line->Data = strdup(text + at);
	return 1;
}

EXPORT int CSharp_RecordDataTable_BeginReadRecordStreamData(RecordDataTable *t, int reset)
{
	if (reset)
		table_clear(t);
	table_rewind(t);
	return 1;
}

/* The first call lines up RED, the next BLUE, from the record's AVATAR and CARD lines. */
EXPORT int CSharp_RecordDataTable_SetLineUp(RecordDataTable *t, Avatar *a)
{
	int side = t->LineUps++ % 2 + 1, s, level, hp;
	long long gid;
	char code[CODE_LEN];

	avatar_clear(a);
	a->TeamSide = side;
	a->Table = t;
	t->Side[side] = a;
	t->Next = t->Ended = 0;
	t->Now = 0;
	for (int i = 0; i < t->LineCount; i++) {
		const char *d = t->Lines[i].Data;
		if (t->Lines[i].Type == REC_AVATAR && sscanf(d, "%d,", &s) == 1 && s == side)
			sscanf(d, "%*d,%d,%d,%d,%d,%63[^,],%63[^\n]", &a->Code, &a->UserGameID, &a->Rating, &a->Bot, a->NickName, a->DeckName);
		else if (t->Lines[i].Type == REC_CARD && sscanf(d, "%d,%lld,%31[^,],%d,%d", &s, &gid, code, &level, &hp) == 5 && s == side)
			avatar_add(a, gid, code, level, hp);
	}
	return a->CardCount > 0;
}

static void end_battle(RecordDataTable *t, int winner)
{
	t->Ended = 1;
	if (on(ON_END_BATTLE))
		((OnSide)on(ON_END_BATTLE))(winner);
}

static void fire(RecordDataTable *t, const RecordLine *line)
{
	const char *d = line->Data;
	int side = 0, a1 = 0, a2 = 0, a3 = 0, by_side = 0;
	long long gid = 0, target = 0, by_gid = 0;
	float f = 0;
	char text[TEXT_LEN] = "";
	PlayerCard *card;
	void *cb;

	sscanf(d, "%d,%lld", &side, &gid);
	card = CSharp_Avatar_GetPlayerCardByGID(side == SIDE_RED || side == SIDE_BLUE ? t->Side[side] : NULL, gid);
	switch (line->Type) {
	case REC_CAST:
		sscanf(d, "%*d,%*d,%63[^,],%d,%d,%f", text, &a1, &a2, &f);
		if (card) {
			card->Casting = 1;
			card->CastStart = line->Time;
			card->CastTime = f;
		}
		if ((cb = on(ON_SKILL_CASTING)))
			((OnCasting)cb)(side, gid, text, a1, a2);
		break;
	case REC_HIT:
	case REC_HEAL:
		sscanf(d, "%*d,%*d,%d,%d,%d,%d,%lld", &a1, &a2, &a3, &by_side, &by_gid);
		if (card) {
			card->Health += line->Type == REC_HIT ? -a1 : a1;
			if (card->Health < 0)
				card->Health = 0;
			if (card->Health > player_card_max_health(card))
				card->Health = player_card_max_health(card);
			f = CSharp_PlayerCard_GetHealthRate(card);
		}
		if ((cb = on(line->Type == REC_HIT ? ON_PLAY_HIT : ON_PLAY_HEAL)))
			((OnAmount)cb)(side, gid, a1, a2, a3, f, by_side, by_gid);
		break;
	case REC_STUN:
		sscanf(d, "%*d,%*d,%f", &f);
		if ((cb = on(ON_PLAY_STUN)))
			((OnValue)cb)(side, gid, f);
		break;
	case REC_END_STUN:
		if ((cb = on(ON_END_STUN)))
			((OnCard)cb)(side, gid);
		break;
	case REC_ADD_BUFF:
	case REC_REMOVE_BUFF:
	case REC_ADD_DEBUFF:
	case REC_REMOVE_DEBUFF:
	case REC_AGGRO:
		sscanf(d, "%*d,%*d,%d", &a1);
		if (card && line->Type == REC_AGGRO)
			card->AggroRanking = a1;
		if ((cb = on(ON_ADD_BUFF + line->Type - REC_ADD_BUFF)))
			((OnCardInt)cb)(side, gid, a1);
		break;
	case REC_ARROW:
		sscanf(d, "%*d,%*d,%lld,%d,%d", &target, &a1, &a2);
		if ((cb = on(ON_COMPONENT_ARROW)))
			((OnArrow)cb)(side, gid, target, a1, a2);
		break;
	case REC_DODGE:
		sscanf(d, "%*d,%*d,%lld,%d,%d,%d", &target, &a1, &a2, &a3);
		if ((cb = on(ON_DODGE)))
			((OnDodge)cb)(side, gid, target, a1, a2, a3);
		break;
	case REC_DEAD:
		if (card) {
			card->Dead = 1;
			card->Health = 0;
			card->Casting = 0;
		}
		if ((cb = on(ON_DEAD)))
			((OnValue)cb)(side, gid, line->Time);
		break;
	case REC_EFFECT:
		sscanf(d, "%*d,%*d,%d,%d", &a1, &a2);
		if ((cb = on(ON_PLAY_CUSTOM_EFFECT)))
			((OnCardInt2)cb)(side, gid, a1, a2);
		break;
	case REC_SUMMON:
		sscanf(d, "%*d,%*d,%31[^,],%d,%d", text, &a1, &a2);
		if (card == NULL && (side == SIDE_RED || side == SIDE_BLUE) && t->Side[side])
			avatar_add(t->Side[side], gid, text, a1, a2)->Data.Brief.Category = CATEGORY_SUMMON;
		if ((cb = on(ON_SUMMON)))
			((OnCard)cb)(side, gid);
		break;
	case REC_DEBUG:
		sscanf(d, "%*d,%*d,%63[^\n]", text);
		if ((cb = on(ON_DEBUG)))
			((OnText)cb)(side, gid, text);
		break;
	case REC_END:
		end_battle(t, side);
		break;
	}
}

static void casting_progress(RecordDataTable *t)
{
	void *cb;

	for (int s = SIDE_RED; s <= SIDE_BLUE; s++)
		for (int i = 0; t->Side[s] && i < t->Side[s]->CardCount; i++) {
			PlayerCard *c = t->Side[s]->Cards[i];
			if (!c->Casting)
				continue;
			if (t->Now >= c->CastStart + c->CastTime) {
				c->Casting = 0;
				if ((cb = on(ON_CASTING_DONE)))
					((OnCard)cb)(s, c->Brief.UniqueID);
			} else if ((cb = on(ON_SKILL_CASTING_PROCESS)))
				((OnValue)cb)(s, c->Brief.UniqueID, (t->Now - c->CastStart) / c->CastTime);
		}
}

/* Plays the lines whose time has come; a record without an END line ends after its last line,
   won by the side with more cards standing (BLUE on a tie). */
static void advance(RecordDataTable *t, float delta)
{
	if (t->Ended)
		return;
	t->Now += delta;
	while (!t->Ended && t->Next < t->LineCount && t->Lines[t->Next].Time <= t->Now)
		fire(t, &t->Lines[t->Next++]);
	if (!t->Ended && t->LineCount > 0 && t->Next >= t->LineCount)
		end_battle(t, avatar_alive(t->Side[SIDE_RED]) > avatar_alive(t->Side[SIDE_BLUE]) ? SIDE_RED : SIDE_BLUE);
	if (!t->Ended)
		casting_progress(t);
}

EXPORT int CSharp_RecordDataTable_Update(RecordDataTable *t, float delta)
{
	advance(t, delta);
	return !t->Ended;
}

/* Skips ahead (resuming a battle): plays the time in 0.1 s steps, each told by onEvent_UpdateForce. */
EXPORT void CSharp_RecordDataTable_UpdateForce(RecordDataTable *t, float delta)
{
	void *cb;

	while (delta > 0 && !t->Ended) {
		float step = delta < 0.1f ? delta : 0.1f;
		advance(t, step);
		delta -= step;
		if ((cb = on(ON_UPDATE_FORCE)))
			((OnDelta)cb)(step);
	}
	if ((cb = on(ON_UPDATE_FORCE_END)))
		((OnVoid)cb)();
}
