// Stand-in game server: the shop (DataShopItem, DataShopCard, DataPackage rows), paid in rune or gold; in-app goods stay unpaid.
using System;
using System.Collections.Generic;
using Protocol;
using Protocol.Define;
using ErrorCode = Protocol.Define.Error;
using ItemType = Protocol.Define.Shop.ItemType;

namespace StandIn
{
	public partial class GameSession
	{
		// The shop row of the id if it is on sale and of the item type.
		static DataShopItem ShopRow(int shopId, int itemType)
		{
			DataShopItem item = DataShopItem.GetByID(shopId);
			return item != null && item.GetOnSale() && item.GetItemType() == itemType ? item : null;
		}

		// The item type of a shop row (kinds the protocol's Shop.ItemType does not number as the tables do).
		static int KindOf(DataShopItem.eShopItemIds row)
		{
			DataShopItem item = DataShopItem.GetByID((int)row);
			return item == null ? -1 : (int)item.GetItemType();
		}

		// Takes the row's rune price (its discount off), or answers the command with the refusal.
		bool PayRune(GameUser user, DataShopItem item)
		{
			int count;
			user.ItemBuys.TryGetValue((int)item.GetID(), out count);
			if (item.GetLimit() > 0 && count >= item.GetLimit())
			{
				Error(ErrorCode.NotSellingItem);
				return false;
			}
			if (item.GetCash() > 0 || user.Rune < World.Price(item))
			{
				Error(item.GetCash() > 0 ? ErrorCode.Invalid_State : ErrorCode.NotEnough_Rune);
				return false;
			}
			user.Rune -= World.Price(item);
			user.ItemBuys[(int)item.GetID()] = count + 1;
			Progress(user, QuestShopBuy, 0);
			return true;
		}

		// A card shop row bought: rune and gold prices, its purchase limit and the room in the inventory.
		DataShopCard BuyShopCard(GameUser user, int shopId, int itemType)
		{
			DataShopCard pack = DataShopCard.GetByID(shopId);
			int count;
			user.CardBuys.TryGetValue(shopId, out count);
			int rune = pack == null ? 0 : World.Price(pack);
			if (pack == null || !pack.GetOnSale() || pack.GetItemType() != itemType || (pack.GetLimit() > 0 && count >= pack.GetLimit()))
			{
				Error(ErrorCode.NotSellingItem);
				return null;
			}
			if (user.Rune < rune || user.Gold < pack.GetGold())
			{
				Error(user.Rune < rune ? ErrorCode.NotEnough_Rune : ErrorCode.NotEnough_Gold);
				return null;
			}
			if (user.Cards.Count + pack.GetNormalCard() > user.InventoryMax)
			{
				Error(ErrorCode.NotEnough_Inventory);
				return null;
			}
			user.Rune -= rune;
			user.Gold -= pack.GetGold();
			user.CardBuys[shopId] = count + 1;
			Progress(user, QuestShopBuy, 0);
			return pack;
		}

		bool OnPktBuyCardPack(int nAccessToken, int nShopId)
		{
			GameUser user = User(nAccessToken);
			DataShopCard pack = user == null ? null : BuyShopCard(user, nShopId, ItemType.CardPack);
			if (pack == null)
			{
				return true;
			}
			return mSender.SendPktBuyCardPack(nShopId, World.Price(pack), pack.GetGold(), DrawPack(user, pack, null));
		}

		bool OnPktBuyJoker(int nAccessToken, int nShopId)
		{
			GameUser user = User(nAccessToken);
			DataShopCard pack = user == null ? null : BuyShopCard(user, nShopId, ItemType.JokerPack);
			if (pack == null)
			{
				return true;
			}
			List<JokerBrief> jokers = new List<JokerBrief>();
			DrawPack(user, pack, jokers);
			return mSender.SendPktBuyJoker(nShopId, World.Price(pack), pack.GetGold(), jokers);
		}

		// Tickets, x2 boosts and gold for rune; rune itself is an in-app good and is never paid here.
		bool OnPktBuyItem(int nAccessToken, int nShopId, string szOrderId)
		{
			GameUser user = User(nAccessToken);
			DataShopItem item = DataShopItem.GetByID(nShopId);
			if (user == null)
			{
				return true;
			}
			int type = item == null || !item.GetOnSale() ? 0 : (int)item.GetItemType();
			bool sold = type == ItemType.NormalTicket || type == ItemType.PremiumTicket || type == ItemType.Gold || type == ItemType.Rune;
			if (!sold && (type < ItemType.Battle2x || type > ItemType.Full2x))
			{
				return Error(ErrorCode.NotSellingItem);
			}
			if (!PayRune(user, item))
			{
				return true;
			}
			GrantItem(user, item);
			return mSender.SendPktBuyItem(nShopId, World.Price(item));
		}

		void GrantItem(GameUser user, DataShopItem item)
		{
			int value = item.GetValue();
			switch ((int)item.GetItemType())
			{
				case ItemType.NormalTicket: user.NormalTicket += value; break;
				case ItemType.PremiumTicket: user.PremiumTicket += value; break;
				case ItemType.Gold: user.Gold += value; break;
				case ItemType.Rune: user.Rune += value; break;
				case ItemType.Battle2x: user.Speed2xTick = Extend(user.Speed2xTick, value); break;
				case ItemType.Gold2x: user.Gold2xTick = Extend(user.Gold2xTick, value); break;
				case ItemType.Exp2x: user.Exp2xTick = Extend(user.Exp2xTick, value); break;
				case ItemType.Full2x:
					user.Speed2xTick = Extend(user.Speed2xTick, value);
					user.Gold2xTick = Extend(user.Gold2xTick, value);
					user.Exp2xTick = Extend(user.Exp2xTick, value);
					break;
			}
		}

