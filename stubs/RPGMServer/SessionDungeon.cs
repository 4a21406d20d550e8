// Stand-in game server: dungeons (tickets, floor battles, rewards, clears), wanted dungeons and quests.
using System;
using System.Collections.Generic;
using Protocol;
using Protocol.Define;
using ErrorCode = Protocol.Define.Error;

namespace StandIn
{
	public class DungeonRun
	{
		public int DungeonId;
		public int Difficulty;
		public int Floor;
		public bool Wanted;
		public int NormalTicket;
		public bool Fought;
		public bool Won;
		public bool FirstClear;
		public bool Rewarded;
		public bool QuestClear;
		public int ItemId = Protocol.Define.Card.ItemEmpty;
		public int ItemParameter;
	}

	public partial class GameSession
	{
		const int QuestFloorClear = 1;
		const int QuestPvPWin = 2;
		const int QuestShopBuy = 3;
		const int QuestChallengeFloor = 4;
		const int QuestWantedClear = 5;
		const int WantedDungeons = WantedBrief.DungeonsLen;
		const int WantedFloors = WantedDungeonBrief.nFloorClearLen;

		static DataDungeonFloor Floor(int dungeonId, int difficulty, int floor)
		{
			DataDungeon dungeon = DataDungeon.GetByID(dungeonId);
			if (dungeon == null || difficulty < 0 || difficulty >= dungeon.GetLevelsCount())
			{
				return null;
			}
			DataDungeonLevel level = dungeon.GetLevels(difficulty);
			return level != null && floor >= 0 && floor < level.GetFloorsCount() ? level.GetFloors(floor) : null;
		}

		int[] Clears(GameUser user, int dungeonId)
		{
			int[] clears;
			if (!user.DungeonClears.TryGetValue(dungeonId, out clears))
			{
				clears = user.DungeonClears[dungeonId] = new int[DungeonClearBrief.nUnlockFloorLen];
			}
			return clears;
		}

		public static List<CardBrief> DeckCards(GameUser user, CardDeckBrief deck)
		{
			List<CardBrief> cards = new List<CardBrief>();
			foreach (long gid in deck.nGid)
			{
				Card card = gid == 0 ? null : user.FindCard(gid);
				if (card != null)
				{
					cards.Add(card.B);
				}
			}
			return cards;
		}

		// A monster lineup: one DataRandomMonster drawn from each slot's candidates.
		List<CardBrief> Lineup(Func<int, int> count, Func<int, int, DataRandomMonster> monster)
		{
			List<CardBrief> cards = new List<CardBrief>();
			for (int slot = 0; slot < 5; ++slot)
			{
				DataRandomMonster m = count(slot) > 0 ? monster(slot, mWorld.Random.Next(count(slot))) : null;
				if (m != null)
				{
					CardBrief card = World.NewBrief(slot + 1, m.GetCardCode(), Math.Max(1, m.GetCardLevel()));
					card.nNormalSkillLevel = new List<int> { m.GetSkillLevel1(), m.GetSkillLevel2(), m.GetSkillLevel3(), m.GetSkillLevel4() };
					card.nUltiSkillLevel = m.GetUltiLevel();
					cards.Add(card);
				}
			}
			return cards;
		}

		List<CardBrief> Lineup(DataDungeonFloor f)
		{
			return Lineup((slot) => new int[] { f.GetMonsterSlot1Count(), f.GetMonsterSlot2Count(), f.GetMonsterSlot3Count(), f.GetMonsterSlot4Count(), f.GetMonsterSlot5Count() }[slot],
				(slot, i) => slot == 0 ? f.GetMonsterSlot1(i) : slot == 1 ? f.GetMonsterSlot2(i) : slot == 2 ? f.GetMonsterSlot3(i) : slot == 3 ? f.GetMonsterSlot4(i) : f.GetMonsterSlot5(i));
		}

		// A player's side: the deck's cards under its deck case's avatar.
		static BattleSide Side(GameUser user, CardDeckBrief deck)
		{
			BattleSide side = new BattleSide { Avatar = Avatar(deck.nDeckType), GameId = user.GameId, Rating = user.Rating, Bot = user.Account == null };
			side.Name = user.NickName;
			side.Deck = deck.szDeckName;
			side.Cards = DeckCards(user, deck);
			return side;
		}

