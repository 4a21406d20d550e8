// Stand-in game server: the limited PvE (challenge) mode: paid entry, its own card packs, cards and deck, floors fought to a fall.
using System;
using System.Collections.Generic;
using Protocol;
using Protocol.Define;
using Stage = Protocol.Define.LimitedPvE.Stage;
using ErrorCode = Protocol.Define.Error;

namespace StandIn
{
	public class LimitedMode
	{
		public LimitedModeBrief Brief;
		public List<Card> Cards = new List<Card>();
		public LimitedModeCardDeckBrief Deck;
		public List<CardBrief> Enemies;
		public bool Fought;
	}

	public partial class GameSession
	{
		const int LimitedPackCards = 8;
		static long sNextModeId = 1;

		static LimitedModeBrief NoMode()
		{
			return new LimitedModeBrief { nStage = Stage.None, nLimitedMonId = new List<int>(new int[LimitedModeBrief.nLimitedMonIdLen]) };
		}

		// The user's mode when it is at one of the stages, or an error answer to the command.
		LimitedMode Mode(GameUser user, params int[] stages)
		{
			if (user == null)
			{
				return null;
			}
			if (user.Limited == null || Array.IndexOf(stages, user.Limited.Brief.nStage) < 0)
			{
				Error(user.Limited == null ? ErrorCode.LimitedPvE_NotFound : ErrorCode.Invalid_State);
				return null;
			}
			return user.Limited;
		}

		// Entry costs the rune of shop row 60 (a mode still climbing cannot be opened again; one waiting for its reward
		// is given up); the mode starts with its card packs to open.
		bool OnPktLimitedPvEOpenMode(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			DataShopItem entry = DataShopItem.GetByID((int)DataShopItem.eShopItemIds.SHOPITEM_CHALLENGE_MODE);
			if (user == null)
			{
				return true;
			}
			if (entry == null)
			{
				return Error(ErrorCode.LimitedPvE_Closed);
			}
			if (user.Limited != null && user.Limited.Brief.nStage < Stage.Reward)
			{
				return Error(ErrorCode.LimitedPvE_OpenFailed);
			}
			if (!PayRune(user, entry))
			{
				return true;
			}
			LimitedMode mode = new LimitedMode();
			mode.Brief = NoMode();
			mode.Brief.nGid = sNextModeId++;
			mode.Brief.nMode = Protocol.Define.LimitedPvE.Mode.Normal;
			mode.Brief.nCardPackCount = Protocol.Define.LimitedPvE.Create.CardPackCount;
			mode.Brief.nStage = Stage.CardDraw;
			mode.Deck = new LimitedModeCardDeckBrief { nDeckType = (int)DataShopItem.eShopItemIds.SHOPITEM_BASIC_DECK, nGid = new List<long>(new long[LimitedModeCardDeckBrief.nGidLen]) };
			user.Limited = mode;
			return mSender.SendPktLimitedPvEOpenMode(mode.Brief, World.Price(entry));
		}

		bool OnPktLimitedPvEGetModeBrief(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || mSender.SendPktLimitedPvEGetModeBrief(user.Limited == null ? NoMode() : user.Limited.Brief);
		}

		// Eight cards of the mode's own, rarities drawn as a normal single pack; the last pack leads to the deck editor.
		bool OnPktLimitedPvECardPackOpen(int nAccessToken)
		{
			LimitedMode mode = Mode(User(nAccessToken), Stage.CardDraw);
			if (mode == null)
			{
				return true;
			}
			if (mode.Brief.nCardPackCount <= 0)
			{
				return Error(ErrorCode.LimitedPvE_NotEnough_CardPack);
			}
			DataShopCard pack = DataShopCard.GetByID((int)DataShopCard.eShopCardIds.SHOPCARD_NORMAL_SINGLE);
			List<CardBrief> cards = new List<CardBrief>();
			GameUser holder = new GameUser();
			for (int i = 0; i < LimitedPackCards; ++i)
			{
				List<int> rates = new List<int>();
				for (int r = 0; pack != null && r < pack.GetRate1Count(); ++r)
				{
					rates.Add(pack.GetRate1(r));
				}
				CardList.Entry entry = mWorld.DrawCard(rates.Count == 0 ? 0 : mWorld.Weighted(rates));
				if (entry != null)
				{
					cards.Add(mWorld.NewCard(holder, entry.Code).B);
				}
			}
			mode.Cards.AddRange(holder.Cards);
			if (--mode.Brief.nCardPackCount == 0)
			{
				mode.Brief.nStage = Stage.DeckEditor;
			}
			return mSender.SendPktLimitedPvECardPackOpen(cards);
		}

