// Stand-in game server: card list, decks, skills, card level 11, item slots, sell, trade, upgrades, jokers and card packs.
using System;
using System.Collections.Generic;
using System.Text;
using Protocol;
using Protocol.Define;
using ErrorCode = Protocol.Define.Error;
using ExpBoostRune = Protocol.Define.Shop.ExpBoostRune;
using JokerType = Protocol.Define.JokerCard.Type;

namespace StandIn
{
	public partial class GameSession
	{
		const int CardsPerPage = 100;
		static readonly int[] SellGold = { 10, 30, 90, 270, 810 };
		static readonly float[] StatCap = { 0.25f, 0.3f, 0.35f, 0.4f, 0.5f };

		bool OnPktRequestCardList(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || SendCardPages(user.Cards, false);
		}

		bool SendCardPages(List<Card> cards, bool limited)
		{
			int page = 0;
			do
			{
				List<CardBrief> briefs = cards.GetRange(page * CardsPerPage, Math.Min(CardsPerPage, cards.Count - page * CardsPerPage)).ConvertAll((c) => c.B);
				int next = (page + 1) * CardsPerPage < cards.Count ? page + 1 : 0;
				if (limited)
				{
					mSender.SendPktLimitedPvERequestCardList(next, briefs);
				}
				else
				{
					mSender.SendPktRequestCardList(next, briefs);
				}
				page = next;
			}
			while (page != 0);
			return true;
		}

		bool OnPktRequestCardDeckList(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || mSender.SendPktRequestCardDeckList(user.CurrentDeckId, user.Decks, 0);
		}

		bool OnPktRequestJokerList(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			List<JokerBrief> jokers = new List<JokerBrief>();
			foreach (KeyValuePair<int, int> joker in user.Jokers)
			{
				jokers.Add(new JokerBrief { nType = joker.Key, nCount = joker.Value });
			}
			return mSender.SendPktRequestJokerList(jokers);
		}

		bool OnPktRequestCardPackList(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || mSender.SendPktRequestCardPackList(PackBriefs(user.CardPacks));
		}

		static List<CardPackBrief> PackBriefs(Dictionary<int, int> packs)
		{
			List<CardPackBrief> briefs = new List<CardPackBrief>();
			foreach (KeyValuePair<int, int> pack in packs)
			{
				briefs.Add(new CardPackBrief { nShopId = pack.Key, nCount = pack.Value });
			}
			return briefs;
		}

		// A deck from the client checked against the user's cards (a card named twice is refused); the deck case type stays the server's.
		int CheckDeck(GameUser user, CardDeckBrief deck)
		{
			int index = user.DeckIndex(deck.nDeckId);
			if (index < 0)
			{
				return ErrorCode.NotFound_CardDeck;
			}
			for (int i = 0; i < deck.nGid.Count; ++i)
			{
				if (deck.nGid[i] != 0 && deck.nGid.LastIndexOf(deck.nGid[i]) != i)
				{
					return ErrorCode.Invalid_Cards;
				}
				if (user.FindCard(deck.nGid[i]) == null)
				{
					deck.nGid[i] = 0;		// a card no longer held (fed, sold) is out of the deck, as the server's own decks have it
				}
			}
			deck.nDeckType = user.Decks[index].nDeckType;
			deck.szDeckName = string.IsNullOrEmpty(deck.szDeckName) ? user.Decks[index].szDeckName : deck.szDeckName;
			user.Decks[index] = deck;
			return ErrorCode.NotError;
		}

		bool OnPktUpdateCardDeck(int nAccessToken, CardDeckBrief CardDeck)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			int error = CheckDeck(user, CardDeck);
			return error != 0 ? Error(error) : mSender.SendPktUpdateCardDeck(CardDeck);
		}

