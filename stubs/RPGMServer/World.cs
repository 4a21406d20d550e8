// Stand-in game server: the one in-memory world of a run (accounts, game users, their cards and decks) and the game's tables.
using System;
using System.Collections.Generic;
using System.IO;
using Protocol;
using ConfigDefault = Protocol.Define.Config.Default;

namespace StandIn
{
	public class Account
	{
		public string Guid;
		public string Device;
		public int BindType;
		public string UserId = string.Empty;
		public string SessionId;
		public GameUser User;
	}

	public class Card
	{
		public CardBrief B;
		public CardList.Entry Data;
	}

	public class QuestState
	{
		public int[] Values = new int[3];
		public bool Done;
		public bool Rewarded;
	}

	public class GameUser
	{
		public int GameId;
		public string NickName;
		public Account Account;
		public GameSession Session;
		public long Gold;
		public long Rune;
		public int NormalTicket;
		public int PremiumTicket;
		public long RegenTick;
		public long Speed2xTick;
		public long Gold2xTick;
		public long Exp2xTick;
		public int InventoryMax;
		public int TotalWin;
		public int Rating = Protocol.Define.League.User.MinRating;
		public int Win;
		public int Defeat;
		public List<Card> Cards = new List<Card>();
		public List<CardDeckBrief> Decks = new List<CardDeckBrief>();
		public int CurrentDeckId;
		public Dictionary<int, int> Jokers = new Dictionary<int, int>();
		public Dictionary<int, int> CardPacks = new Dictionary<int, int>();
		public Dictionary<int, int> ItemBuys = new Dictionary<int, int>();
		public Dictionary<int, int> CardBuys = new Dictionary<int, int>();
		public Dictionary<int, int[]> DungeonClears = new Dictionary<int, int[]>();
		public HashSet<int> LimitRewards = new HashSet<int>();
		public Dictionary<int, QuestState> Quests = new Dictionary<int, QuestState>();
		public HashSet<int> BookRewards = new HashSet<int>();
		public int[] WantedClears = new int[WantedBrief.DungeonsLen];
		public int[,] WantedFloors = new int[WantedBrief.DungeonsLen, WantedDungeonBrief.nFloorClearLen];
		public int[] WantedQuests = new int[WantedBrief.DungeonsLen];
		public ConfigBrief Config;
		public string TutorialState = string.Empty;
		public List<GameUser> Friends = new List<GameUser>();
		public HashSet<string> Coupons = new HashSet<string>();
		public List<MessageBrief> Messages = new List<MessageBrief>();
		public int AttendanceCount;
		public DateTime AttendanceDay;
		public bool Reviewed;
		public long BanTick;
		public DungeonRun Run;
		public Match Match;
		public LimitedMode Limited;
		public int BestLimitedFloor;

		public GameUserBrief Brief
		{
			get { return new GameUserBrief { nGameId = GameId, szNickName = NickName, nTotalWin = TotalWin }; }
		}

		public Card FindCard(long gid)
		{
			return Cards.Find((c) => c.B.nGid == gid);
		}

		public int DeckIndex(int deckId)
		{
			return Decks.FindIndex((d) => d.nDeckId == deckId);
		}

		public CardDeckBrief CurrentDeck
		{
			get { return Decks[Math.Max(0, DeckIndex(CurrentDeckId))]; }
		}

		public int JokerCount(int type)
		{
			int count;
			return Jokers.TryGetValue(type, out count) ? count : 0;
		}

		public static void Add(Dictionary<int, int> counts, int key, int amount)
		{
			int count;
			counts.TryGetValue(key, out count);
			counts[key] = count + amount;
		}

		// Takes the cards out of the inventory and out of every deck slot.
		public void RemoveCards(List<long> gids)
		{
			Cards.RemoveAll((c) => gids.Contains(c.B.nGid));
			foreach (CardDeckBrief deck in Decks)
			{
				for (int i = 0; i < deck.nGid.Count; ++i)
				{
					if (gids.Contains(deck.nGid[i]))
					{
						deck.nGid[i] = 0;
					}
				}
			}
		}
	}

	public class World
	{
		public const int ServerVersion = Protocol.Define.RPGMServer.ProtocolVersion;
		public const int StartGold = 3000;
		public const int StartRune = 50;
		public const int StartInventory = Protocol.Define.Inventory.Max.Expansion0;
		public const int InventoryStep = Protocol.Define.Inventory.Max.Expansion1 - Protocol.Define.Inventory.Max.Expansion0;
		public const int FirstGid = 100000;

		public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
		public Dictionary<int, GameUser> Users = new Dictionary<int, GameUser>();
		public Dictionary<int, GameUser> Tokens = new Dictionary<int, GameUser>();
		public Dictionary<string, int[]> CouponBook = new Dictionary<string, int[]>();
		public CardList CardList;
		public Random Random = new Random(4580);
		int mNextGameId = 1;
		int mNextToken = 7001;
		long mNextGid = FirstGid;

		public World(string dataPath)
		{
			string tables = Path.Combine(dataPath, "StreamingAssets", "XmlData");
			if (Directory.Exists(tables))
			{
				DatabaseHelper.LoadDatabase(tables);
			}
			CardList = new CardList(Path.Combine(dataPath, "StreamingAssets", "CardList.bytes"));

			// coupon -> type, gold, rune, premium tickets, card pack shop id (-1 none)
			CouponBook["RPGM-WELCOME"] = new int[] { Protocol.Define.Coupon.Type.A, 1000, 10, 1, 0 };
			CouponBook["RPGM-PACK"] = new int[] { Protocol.Define.Coupon.Type.B, 0, 0, 0, 2 };

			for (int i = 0; i < Protocol.Define.League.Member.Min; ++i)
			{
				CreateBot("Rival" + (i + 1), Protocol.Define.League.User.MinRating + i * 60);
			}
		}