		bool OnPktBuyDeckCase(int nAccessToken, int nShopId)
		{
			GameUser user = User(nAccessToken);
			DataShopItem item = ShopRow(nShopId, ItemType.DeckCase);
			if (user == null)
			{
				return true;
			}
			if (item == null)
			{
				return Error(ErrorCode.NotSellingItem);
			}
			return !PayRune(user, item) || mSender.SendPktBuyDeckCase(mWorld.NewDeck(user, nShopId), World.Price(item));
		}

		// 25 more cards, priced by the shop rows 31.. in the order of the expansions.
		bool OnPktExtendInventory(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			int expansion = (user.InventoryMax - World.StartInventory) / World.InventoryStep;
			DataShopItem item = DataShopItem.GetByID((int)DataShopItem.eShopItemIds.SHOPITEM_EXPANSION_1 + expansion);
			if (user.InventoryMax >= Protocol.Define.Inventory.Max.Expansion11 || item == null)
			{
				return Error(ErrorCode.Already_InventoryMax);
			}
			if (!PayRune(user, item))
			{
				return true;
			}
			user.InventoryMax += World.InventoryStep;
			return mSender.SendPktExtendInventory(World.Price(item), user.InventoryMax);
		}

		// Packages with an in-app order: the order is never paid.
		bool OnPktBuyPackage(int nAccessToken, int nShopId, string szOrderId)
		{
			return User(nAccessToken) == null || Error(ErrorCode.Invalid_State);
		}

		// A package for rune: each of its DataPackage items granted and told (a deck case with its new deck id).
		bool OnPktBuyPackageRune(int nAccessToken, int nShopId)
		{
			GameUser user = User(nAccessToken);
			DataShopItem item = ShopRow(nShopId, ItemType.Package);
			DataPackage package = item == null ? null : DataPackage.GetByID(item.GetValue());
			if (user == null)
			{
				return true;
			}
			if (package == null || item.GetRune() == 0)
			{
				return Error(ErrorCode.NotSellingItem);
			}
			if (!PayRune(user, item))
			{
				return true;
			}
			List<PackageBrief> briefs = new List<PackageBrief>();
			for (int i = 0; i < package.GetItemTypeCount(); ++i)
			{
				int type = package.GetItemType(i);
				int id = package.GetItemId(i);
				int value = package.GetItemValue(i);
				if (type == ItemType.CardPack || type == ItemType.JokerPack)
				{
					GameUser.Add(user.CardPacks, id, value);
					briefs.Add(new PackageBrief { nType = type, nShopId = id, nValue = value });
					continue;
				}
				for (int n = 0; n < value; ++n)
				{
					PackageBrief brief = new PackageBrief { nType = type, nShopId = id, nValue = 1 };
					if (type == ItemType.DeckCase)
					{
						brief.nData = mWorld.NewDeck(user, id).nDeckId;
					}
					else if (DataShopItem.GetByID(id) != null)
					{
						GrantItem(user, DataShopItem.GetByID(id));
					}
					briefs.Add(brief);
				}
			}
			return mSender.SendPktBuyPackageRune(nShopId, World.Price(item), briefs);
		}

		bool OnPktGetShopBuyBriefs(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			List<ShopBuyBrief> items = new List<ShopBuyBrief>();
			List<ShopBuyBrief> cards = new List<ShopBuyBrief>();
			foreach (KeyValuePair<int, int> buy in user.ItemBuys)
			{
				items.Add(new ShopBuyBrief { nShopId = buy.Key, nCount = buy.Value });
			}
			foreach (KeyValuePair<int, int> buy in user.CardBuys)
			{
				cards.Add(new ShopBuyBrief { nShopId = buy.Key, nCount = buy.Value });
			}
			return mSender.SendPktGetShopBuyBriefs(items, cards);
		}

		// The tutorial's packs for gold: its one card, or its eight (TutorialCardPack).
		bool OnPktTutorialBuyPack(int nAccessToken, int nType)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			if (nType != Protocol.Define.TutorialCardPack.Type.Single && nType != Protocol.Define.TutorialCardPack.Type.Silver)
			{
				return Error(ErrorCode.Invalid_Parameter);
			}
			bool single = nType == Protocol.Define.TutorialCardPack.Type.Single;
			int gold = single ? Protocol.Define.TutorialCardPack.SinglePack.Gold : Protocol.Define.TutorialCardPack.SilverPack.Gold;
			string[] codes = single ? new string[] { Protocol.Define.TutorialCardPack.SinglePack.CardCode } : new string[] {
				Protocol.Define.TutorialCardPack.SilverPack.CardCode1, Protocol.Define.TutorialCardPack.SilverPack.CardCode2,
				Protocol.Define.TutorialCardPack.SilverPack.CardCode3, Protocol.Define.TutorialCardPack.SilverPack.CardCode4,
				Protocol.Define.TutorialCardPack.SilverPack.CardCode5, Protocol.Define.TutorialCardPack.SilverPack.CardCode6,
				Protocol.Define.TutorialCardPack.SilverPack.CardCode7, Protocol.Define.TutorialCardPack.SilverPack.CardCode8 };
			if (user.Gold < gold)
			{
				return Error(ErrorCode.NotEnough_Gold);
			}
			if (user.Cards.Count + codes.Length > user.InventoryMax)
			{
				return Error(ErrorCode.NotEnough_Inventory);
			}
			user.Gold -= gold;
			List<CardBrief> cards = new List<CardBrief>();
			foreach (string code in codes)
			{
				cards.Add(mWorld.NewCard(user, code).B);
			}
			return mSender.SendPktTutorialBuyPack(nType, gold, cards);
		}
	}
}