		static BattleSide Monsters(string name, int deckType, List<CardBrief> cards)
		{
			return new BattleSide { Avatar = Avatar(deckType), Bot = true, Name = name, Deck = name, Cards = cards };
		}

		// The avatar code of a deck case (its shop row's UniqueID).
		static int Avatar(int deckType)
		{
			DataShopItem item = DataShopItem.GetByID(deckType);
			return item == null ? 1 : Math.Max(1, item.GetUniqueID());
		}

		// The tickets of a floor: its normal ticket cost, or one premium ticket instead.
		bool PayTickets(GameUser user, DataDungeonFloor floor, int premium, DungeonRun run, out int paidNormal, out int paidPremium)
		{
			paidNormal = premium > 0 ? 0 : floor.GetTicket();
			paidPremium = premium > 0 ? 1 : 0;
			if (user.NormalTicket < paidNormal || user.PremiumTicket < paidPremium)
			{
				Error(ErrorCode.NotEnough_Ticket);
				return false;
			}
			user.NormalTicket -= paidNormal;
			user.PremiumTicket -= paidPremium;
			run.NormalTicket = paidNormal;
			run.Fought = run.Won = run.Rewarded = run.FirstClear = false;
			return true;
		}

		// A floor is open once every floor before it in its difficulty is cleared.
		bool OnPktOpenDungeonFloor(int nAccessToken, int nDungeonId, int nDifficulty, int nFloor, int nNormalTicket, int nPremiumTicket)
		{
			GameUser user = User(nAccessToken);
			DataDungeonFloor floor = Floor(nDungeonId, nDifficulty, nFloor);
			int normal, premium;
			if (user == null)
			{
				return true;
			}
			if (floor == null)
			{
				return Error(ErrorCode.NotFound_DungeonFloor);
			}
			if (nFloor > Clears(user, nDungeonId)[nDifficulty])
			{
				return Error(ErrorCode.Invalid_DungeonFloor);
			}
			DungeonRun run = new DungeonRun { DungeonId = nDungeonId, Difficulty = nDifficulty, Floor = nFloor };
			if (!PayTickets(user, floor, nPremiumTicket, run, out normal, out premium))
			{
				return true;
			}
			user.Run = run;
			return mSender.SendPktOpenDungeonFloor(nDungeonId, nFloor, normal, premium);
		}

		bool OnPktRetryDungeonFloor(int nAccessToken, int nNormalTicket, int nPremiumTicket)
		{
			GameUser user = User(nAccessToken);
			DungeonRun run = user == null ? null : user.Run;
			int normal, premium;
			if (user == null)
			{
				return true;
			}
			if (run == null || run.Wanted || !run.Fought)
			{
				return Error(ErrorCode.Invalid_State);
			}
			DataDungeonFloor floor = Floor(run.DungeonId, run.Difficulty, run.Floor);
			return !PayTickets(user, floor, nPremiumTicket, run, out normal, out premium) || mSender.SendPktRetryDungeonFloor(run.DungeonId, run.Floor, normal, premium);
		}

		bool OnPktCloseDungeonFloor(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			user.Run = null;
			return mSender.SendPktCloseDungeonFloor();
		}

		// The current deck against the floor's monsters; the deck's cards gain exp. A win clears the floor once its reward is
		// asked for (after the replay): a battle left before its end counts as lost.
		bool OnPktDungeonBattle(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			DungeonRun run = user == null ? null : user.Run;
			if (user == null)
			{
				return true;
			}
			if (run == null || run.Wanted || run.Fought)
			{
				return Error(ErrorCode.Invalid_State);
			}
			DataDungeonFloor floor = Floor(run.DungeonId, run.Difficulty, run.Floor);
			BattleRecord record = Battle.Fight(mWorld.CardList, Side(user, user.CurrentDeck), Monsters(floor.GetFloorName(), floor.GetDeckType(), Lineup(floor)));
			run.Fought = true;
			run.Won = record.Winner == BattleRecord.Red;
			SendRecord(record.Lines);
			return GiveBattleExp(user, (run.Won ? 10 : 5) * (1 + floor.GetFloorNum() + 2 * run.Difficulty));
		}

		bool GiveBattleExp(GameUser user, int exp)
		{
			List<CardBrief> cards = new List<CardBrief>();
			foreach (CardBrief brief in DeckCards(user, user.CurrentDeck))
			{
				Card card = user.FindCard(brief.nGid);
				AddExp(card, user.Exp2xTick > World.Now ? exp * 2 : exp);
				cards.Add(card.B);
			}
			return mSender.SendPktCardExpNotice(cards);
		}