		bool OnPktLimitedPvERequestCardList(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || SendCardPages(user.Limited == null ? new List<Card>() : user.Limited.Cards, true);
		}

		bool OnPktLimitedPvERequestCardDeck(int nAccessToken)
		{
			LimitedMode mode = Mode(User(nAccessToken), Stage.CardDraw, Stage.DeckEditor, Stage.Play, Stage.Reward);
			return mode == null || mSender.SendPktLimitedPvERequestCardDeck(mode.Deck);
		}

		// The deck's cards must be the mode's own, each once.
		bool SetLimitedDeck(LimitedMode mode, LimitedModeCardDeckBrief deck)
		{
			for (int i = 0; i < deck.nGid.Count; ++i)
			{
				if (deck.nGid[i] != 0 && (mode.Cards.Find((c) => c.B.nGid == deck.nGid[i]) == null || deck.nGid.IndexOf(deck.nGid[i]) != i))
				{
					return !Error(ErrorCode.Invalid_Cards);
				}
			}
			mode.Deck = deck;
			if (mode.Brief.nStage == Stage.DeckEditor)
			{
				mode.Brief.nStage = Stage.Play;
			}
			return true;
		}

		bool OnPktLimitedPvESetCardDeck(int nAccessToken, int nDeckId, List<long> Gids)
		{
			LimitedMode mode = Mode(User(nAccessToken), Stage.DeckEditor, Stage.Play);
			if (mode == null)
			{
				return true;
			}
			List<long> gids = new List<long>(new long[LimitedModeCardDeckBrief.nGidLen]);
			for (int i = 0; i < Gids.Count && i < gids.Count; ++i)
			{
				gids[i] = Gids[i];
			}
			LimitedModeCardDeckBrief deck = new LimitedModeCardDeckBrief { nDeckType = mode.Deck.nDeckType, nDisposition = mode.Deck.nDisposition, nGid = gids };
			return !SetLimitedDeck(mode, deck) || mSender.SendPktLimitedPvESetCardDeck(mode.Deck);
		}

		bool OnPktLimitedPvEUpdateCardDeck(int nAccessToken, LimitedModeCardDeckBrief CardDeck)
		{
			LimitedMode mode = Mode(User(nAccessToken), Stage.DeckEditor, Stage.Play);
			return mode == null || !SetLimitedDeck(mode, CardDeck) || mSender.SendPktLimitedPvEUpdateCardDeck(mode.Deck);
		}

		bool OnPktLimitedPvECardSkillLevelUp(int nAccessToken, long nGid, int nSkillKind)
		{
			LimitedMode mode = Mode(User(nAccessToken), Stage.DeckEditor, Stage.Play);
			if (mode == null)
			{
				return true;
			}
			return SkillLevelUp(mode.Cards.Find((c) => c.B.nGid == nGid), nSkillKind) ? mSender.SendPktLimitedPvECardSkillLevelUp(nGid, nSkillKind) : Error(ErrorCode.InvestSkillPoint_Failed);
		}