		public static long Now
		{
			get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
		}

		public Account CreateAccount(string device)
		{
			Account account = new Account();
			account.Guid = System.Guid.NewGuid().ToString();
			account.Device = device;
			Accounts[account.Guid] = account;
			return account;
		}

		public Account FindAccount(string guid)
		{
			Account account;
			return guid != null && Accounts.TryGetValue(guid, out account) ? account : null;
		}

		public int NewToken(GameUser user)
		{
			int token = mNextToken++;
			Tokens[token] = user;
			return token;
		}

		public GameUser FindNickName(string nickName)
		{
			foreach (GameUser user in Users.Values)
			{
				if (string.Equals(user.NickName, nickName, StringComparison.OrdinalIgnoreCase))
				{
					return user;
				}
			}
			return null;
		}

		// A new game user: gold, rune, tickets, the basic deck case holding five common cards.
		public GameUser CreateUser(string nickName)
		{
			GameUser user = new GameUser();
			user.GameId = mNextGameId++;
			user.NickName = nickName;
			user.Gold = StartGold;
			user.Rune = StartRune;
			user.NormalTicket = Protocol.Define.Ticket.Limit.Normal / 2;
			user.PremiumTicket = 3;
			user.RegenTick = Now;
			user.InventoryMax = StartInventory;
			user.Config = new ConfigBrief { bMainTheme = ConfigDefault.MainTheme != 0, bEffectAudio = ConfigDefault.EffectAudio != 0, nChatting = ConfigDefault.Chatting, nChallenge = ConfigDefault.Challenge };
			CardDeckBrief deck = NewDeck(user, (int)DataShopItem.eShopItemIds.SHOPITEM_BASIC_DECK);
			List<CardList.Entry> commons = PlayerCards(0);
			for (int i = 0; i < 5 && i < commons.Count; ++i)
			{
				deck.nGid[i] = NewCard(user, commons[i].Code).B.nGid;
			}
			user.CurrentDeckId = deck.nDeckId;
			Users[user.GameId] = user;
			return user;
		}

		void CreateBot(string nickName, int rating)
		{
			GameUser bot = CreateUser(nickName);
			bot.Rating = rating;
			foreach (Card card in bot.Cards)
			{
				card.Data = DrawCard(Math.Min(4, (rating - 1000) / 200)) ?? card.Data;
				card.B.szCode = card.Data.Code;
				card.B.nLevel = card.B.nSkillPoint = 1 + (rating - 1000) / 100;
			}
		}

		public CardDeckBrief NewDeck(GameUser user, int shopId)
		{
			int id = 1;
			while (user.DeckIndex(id) >= 0)
			{
				++id;
			}
			CardDeckBrief deck = new CardDeckBrief { nDeckId = id, nDeckType = shopId, nDisposition = 0, szDeckName = "DECK" + id, nGid = new List<long>(new long[CardDeckBrief.nGidLen]) };
			user.Decks.Add(deck);
			return deck;
		}

		public Card NewCard(GameUser user, string code)
		{
			Card card = new Card();
			card.Data = CardList.Find(code);
			card.B = NewBrief(mNextGid++, code, 1);
			card.B.nRandomSkillIndex = Random.Next(8);
			user.Cards.Add(card);
			return card;
		}

		public static CardBrief NewBrief(long gid, string code, int level)
		{
			CardBrief brief = new CardBrief();
			brief.nGid = gid;
			brief.szCode = code;
			brief.nLevel = level;
			brief.nSkillPoint = level;
			brief.nNormalSkillLevel = new List<int>(new int[CardBrief.nNormalSkillLevelLen]);
			brief.nItemId = new List<int> { Protocol.Define.Card.ItemEmpty, Protocol.Define.Card.ItemEmpty, Protocol.Define.Card.ItemEmpty };
			brief.nItemParameter = new List<int>(new int[CardBrief.nItemParameterLen]);
			return brief;
		}

		public List<CardList.Entry> PlayerCards(int rarity)
		{
			return CardList.Entries.FindAll((e) => e.Rarity == rarity && e.Playable);
		}

		// A card of the rarity, or of the nearest lower rarity the card list has.
		public CardList.Entry DrawCard(int rarity)
		{
			for (int r = rarity; r >= 0; --r)
			{
				List<CardList.Entry> entries = PlayerCards(r);
				if (entries.Count > 0)
				{
					return entries[Random.Next(entries.Count)];
				}
			}
			return null;
		}

		// Index drawn with the weights.
		public int Weighted(IList<int> weights)
		{
			int total = 0;
			foreach (int w in weights)
			{
				total += w;
			}
			int roll = Random.Next(Math.Max(1, total));
			for (int i = 0; i < weights.Count; ++i)
			{
				roll -= weights[i];
				if (roll < 0)
				{
					return i;
				}
			}
			return 0;
		}

		public static int Price(DataShopItem item)
		{
			return item.GetRune() * (100 - item.GetDiscount()) / 100;
		}

		public static int Price(DataShopCard pack)
		{
			return pack.GetRune() * (100 - pack.GetDiscount()) / 100;
		}
	}
}