		// A won floor is cleared: its gold, maybe an item of the dungeon's DataRewardTable row, and on its first clear its
		// tickets back (the limit level's card pack once a dungeon).
		bool OnPktRequestDungeonReward(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			DungeonRun run = user == null ? null : user.Run;
			if (user == null)
			{
				return true;
			}
			if (run == null || run.Wanted || !run.Won || run.Rewarded)
			{
				return Error(ErrorCode.Invalid_Dungeon);
			}
			DataDungeonFloor floor = Floor(run.DungeonId, run.Difficulty, run.Floor);
			run.Rewarded = true;
			int[] clears = Clears(user, run.DungeonId);
			if (run.Floor == clears[run.Difficulty])
			{
				clears[run.Difficulty]++;
				run.FirstClear = true;
			}
			Progress(user, QuestFloorClear, (int)floor.GetID());
			if (run.Difficulty == Protocol.Define.Dungeon.Type.Limited && user.LimitRewards.Add(run.DungeonId))
			{
				DataDungeon dungeon = DataDungeon.GetByID(run.DungeonId);
				GameUser.Add(user.CardPacks, (int)dungeon.GetRewardLimitPack(), (int)dungeon.GetRewardLimitQty());
				mSender.SendPktLimitedDungeonCardPack((int)dungeon.GetRewardLimitPack(), (int)dungeon.GetRewardLimitQty(), run.DungeonId);
			}
			int gold = 50 * (floor.GetFloorNum() + 2 * run.Difficulty) * (user.Gold2xTick > World.Now ? 2 : 1);
			DataRewardTable table = DataRewardTable.GetDataCount() == 0 ? null : DataRewardTable.GetByID(run.DungeonId % DataRewardTable.GetDataCount());
			run.ItemId = Protocol.Define.Card.ItemEmpty;
			if (table != null && table.GetRewardItemCount() > 0 && mWorld.Random.Next(2) == 0)
			{
				List<int> rates = new List<int>();
				for (int i = 0; i < table.GetRewardRateCount(); ++i)
				{
					rates.Add((int)table.GetRewardRate(i));
				}
				DataItem item = table.GetRewardItem(Math.Min(mWorld.Weighted(rates), table.GetRewardItemCount() - 1));
				run.ItemId = item == null ? Protocol.Define.Card.ItemEmpty : (int)item.GetIndex();
				run.ItemParameter = mWorld.Random.Next(100);
			}
			int tickets = run.FirstClear ? Math.Max(1, floor.GetTicket()) : 0;
			user.Gold += gold;
			user.NormalTicket += tickets;
			return mSender.SendPktRequestDungeonReward(gold, run.ItemId, run.ItemParameter, tickets);
		}

		// After a lost floor half its normal tickets come back, once.
		bool OnPktRequestDungeonRewardOfChallenge(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			DungeonRun run = user == null ? null : user.Run;
			if (user == null)
			{
				return true;
			}
			int tickets = 0;
			if (run != null && run.Fought && !run.Won && !run.Rewarded)
			{
				run.Rewarded = true;
				tickets = run.NormalTicket / 2;
				user.NormalTicket += tickets;
			}
			return mSender.SendPktRequestDungeonRewardOfChallenge(tickets);
		}

		bool OnPktEquipRewardItem(int nAccessToken, long nCardGid, int nItemSlotNumber)
		{
			GameUser user = User(nAccessToken);
			DungeonRun run = user == null ? null : user.Run;
			Card card = user == null ? null : user.FindCard(nCardGid);
			if (user == null)
			{
				return true;
			}
			if (run == null || run.ItemId == Protocol.Define.Card.ItemEmpty || card == null || nItemSlotNumber < 0 || nItemSlotNumber > card.B.nItemSlotExpansionCount)
			{
				return Error(ErrorCode.Invalid_State);
			}
			card.B.nItemId[nItemSlotNumber] = run.ItemId;
			card.B.nItemParameter[nItemSlotNumber] = run.ItemParameter;
			card.B.nItemSlotNumber = nItemSlotNumber;
			run.ItemId = Protocol.Define.Card.ItemEmpty;
			return mSender.SendPktEquipRewardItem(nCardGid, card.B.nItemId[nItemSlotNumber], run.ItemParameter, nItemSlotNumber);
		}