		bool OnPktLimitedPvECardSkillReset(int nAccessToken, long nGid)
		{
			LimitedMode mode = Mode(User(nAccessToken), Stage.DeckEditor, Stage.Play);
			Card card = mode == null ? null : mode.Cards.Find((c) => c.B.nGid == nGid);
			if (mode == null)
			{
				return true;
			}
			if (card == null)
			{
				return Error(ErrorCode.ResetSkillPoint_Failed);
			}
			ResetSkills(card);
			return mSender.SendPktLimitedPvECardSkillReset(nGid);
		}

		// The jobs (type 1) or races (type 2) the card list's player cards have, for the card filter.
		bool OnPktLimitedPvECardFilter(int nAccessToken, int nType)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			List<int> filters = new List<int>();
			foreach (CardList.Entry entry in mWorld.CardList.Entries)
			{
				int value = nType == Protocol.Define.LimitedPvE.CardFilterType.Job ? entry.Job : entry.Race;
				if (!filters.Contains(value) && entry.Playable)
				{
					filters.Add(value);
				}
			}
			return mSender.SendPktLimitedPvECardFilter(nType, filters);
		}

		bool OnPktLimitedPvEGetRacePack(int nAccessToken)
		{
			LimitedMode mode = Mode(User(nAccessToken), Stage.CardDraw, Stage.DeckEditor, Stage.Play, Stage.Reward);
			if (mode == null)
			{
				return true;
			}
			Dictionary<int, int> races = new Dictionary<int, int>();
			mode.Cards.ForEach((c) => GameUser.Add(races, c.Data == null ? 0 : c.Data.Race, 1));
			List<LimitedModeRacePackBrief> packs = new List<LimitedModeRacePackBrief>();
			foreach (KeyValuePair<int, int> race in races)
			{
				packs.Add(new LimitedModeRacePackBrief { nType = race.Key, nCount = race.Value });
			}
			return mSender.SendPktLimitedPvEGetRacePack(packs);
		}

		// The floor's monsters: DataChallengeMode row of the floor (the last row again past the table's end).
		DataChallengeMode ChallengeFloor(LimitedMode mode)
		{
			int count = DataChallengeMode.GetDataCount();
			return count == 0 ? null : DataChallengeMode.GetByID(Math.Min(mode.Brief.nFloor, count - 1));
		}

		List<CardBrief> ChallengeLineup(DataChallengeMode f)
		{
			return Lineup((slot) => new int[] { f.GetMonsterSlot1Count(), f.GetMonsterSlot2Count(), f.GetMonsterSlot3Count(), f.GetMonsterSlot4Count(), f.GetMonsterSlot5Count() }[slot],
				(slot, i) => slot == 0 ? f.GetMonsterSlot1(i) : slot == 1 ? f.GetMonsterSlot2(i) : slot == 2 ? f.GetMonsterSlot3(i) : slot == 3 ? f.GetMonsterSlot4(i) : f.GetMonsterSlot5(i));
		}

		bool OnPktLimitedPvEOpenDungeonFloor(int nAccessToken)
		{
			LimitedMode mode = Mode(User(nAccessToken), Stage.Play);
			DataChallengeMode floor = mode == null ? null : ChallengeFloor(mode);
			if (mode == null)
			{
				return true;
			}
			if (floor == null || mode.Brief.nFloor >= Protocol.Define.LimitedPvE.Floor.Max)
			{
				return Error(ErrorCode.LimitedPvE_Invalid_Floor);
			}
			mode.Enemies = ChallengeLineup(floor);
			mode.Fought = false;
			DataShopItem deckCase = DataShopItem.GetByID(floor.GetDeckType());
			CardDeckSimpleBrief deck = new CardDeckSimpleBrief { nAvatarCode = deckCase == null ? 0 : deckCase.GetUniqueID(), nDisposition = floor.GetDeckDisposition() };
			List<CardSlimBrief> enemies = mode.Enemies.ConvertAll((c) => new CardSlimBrief { nGid = c.nGid, szCode = c.szCode, nLevel = c.nLevel, nSkillPoint = c.nSkillPoint,
				nNormalSkillLevel = c.nNormalSkillLevel, nUltiSkillLevel = c.nUltiSkillLevel, nRandomSkillIndex = c.nRandomSkillIndex, nRandomSkillLevel = c.nRandomSkillLevel });
			return mSender.SendPktLimitedPvEOpenDungeonFloor(deck, enemies);
		}