		bool OnPktSetCurrentCardDeck(int nAccessToken, int nCurrentCardDeckId)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			if (user.DeckIndex(nCurrentCardDeckId) < 0)
			{
				return Error(ErrorCode.SetCurrentDeckId_Failed);
			}
			user.CurrentDeckId = nCurrentCardDeckId;
			return mSender.SendPktSetCurrentCardDeck(nCurrentCardDeckId);
		}

		bool OnPktUpdateCardDeckName(int nAccessToken, int nCardDeckId, string szName)
		{
			GameUser user = User(nAccessToken);
			string name = (szName ?? string.Empty).Trim();
			int index = user == null ? -1 : user.DeckIndex(nCardDeckId);
			if (user == null)
			{
				return true;
			}
			if (index < 0 || name.Length == 0 || Encoding.UTF8.GetByteCount(name) > CardDeckBrief.szDeckNameLen || HasBadWord(name))
			{
				return Error(ErrorCode.Invalid_Parameter);
			}
			CardDeckBrief deck = user.Decks[index];
			deck.szDeckName = name;
			user.Decks[index] = deck;
			return mSender.SendPktUpdateCardDeckName(nCardDeckId, name);
		}

		// Skill kinds 1..4 the phase skills, 5 the random skill, 6 the ultimate; one skill point a level.
		static bool SkillLevelUp(Card card, int kind)
		{
			if (card == null || card.B.nSkillPoint <= 0 || kind < 1 || kind > 6)
			{
				return false;
			}
			if (kind <= 4 && card.B.nNormalSkillLevel[kind - 1] < Protocol.Define.Card.Skill.MaxLevel)
			{
				card.B.nNormalSkillLevel[kind - 1]++;
			}
			else if (kind == 5 && card.B.nRandomSkillLevel < Protocol.Define.Card.Skill.MaxLevel)
			{
				card.B.nRandomSkillLevel++;
			}
			else if (kind == 6 && card.B.nUltiSkillLevel < Protocol.Define.Card.Skill.MaxUltiLevel)
			{
				card.B.nUltiSkillLevel++;
			}
			else
			{
				return false;
			}
			card.B.nSkillPoint--;
			return true;
		}

		static void ResetSkills(Card card)
		{
			card.B.nNormalSkillLevel = new List<int>(new int[CardBrief.nNormalSkillLevelLen]);
			card.B.nRandomSkillLevel = 0;
			card.B.nUltiSkillLevel = 0;
			card.B.nSkillPoint = card.B.nLevel;
		}

		bool OnPktCardSkillLevelUp(int nAccessToken, long nGid, int nSkillKind)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			return SkillLevelUp(user.FindCard(nGid), nSkillKind) ? mSender.SendPktCardSkillLevelUp(nGid, nSkillKind) : Error(ErrorCode.InvestSkillPoint_Failed);
		}

		// Free while the card is at level 11, else 8 gold for each point spent past the first.
		bool OnPktCardSkillReset(int nAccessToken, long nGid)
		{
			GameUser user = User(nAccessToken);
			Card card = user == null ? null : user.FindCard(nGid);
			if (user == null)
			{
				return true;
			}
			if (card == null || card.B.nSkillPoint == card.B.nLevel)
			{
				return Error(ErrorCode.ResetSkillPoint_Failed);
			}
			int cost = card.B.nLevel == Protocol.Define.Card.Level11 ? 0 : (card.B.nLevel - card.B.nSkillPoint - 1) * 8;
			if (user.Gold < cost)
			{
				return Error(ErrorCode.NotEnough_Gold);
			}
			user.Gold -= cost;
			ResetSkills(card);
			return mSender.SendPktCardSkillReset(nGid, cost);
		}

		bool OnPktBuyCardLevel11(int nAccessToken, long nCardId, int nShopId)
		{
			GameUser user = User(nAccessToken);
			Card card = user == null ? null : user.FindCard(nCardId);
			DataShopItem item = ShopRow(nShopId, KindOf(DataShopItem.eShopItemIds.SHOPITEM_LEVEL_11));
			if (user == null)
			{
				return true;
			}
			if (card == null || item == null || card.B.nLevel < Protocol.Define.Card.MaxLevel)
			{
				return Error(ErrorCode.Invalid_Card);
			}
			if (!PayRune(user, item))
			{
				return true;
			}
			if (card.B.nLevel == Protocol.Define.Card.MaxLevel)
			{
				card.B.nLevel = Protocol.Define.Card.Level11;
				card.B.nSkillPoint++;
			}
			card.B.nLevel11Date = Extend(card.B.nLevel11Date, item.GetValue());
			card.B.bLevel11Boost = true;
			return mSender.SendPktBuyCardLevel11(World.Price(item), nCardId, nShopId, item.GetValue(), World.Now);
		}

		// Level 11 ends when its date passed: the card is back at level 10 with its skills reset.
		List<long> ExpireLevel11(List<long> gids)
		{
			List<long> expired = new List<long>();
			foreach (Card card in mUser.Cards)
			{
				if (card.B.nLevel == Protocol.Define.Card.Level11 && card.B.nLevel11Date <= World.Now && (gids == null || gids.Contains(card.B.nGid)))
				{
					card.B.nLevel = Protocol.Define.Card.MaxLevel;
					card.B.nLevel11Date = 0;
					card.B.bLevel11Boost = false;
					ResetSkills(card);
					expired.Add(card.B.nGid);
				}
			}
			if (gids == null && expired.Count > 0)
			{
				mSender.SendPktNoticeExpiredCardLevel11(expired);
			}
			return expired;
		}

		bool OnPktRefreshEnableCardLevel11(int nAccessToken, List<long> ExpiredGids)
		{
			return User(nAccessToken) == null || mSender.SendPktRefreshEnableCardLevel11(ExpireLevel11(ExpiredGids));
		}

		bool OnPktBuyCardExpBoost(int nAccessToken, long nCardId)
		{
			GameUser user = User(nAccessToken);
			Card card = user == null ? null : user.FindCard(nCardId);
			if (user == null)
			{
				return true;
			}
			if (card == null || card.B.bExpBoost)
			{
				return Error(ErrorCode.Invalid_Card);
			}
			int rune = new int[] { ExpBoostRune.Rarity0, ExpBoostRune.Rarity1, ExpBoostRune.Rarity2, ExpBoostRune.Rarity3, ExpBoostRune.Rarity4 }[Rarity(card)];
			if (user.Rune < rune)
			{
				return Error(ErrorCode.NotEnough_Rune);
			}
			user.Rune -= rune;
			card.B.bExpBoost = true;
			return mSender.SendPktBuyCardExpBoost(rune, nCardId);
		}

		bool OnPktBuyCardItemSlot(int nAccessToken, long nCardId, int nShopId)
		{
			GameUser user = User(nAccessToken);
			Card card = user == null ? null : user.FindCard(nCardId);
			DataShopItem item = ShopRow(nShopId, KindOf(DataShopItem.eShopItemIds.SHOPITEM_ITEMSLOTEXTEND_1));
			if (user == null)
			{
				return true;
			}
			if (card == null || item == null || card.B.nItemSlotExpansionCount + item.GetValue() >= Protocol.Define.Card.ItemSlot.MaxItemSlot)
			{
				return Error(ErrorCode.Invalid_Card);
			}
			if (!PayRune(user, item))
			{
				return true;
			}
			card.B.nItemSlotExpansionCount += item.GetValue();
			return mSender.SendPktBuyCardItemSlot(World.Price(item), nCardId, nShopId, card.B.nItemSlotExpansionCount);
		}

		bool OnPktChangeEquipItem(int nAccessToken, long nCardId, int nItemSlotNumber)
		{
			GameUser user = User(nAccessToken);
			Card card = user == null ? null : user.FindCard(nCardId);
			if (user == null)
			{
				return true;
			}
			if (card == null || nItemSlotNumber < 0 || nItemSlotNumber > card.B.nItemSlotExpansionCount)
			{
				return Error(ErrorCode.Invalid_Card);
			}
			card.B.nItemSlotNumber = nItemSlotNumber;
			return mSender.SendPktChangeEquipItem(nCardId, nItemSlotNumber);
		}

		static int Rarity(Card card)
		{
			return card.Data == null ? 0 : Math.Min(4, card.Data.Rarity);
		}

		// The cards of the gids, all owned and different from the target, or null.
		static List<Card> OwnedCards(GameUser user, List<long> gids, long target)
		{
			List<Card> cards = new List<Card>();
			foreach (long gid in gids)
			{
				Card card = user.FindCard(gid);
				if (card == null || gid == target || cards.Contains(card))
				{
					return null;
				}
				cards.Add(card);
			}
			return cards;
		}

		bool OnPktSellCard(int nAccessToken, List<long> CardIds)
		{
			GameUser user = User(nAccessToken);
			List<Card> cards = user == null ? null : OwnedCards(user, CardIds, 0);
			if (user == null)
			{
				return true;
			}
			if (cards == null || cards.Count == 0)
			{
				return Error(ErrorCode.NotFound_Card);
			}
			int gold = 0;
			foreach (Card card in cards)
			{
				gold += SellGold[Rarity(card)];
			}
			user.RemoveCards(CardIds);
			user.Gold += gold;
			return mSender.SendPktSellCard(gold, CardIds);
		}

		// Six cards of one rarity for a premium single card pack.
		bool OnPktCardTradeSystem(int nAccessToken, List<long> Victims)
		{
			GameUser user = User(nAccessToken);
			List<Card> cards = user == null ? null : OwnedCards(user, Victims, 0);
			if (user == null)
			{
				return true;
			}
			if (cards == null || cards.Count != 6)
			{
				return Error(ErrorCode.Invalid_Cards);
			}
			if (cards.Exists((c) => Rarity(c) != Rarity(cards[0])))
			{
				return Error(ErrorCode.CompareFailed_Rarity);
			}
			user.RemoveCards(Victims);
			int pack = (int)DataShopCard.eShopCardIds.SHOPCARD_PREMIUM_SINGLE;
			GameUser.Add(user.CardPacks, pack, 1);
			return mSender.SendPktCardTradeSystem(new CardPackBrief { nShopId = pack, nCount = 1 }, Victims);
		}

		bool UseJokers(GameUser user, int type, int count)
		{
			if (count <= 0 || type <= 0)
			{
				return true;
			}
			if (user.JokerCount(type) < count)
			{
				return false;
			}
			GameUser.Add(user.Jokers, type, -count);
			return true;
		}

		// Grade up: cards of the target's rarity and/or grade jokers of it make the target a card of the next rarity.
		bool OnPktCardUpgrade(int nAccessToken, long nTarget, int nGradeJokerType, int nGradeJokerCount, List<long> Victims)
		{
			GameUser user = User(nAccessToken);
			Card target = user == null ? null : user.FindCard(nTarget);
			List<Card> victims = target == null ? null : OwnedCards(user, Victims, nTarget);
			if (user == null)
			{
				return true;
			}
			if (target == null || Rarity(target) >= 4)
			{
				return Error(ErrorCode.NotFound_TargetCard);
			}
			if (victims == null || victims.Count + nGradeJokerCount == 0)
			{
				return Error(ErrorCode.NotFound_VictimCard);
			}
			if (victims.Exists((c) => Rarity(c) != Rarity(target)) || (nGradeJokerCount > 0 && nGradeJokerType != Protocol.Define.JokerCard.Type.GradeCommon + Rarity(target)))
			{
				return Error(ErrorCode.CompareFailed_Rarity);
			}
			if (!UseJokers(user, nGradeJokerType, nGradeJokerCount))
			{
				return Error(ErrorCode.NotEnough_Joker);
			}
			List<CardList.Entry> next = mWorld.PlayerCards(Rarity(target) + 1);
			List<CardList.Entry> sameRace = next.FindAll((e) => e.Race == target.Data.Race);
			if (sameRace.Count > 0)
			{
				next = sameRace;
			}
			if (next.Count > 0)
			{
				target.Data = next[mWorld.Random.Next(next.Count)];
				target.B.szCode = target.Data.Code;
			}
			ResetSkills(target);
			user.RemoveCards(Victims);
			return mSender.SendPktCardUpgrade(target.B, nGradeJokerType, nGradeJokerCount, Victims);
		}

		// The victim is a joker (its type) or a card (its gid).
		bool UseVictim(GameUser user, long victim, long target, int jokerType)
		{
			if (victim < World.FirstGid)
			{
				return UseJokers(user, (int)victim, (int)victim == jokerType ? 2 : 1) && UseJokers(user, (int)victim == jokerType ? 0 : jokerType, 1);
			}
			if (victim == target || user.FindCard(victim) == null || !UseJokers(user, jokerType, 1))
			{
				return false;
			}
			user.RemoveCards(new List<long> { victim });
			return true;
		}

		// A new random skill; its level and every skill point come back.
		bool OnPktRSkillChange(int nAccessToken, long nTarget, long nVictim, int nJokerType)
		{
			GameUser user = User(nAccessToken);
			Card target = user == null ? null : user.FindCard(nTarget);
			if (user == null)
			{
				return true;
			}
			if (target == null || !UseVictim(user, nVictim, nTarget, nJokerType))
			{
				return Error(ErrorCode.NotFound_VictimCard);
			}
			target.B.nRandomSkillIndex = (target.B.nRandomSkillIndex + 1 + mWorld.Random.Next(7)) % 8;
			ResetSkills(target);
			return mSender.SendPktRSkillChange(target.B, nVictim, nJokerType);
		}

		// A stat joker raises its stat, a card a random one; 1..5 points, up to the rarity's share of the base stat.
		bool OnPktStatUp(int nAccessToken, long nTarget, long nVictim, int nJokerType)
		{
			GameUser user = User(nAccessToken);
			Card target = user == null ? null : user.FindCard(nTarget);
			if (user == null)
			{
				return true;
			}
			if (target == null)
			{
				return Error(ErrorCode.NotFound_TargetCard);
			}
			int stat = nVictim >= Protocol.Define.JokerCard.Type.StatStr && nVictim <= Protocol.Define.JokerCard.Type.StatCon ? (int)nVictim - Protocol.Define.JokerCard.Type.StatStr : mWorld.Random.Next(6);
			int[] stats = { target.B.nStr, target.B.nDex, target.B.nAgi, target.B.nInt, target.B.nWis, target.B.nCon };
			int cap = Math.Max(5, (int)((target.Data == null ? 0 : target.Data.Base[stat]) * StatCap[Rarity(target)]));
			int plus = Math.Min(cap - stats[stat], 1 + mWorld.Random.Next(5));
			if (plus <= 0)
			{
				return Error(ErrorCode.Invalid_State);
			}
			if (!UseVictim(user, nVictim, nTarget, nJokerType))
			{
				return Error(ErrorCode.NotFound_VictimCard);
			}
			stats[stat] += plus;
			target.B.nStr = stats[0];
			target.B.nDex = stats[1];
			target.B.nAgi = stats[2];
			target.B.nInt = stats[3];
			target.B.nWis = stats[4];
			target.B.nCon = stats[5];
			return mSender.SendPktStatUp(target.B, nVictim, nJokerType, stat + 1, plus);
		}

		// Exp a level takes: 100 a level.
		public static void AddExp(Card card, int exp)
		{
			card.B.nExp += card.B.bExpBoost ? exp * 2 : exp;
			while (card.B.nLevel < Protocol.Define.Card.MaxLevel && card.B.nExp >= card.B.nLevel * 100)
			{
				card.B.nExp -= card.B.nLevel * 100;
				card.B.nLevel++;
				card.B.nSkillPoint++;
			}
		}

		// Fused cards give their rarity's DataExpFusion exp, grade jokers their grade's, other jokers the common's.
		bool OnPktCardExpUp(int nAccessToken, long nTarget, List<long> Cards, List<int> Jokers)
		{
			GameUser user = User(nAccessToken);
			Card target = user == null ? null : user.FindCard(nTarget);
			List<Card> cards = target == null ? null : OwnedCards(user, Cards, nTarget);
			if (user == null)
			{
				return true;
			}
			if (cards == null || cards.Count + Jokers.Count == 0 || target.B.nLevel >= Protocol.Define.Card.MaxLevel)
			{
				return Error(ErrorCode.NotFound_VictimCard);
			}
			Dictionary<int, int> jokers = new Dictionary<int, int>();
			int exp = 0;
			foreach (int joker in Jokers)
			{
				GameUser.Add(jokers, joker, 1);
				exp += FusionExp(joker >= Protocol.Define.JokerCard.Type.GradeCommon ? joker - Protocol.Define.JokerCard.Type.GradeCommon : 0);
			}
			foreach (KeyValuePair<int, int> joker in jokers)
			{
				if (user.JokerCount(joker.Key) < joker.Value)
				{
					return Error(ErrorCode.NotEnough_Joker);
				}
			}
			foreach (KeyValuePair<int, int> joker in jokers)
			{
				UseJokers(user, joker.Key, joker.Value);
			}
			foreach (Card card in cards)
			{
				exp += FusionExp(Rarity(card));
			}
			user.RemoveCards(Cards);
			AddExp(target, exp);
			return mSender.SendPktCardExpUp(target.B, exp, Cards, Jokers);
		}

		static int FusionExp(int rarity)
		{
			DataExpFusion fusion = DataExpFusion.GetByID(rarity);
			return fusion == null ? 100 : fusion.GetExp();
		}

		// A card pack's cards: RangeN of them drawn with the rarity weights RateN; and its jokers.
		List<CardBrief> DrawPack(GameUser user, DataShopCard pack, List<JokerBrief> jokers)
		{
			List<CardBrief> cards = new List<CardBrief>();
			int[] ranges = { (int)pack.GetRange1(), (int)pack.GetRange2(), (int)pack.GetRange3() };
			for (int i = 0; i < pack.GetNormalCard(); ++i)
			{
				int range = i < ranges[0] ? 0 : i < ranges[0] + ranges[1] ? 1 : i < ranges[0] + ranges[1] + ranges[2] ? 2 : 0;
				List<int> rates = new List<int>();
				for (int r = 0; r < (range == 0 ? pack.GetRate1Count() : range == 1 ? pack.GetRate2Count() : pack.GetRate3Count()); ++r)
				{
					rates.Add(range == 0 ? pack.GetRate1(r) : range == 1 ? pack.GetRate2(r) : pack.GetRate3(r));
				}
				CardList.Entry entry = mWorld.DrawCard(rates.Count == 0 ? 0 : mWorld.Weighted(rates));
				if (entry != null)
				{
					cards.Add(mWorld.NewCard(user, entry.Code).B);
				}
			}
			int[] types = { JokerType.Phase1, JokerType.Phase2, JokerType.Phase3, JokerType.Phase4, JokerType.StatStr, JokerType.StatDex, JokerType.StatAgi,
				JokerType.StatInt, JokerType.StatWis, JokerType.StatCon, JokerType.GradeCommon, JokerType.GradeUnCommon, JokerType.GradeRare, JokerType.GradeEpic, JokerType.GradeLegend };
			for (int i = 0; jokers != null && i < pack.GetJokerCard(); ++i)
			{
				int type = types[mWorld.Random.Next(types.Length)];
				GameUser.Add(user.Jokers, type, 1);
				jokers.Add(new JokerBrief { nType = type, nCount = 1 });
			}
			return cards;
		}

		bool OnPktOpenCardPack(int nAccessToken, int nShopId)
		{
			GameUser user = User(nAccessToken);
			DataShopCard pack = DataShopCard.GetByID(nShopId);
			int count;
			if (user == null)
			{
				return true;
			}
			if (pack == null || !user.CardPacks.TryGetValue(nShopId, out count) || count <= 0)
			{
				return Error(ErrorCode.Invalid_Parameter);
			}
			if (user.Cards.Count + pack.GetNormalCard() > user.InventoryMax)
			{
				return Error(ErrorCode.NotEnough_Inventory);
			}
			user.CardPacks[nShopId] = count - 1;
			List<JokerBrief> jokers = new List<JokerBrief>();
			List<CardBrief> cards = DrawPack(user, pack, jokers);
			return mSender.SendPktOpenCardPack(nShopId, cards, jokers, nShopId, count - 1);
		}
	}
}