		bool OnPktUpdateDungeonCardDeck(int nAccessToken, CardDeckBrief CardDeck)
		{
			GameUser user = User(nAccessToken);
			int error = user == null ? 0 : CheckDeck(user, CardDeck);
			return user == null || (error != 0 ? Error(error) : mSender.SendPktUpdateDungeonCardDeck());
		}

		bool OnPktRequestDungeonClear(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			List<DungeonClearBrief> briefs = new List<DungeonClearBrief>();
			for (int id = 0; id < DataDungeon.GetDataCount(); ++id)
			{
				briefs.Add(new DungeonClearBrief { nId = id, nUnlockFloor = new List<int>(Clears(user, id)), bRewardLimited = user.LimitRewards.Contains(id) });
			}
			return mSender.SendPktRequestDungeonClear(briefs);
		}

		// ---- wanted dungeons: 8 dungeons of 3 floors whose lineups change every day ----

		List<CardBrief> WantedLineup(GameUser user, int dungeon, int floor)
		{
			Random random = new Random(user.GameId * 1000 + dungeon * 10 + floor + DateTime.UtcNow.DayOfYear * 100000);
			List<CardBrief> cards = new List<CardBrief>();
			for (int slot = 0; slot < 5; ++slot)
			{
				List<CardList.Entry> entries = mWorld.PlayerCards(Math.Min(4, (dungeon + floor) / 3));
				if (entries.Count > 0)
				{
					cards.Add(World.NewBrief(slot + 1, entries[random.Next(entries.Count)].Code, 1 + dungeon + floor));
				}
			}
			return cards;
		}

		static int WantedQuest(int dungeon)
		{
			for (int id = 0; id < DataQuest.GetDataCount(); ++id)
			{
				if (DataQuest.GetByID(id).GetDungeonFloor() == 90000 + dungeon)
				{
					return id;
				}
			}
			return -1;
		}

		bool OnPktRequestWantedClear(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			WantedBrief brief = new WantedBrief { Dungeons = new List<WantedDungeonBrief>(), Quests = new List<WantedQuestBrief>() };
			for (int d = 0; d < WantedDungeons; ++d)
			{
				brief.Dungeons.Add(new WantedDungeonBrief { nDungeonClear = user.WantedClears[d], nFloorClear = new List<int> { user.WantedFloors[d, 0], user.WantedFloors[d, 1], user.WantedFloors[d, 2] } });
				brief.Quests.Add(new WantedQuestBrief { nQuestClear = user.WantedQuests[d], nQuestIndex = WantedQuest(d) < 0 ? 0 : (int)DataQuest.GetByID(WantedQuest(d)).GetWantedIndex() });
			}
			return mSender.SendPktRequestWantedClear(user.Rating, brief);
		}

		bool OnPktRequestWantedDungeon(int nAccessToken, int nDungeonIdx)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			if (nDungeonIdx < 0 || nDungeonIdx >= WantedDungeons)
			{
				return Error(ErrorCode.NotFound_WantedFloor);
			}
			List<CardSimpleBrief>[] floors = new List<CardSimpleBrief>[WantedFloors];
			for (int f = 0; f < WantedFloors; ++f)
			{
				floors[f] = WantedLineup(user, nDungeonIdx, f).ConvertAll((c) => new CardSimpleBrief { szCode = c.szCode });
			}
			return mSender.SendPktRequestWantedDungeon(user.Rating + nDungeonIdx * 50, floors[0], floors[1], floors[2]);
		}