		bool OnPktLimitedPvECloseDungeonFloor(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user != null && user.Limited != null)
			{
				user.Limited.Enemies = null;
			}
			return user == null || mSender.SendPktLimitedPvECloseDungeonFloor();
		}

		// A win goes up a floor; the last of the mode's lives (LimitedPvE.Fail.Max losses) ends the climb: the mode waits for its reward.
		bool OnPktLimitedPvEDungeonBattle(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			LimitedMode mode = Mode(user, Stage.Play);
			if (mode == null)
			{
				return true;
			}
			if (mode.Enemies == null || mode.Fought)
			{
				return Error(ErrorCode.LimitedPvE_Invalid_Floor);
			}
			List<CardBrief> cards = new List<CardBrief>();
			foreach (long gid in mode.Deck.nGid)
			{
				Card card = gid == 0 ? null : mode.Cards.Find((c) => c.B.nGid == gid);
				if (card != null)
				{
					cards.Add(card.B);
				}
			}
			BattleSide red = new BattleSide { Avatar = Avatar(mode.Deck.nDeckType), GameId = user.GameId, Rating = user.Rating, Name = user.NickName, Deck = "Challenge", Cards = cards };
			DataChallengeMode floor = ChallengeFloor(mode);
			BattleRecord record = Battle.Fight(mWorld.CardList, red, Monsters(floor.GetFloorName(), floor.GetDeckType(), mode.Enemies));
			mode.Fought = true;
			if (record.Winner == BattleRecord.Red)
			{
				mode.Brief.nFloor++;
				user.BestLimitedFloor = Math.Max(user.BestLimitedFloor, mode.Brief.nFloor);
				Progress(user, QuestChallengeFloor, 0);
			}
			else if (++mode.Brief.nFailCount >= Protocol.Define.LimitedPvE.Fail.Max)
			{
				mode.Brief.nStage = Stage.Reward;
			}
			SendRecord(record.Lines);
			return true;
		}

		// Giving up ends the mode without its reward.
		bool OnPktLimitedPvEGiveUp(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (Mode(user, Stage.CardDraw, Stage.DeckEditor, Stage.Play, Stage.Reward) == null)
			{
				return true;
			}
			user.Limited = null;
			return mSender.SendPktLimitedPvEGiveUp();
		}

		// 50 gold a floor climbed (the client's reward text counts so) and a normal card pack every three floors.
		bool OnPktLimitedPvEGetModeReward(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			LimitedMode mode = Mode(user, Stage.Reward);
			if (mode == null)
			{
				return true;
			}
			mode.Brief.nStage = Stage.RewardComplete;
			int gold = 50 * mode.Brief.nFloor;
			List<CardPackBrief> packs = new List<CardPackBrief>();
			if (mode.Brief.nFloor >= 3)
			{
				int pack = (int)DataShopCard.eShopCardIds.SHOPCARD_NORMAL_SINGLE;
				packs.Add(new CardPackBrief { nShopId = pack, nCount = mode.Brief.nFloor / 3 });
				GameUser.Add(user.CardPacks, pack, mode.Brief.nFloor / 3);
			}
			user.Gold += gold;
			return mSender.SendPktLimitedPvEGetModeReward(gold, packs);
		}

		bool OnPktLimitedPvECloseMode(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (Mode(user, Stage.RewardComplete) == null)
			{
				return true;
			}
			user.Limited = null;
			return mSender.SendPktLimitedPvECloseMode();
		}

		bool OnPktLimitedPvERequestBestFloor(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || mSender.SendPktLimitedPvERequestBestFloor(user.BestLimitedFloor);
		}
	}
}