		bool OnPktOpenWantedDungeonFloor(int nAccessToken, int nDungeonIdx, int nFloorIdx)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			if (nDungeonIdx < 0 || nDungeonIdx >= WantedDungeons || nFloorIdx < 0 || nFloorIdx >= WantedFloors)
			{
				return Error(ErrorCode.NotFound_WantedFloor);
			}
			if (nFloorIdx > 0 && user.WantedFloors[nDungeonIdx, nFloorIdx - 1] == 0)
			{
				return Error(ErrorCode.Invalid_DungeonFloor);
			}
			user.Run = new DungeonRun { DungeonId = nDungeonIdx, Floor = nFloorIdx, Wanted = true };
			return mSender.SendPktOpenWantedDungeonFloor(nDungeonIdx, nFloorIdx);
		}

		// A won floor is cleared; the last floor clears the dungeon's wanted quest.
		bool OnPktWantedDungeonBattle(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			DungeonRun run = user == null ? null : user.Run;
			if (user == null)
			{
				return true;
			}
			if (run == null || !run.Wanted || run.Fought)
			{
				return Error(ErrorCode.Invalid_State);
			}
			BattleSide wanted = Monsters("Wanted " + (run.DungeonId + 1), (int)DataShopItem.eShopItemIds.SHOPITEM_BASIC_DECK, WantedLineup(user, run.DungeonId, run.Floor));
			BattleRecord record = Battle.Fight(mWorld.CardList, Side(user, user.CurrentDeck), wanted);
			run.Fought = true;
			run.Won = record.Winner == BattleRecord.Red;
			if (run.Won)
			{
				user.WantedFloors[run.DungeonId, run.Floor] = Protocol.Define.Wanted.FloorClearState.Clear;
				user.WantedClears[run.DungeonId] = Math.Max(user.WantedClears[run.DungeonId], Protocol.Define.Wanted.DungeonClearState.Clear);
				if (run.Floor == WantedFloors - 1 && user.WantedQuests[run.DungeonId] == Protocol.Define.Wanted.QuestClearState.None)
				{
					user.WantedQuests[run.DungeonId] = Protocol.Define.Wanted.QuestClearState.Clear;
					run.QuestClear = true;
					Progress(user, QuestWantedClear, run.DungeonId);
				}
			}
			SendRecord(record.Lines);
			return true;
		}

		bool OnPktWantedDungeonBattleEnd(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			DungeonRun run = user == null ? null : user.Run;
			if (user == null)
			{
				return true;
			}
			return run == null || !run.Wanted || !run.Fought ? Error(ErrorCode.Invalid_State) : mSender.SendPktWantedDungeonBattleEnd(run.QuestClear);
		}

		bool OnPktCloseWantedDungeonFloor(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			user.Run = null;
			return mSender.SendPktCloseWantedDungeonFloor();
		}

		bool OnPktRequestWantedDungeonReward(int nAccessToken, int nDungeonIdx)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			if (nDungeonIdx < 0 || nDungeonIdx >= WantedDungeons || user.WantedClears[nDungeonIdx] != Protocol.Define.Wanted.DungeonClearState.Clear)
			{
				return Error(ErrorCode.Invalid_State);
			}
			user.WantedClears[nDungeonIdx] = Protocol.Define.Wanted.DungeonClearState.Reward;
			int gold = (user.Rating + nDungeonIdx * 50) / 25;
			user.Gold += gold;
			return mSender.SendPktRequestWantedDungeonReward(gold, 0);
		}

		bool OnPktRequestWantedQuestReward(int nAccessToken, int nDungeonIdx)
		{
			GameUser user = User(nAccessToken);
			DataQuest quest = DataQuest.GetByID(WantedQuest(nDungeonIdx));
			if (user == null)
			{
				return true;
			}
			if (quest == null || user.WantedQuests[nDungeonIdx] != Protocol.Define.Wanted.QuestClearState.Clear)
			{
				return Error(ErrorCode.QuestCondition_Reward_Failed);
			}
			user.WantedQuests[nDungeonIdx] = Protocol.Define.Wanted.QuestClearState.Reward;
			user.Gold += quest.GetREWARD_GOLD();
			user.Rune += quest.GetREWARD_RUNE();
			return mSender.SendPktRequestWantedQuestReward((int)quest.GetREWARD_GOLD(), (int)quest.GetREWARD_RUNE());
		}

		bool OnPktUpdateWantedCardDeck(int nAccessToken, CardDeckBrief CardDeck)
		{
			GameUser user = User(nAccessToken);
			int error = user == null ? 0 : CheckDeck(user, CardDeck);
			return user == null || (error != 0 ? Error(error) : mSender.SendPktUpdateWantedCardDeck());
		}

		// ---- quests (DataQuest objectives, DataQuestBook books) ----

		QuestState Quest(GameUser user, int id)
		{
			QuestState state;
			if (!user.Quests.TryGetValue(id, out state))
			{
				state = user.Quests[id] = new QuestState();
			}
			return state;
		}

		static QuestBrief Brief(int id, QuestState state)
		{
			return new QuestBrief { nId = id, nValue = new List<int>(state.Values), nReward = state.Rewarded ? 1 : 0 };
		}

		// Counts an event toward every open quest objective of its type (and target); tells the progress and the clears.
		void Progress(GameUser user, int type, int target)
		{
			for (int id = 0; id < DataQuest.GetDataCount(); ++id)
			{
				DataQuest quest = DataQuest.GetByID(id);
				QuestState state = Quest(user, id);
				uint[] types = { quest.GetOBJ1TYPE(), quest.GetOBJ2TYPE(), quest.GetOBJ3TYPE() };
				uint[] targets = { quest.GetOBJ1X(), quest.GetOBJ2X(), quest.GetOBJ3X() };
				uint[] counts = { quest.GetOBJ1QTY(), quest.GetOBJ2QTY(), quest.GetOBJ3QTY() };
				bool changed = false;
				for (int n = 0; n < 3 && !state.Done; ++n)
				{
					bool targeted = type == QuestFloorClear || type == QuestWantedClear;
					if (counts[n] > 0 && types[n] == type && (!targeted || targets[n] == target) && state.Values[n] < counts[n])
					{
						state.Values[n]++;
						changed = true;
					}
				}
				if (!changed)
				{
					continue;
				}
				state.Done = counts[0] + counts[1] + counts[2] > 0 && state.Values[0] >= counts[0] && state.Values[1] >= counts[1] && state.Values[2] >= counts[2];
				mSender.SendPktQuestNotice(Brief(id, state));
				if (state.Done)
				{
					mSender.SendPktQuestClear(id);
				}
			}
		}

		// A book is all clear when all its quests are done, rewarded once its rune is taken.
		int BookState(GameUser user, DataQuestBook book)
		{
			if (user.BookRewards.Contains((int)book.GetID()))
			{
				return Protocol.Define.QuestBook.State.Reward;
			}
			for (int i = 0; i < book.GetQuestsCount(); ++i)
			{
				if (!Quest(user, (int)book.GetQuests(i).GetID()).Done)
				{
					return Protocol.Define.QuestBook.State.None;
				}
			}
			return book.GetQuestsCount() > 0 ? Protocol.Define.QuestBook.State.AllClear : Protocol.Define.QuestBook.State.None;
		}

		bool OnPktRequestQuestList(int nAccessToken, int nBookId)
		{
			GameUser user = User(nAccessToken);
			DataQuestBook book = DataQuestBook.GetByID(nBookId);
			if (user == null)
			{
				return true;
			}
			if (book == null)
			{
				return Error(ErrorCode.NotFound_QuestBook);
			}
			List<QuestBrief> briefs = new List<QuestBrief>();
			for (int i = 0; i < book.GetQuestsCount(); ++i)
			{
				int id = (int)book.GetQuests(i).GetID();
				briefs.Add(Brief(id, Quest(user, id)));
			}
			return mSender.SendPktRequestQuestList(nBookId, BookState(user, book), briefs);
		}

		bool OnPktGetQuestReward(int nAccessToken, int nQuestId)
		{
			GameUser user = User(nAccessToken);
			DataQuest quest = DataQuest.GetByID(nQuestId);
			if (user == null)
			{
				return true;
			}
			QuestState state = quest == null ? null : Quest(user, nQuestId);
			if (state == null || !state.Done || state.Rewarded)
			{
				return Error(ErrorCode.QuestCondition_Reward_Failed);
			}
			state.Rewarded = true;
			user.Gold += quest.GetREWARD_GOLD();
			user.Rune += quest.GetREWARD_RUNE();
			return mSender.SendPktGetQuestReward(nQuestId, (int)quest.GetREWARD_GOLD(), (int)quest.GetREWARD_RUNE());
		}

		bool OnPktGetQuestBookReward(int nAccessToken, int nBookId)
		{
			GameUser user = User(nAccessToken);
			DataQuestBook book = DataQuestBook.GetByID(nBookId);
			if (user == null)
			{
				return true;
			}
			if (book == null || BookState(user, book) != Protocol.Define.QuestBook.State.AllClear)
			{
				return Error(ErrorCode.QuestCondition_AllClear_Failed);
			}
			user.BookRewards.Add(nBookId);
			user.Rune += book.GetRewardRune();
			return mSender.SendPktGetQuestBookReward(nBookId, (int)book.GetRewardRune());
		}
	}
}
