using System;
using System.Collections.Generic;
using System.IO;
using RPGM.UI;
using StandIn;
using UnityEngine;
using Xunit;
using static RPGM.Tests.StartTests;

namespace RPGM.Tests
{
	// The card jobs from the start (Player) against the stand-in server, on the deck screens the main menu opens: deck
	// edit, save, choice and rename, selling and trading, and on the card back skills, exp x2, level 11, item slots and upgrades
	// back. A card back for changes is opened only by the result screen's card slots after a battle: these open it as they
	// do (SceneManager.OnCardClick), the exp up by a battle's result screen itself. What a job needs beyond a new guest's
	// start (a second deck case, jokers, ...) the server's world is given while the game is closed, and the device starts again.
	[Collection("Engine")]
	public class CardJobTests : IClassFixture<DataFixture>, IDisposable
	{
		const string DECK_LIST = "MainScene/DeckSelectScene/DeckList/UIGrid/CardDeck_GameObject";
		const string RENAME = "MainScene/DeckSelectScene/Obj_Popup/Name/";
		const string GRID = "MainScene/DeckScene/Inventory/subcardpanel/Grid";
		const string FILTER = "MainScene/DeckScene/Inventory/Filter_Rarity";		// all, the five rarities, jokers, tickets, card packs
		internal const string SLOT = "MainScene/DeckScene/MainDeck/Panel_deck/Grid/subcard";

		/// <summary>
		/// The game quits before the engine is reset; Close runs the frame that closes its
		/// connection.
		/// </summary>
		public void Dispose()
		{
			Close();
			EngineHost.Reset();
		}

		[Fact]
		public void ADeckEditedAndSavedIsTheServersAndTheChosenDeckIsRenamedWithItsBadWordsFiltered()
		{
			GameUser user = NewGuest("Decker");
			// The server's world is changed only while the game is closed. The client reads it
			// when it starts again.
			Close();
			// The second deck case gives DECK2, which the deck list and the rename below use.
			sServer.World.NewDeck(user, (int)DataShopItem.eShopItemIds.SHOPITEM_DECK_ALL_LIGHT);		// a deck case bought
			Start(user);

			Input("click MainScene/MainMenu/04_Deck");
			Until(() => Label("MainScene/DeckScene/Label_DeckName") == "DECK1");
			Card card = null;		// the welcome message's card, not in the deck
			// The card must be both known to the user and shown in the inventory grid.
			Until(() => (card = user.Cards.Find((c) => !user.Decks[0].nGid.Contains(c.B.nGid))) != null && Item(card.B.nGid) != null);
			long spare = card.B.nGid, first = user.Decks[0].nGid[0];
			Input("drag " + Item(spare) + " " + SLOT + "0", "drag " + Item(first) + " " + SLOT + "1");	// the spare card in, the first one a slot on
			// The disposition moved right is stored as 1, beside the two slot changes.
			Input("send MainScene/DeckScene OnDispositionRight", "send MainScene/DeckScene OnClickDeckSave");
			Until(() => Label("Popup/Obj_Popup/Dialog/Label_Title") == RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_SAVE_DECK"));
			Input("send Popup OnClickOK");
			Until(() => user.Decks[0].nDisposition == 1 && user.Decks[0].nGid[0] == spare && user.Decks[0].nGid[1] == first);

			Close();
			Start(user);			// the deck list of the game started again shows them
			Input("click MainScene/MainMenu/04_Deck");
			Until(() => Label("MainScene/DeckScene/Label_DeckName") == "DECK1");
			Input("click MainScene/DeckScene/Button_DeckSelect");
			Until(() => GameObject.Find(DECK_LIST + "2") != null);
			// The first deck's two job icons follow its saved order: the spare card, then the
			// former first card.
			Assert.Equal(JobIcon(spare), GameObject.Find(DECK_LIST + "1/JobIcon/JobIcon1").GetComponent<UISprite>().spriteName);
			Assert.Equal(JobIcon(first), GameObject.Find(DECK_LIST + "1/JobIcon/JobIcon2").GetComponent<UISprite>().spriteName);
			Input("send MainScene/DeckSelectScene OnClickDeckList " + DECK_LIST + "2");
			Until(() => Label("MainScene/DeckSelectScene/DeckPick/Deck Name") == "DECK2");
			Input("send MainScene/DeckSelectScene OnClickEditDeckName " + DECK_LIST + "2/DeckName",
				"input " + RENAME + "Label_DeckName damn deck",
				"send MainScene/DeckSelectScene OnClickConfirmChangeDeckName " + RENAME + "Button_Confirm");
			// The bad word is starred both on the server and in the deck list: "damn deck" becomes
			// "**** deck".
			Until(() => user.Decks[1].szDeckName == "**** deck" && Label(DECK_LIST + "2/DeckName") == "**** deck");

			Input("click MainScene/DeckSelectScene/Button_DeckEdit");
			Until(() => Label("MainScene/DeckScene/Label_DeckName") == "**** deck");
		}

		[Fact]
		public void SoldCardsBringGoldAndSixTradedCardsAPremiumCardPackAndLeaveTheInventory()
		{
			GameUser user = NewGuest("Seller");
			Close();
			user.InventoryMax = Protocol.Define.Inventory.Max.Expansion3;		// the inventory expanded: trading opens
			List<long> commons = new List<long>();
			for (int i = 0; i < 6; i++)
				commons.Add(sServer.World.NewCard(user, user.Cards[0].B.szCode).B.nGid);
			long rare = sServer.World.NewCard(user, sServer.World.PlayerCards(1)[0].Code).B.nGid;
			Start(user);
			long gold = user.Gold;

			Input("click MainScene/MainMenu/04_Deck");
			Until(() => Item(rare) != null);
			Input("click MainScene/DeckScene/Button_Cardsell", "send MainScene/DeckScene OnCallCardSellMenu", "send " + Item(rare) + " OnAddForSell");
			// The rare card sells for 30 gold.
			Assert.Equal("30", Label("MainScene/DeckScene/Label_TotalCardSellPrice"));
			Input("send MainScene/DeckScene OnCardSell");
			Until(() => user.Gold == gold + 30 && Label("MainScene/GoldLabel") == user.Gold.ToString() && Item(rare) == null);
			Assert.Null(user.FindCard(rare));

			Input("send Popup OnClickOK", "click MainScene/CardSellObj/Button_Close", "click MainScene/DeckScene/Button_Card_Trade",
				"send MainScene/DeckScene OnCallCardTradeMenu");
			// The trade menu opens on the common filter alone.
			Until(() => GameObject.Find(FILTER + "1/Selected") != null && GameObject.Find(FILTER + "0/Selected") == null);		// commons shown
			foreach (long gid in commons)
				Input("send " + Item(gid) + " OnAddForSell");
			Input("send MainScene/DeckScene OnCardTrade");
			int pack = (int)DataShopCard.eShopCardIds.SHOPCARD_PREMIUM_SINGLE;
			Until(() => user.CardPacks.ContainsKey(pack) && commons.TrueForAll((gid) => Item(gid) == null) && PlayerPawn.Instance.GetSpecialCardNum(pack) == 1);
			Assert.True(commons.TrueForAll((gid) => user.FindCard(gid) == null));
			// The card pack filter is selected and the grid's first item is the pack.
			Input("click MainScene/CardTradeObj/Button_Close", "send MainScene/DeckScene OnSortRarityCardPack");
			Until(() => GameObject.Find(FILTER + "8/Selected") != null
				&& GameObject.Find(GRID + "/subcard_0")?.GetComponent<RPGMDragDropItem>().itemType == DeckEditScene.EDeckEditorItemType.CardPack);
		}

		const string BACK = "CardBackObj/BaseCardBack/CardBack/CardPopup/CardBackPanel";
		const string UPGRADE = BACK + "/UpGradeGroup";
		const string SUB_SLOT = "Result/resultScene/Graph1Back_GameObject/SubDeck/Panel_deck/Grid/subcard0";

		[Fact]
		public void SkillsExpBoostLevel11AndItemSlotsBoughtOnACardBackAreTheServersAndShown()
		{
			GameUser user = NewGuest("Carder");
			Close();
			Card card = user.Cards[0];
			Card veteran = user.Cards[1];
			// Maximum level with as many skill points, which is needed for the level 11 purchase.
			veteran.B.nLevel = veteran.B.nSkillPoint = Protocol.Define.Card.MaxLevel;
			user.Rune = 100;
			Start(user);
			Input("click MainScene/MainMenu/04_Deck");

			Show(card);
			// The card's one skill point is spent on its first skill; the reset gives it back.
			Input("send " + BACK + " OnSkillButton1", "send " + BACK + " OnPopup_Confirm");
			Until(() => card.B.nNormalSkillLevel[0] == 1 && Label(BACK + "/SkillPointLabel") == Points(0));
			Input("send " + BACK + " OnResetClick");
			Confirm("STR_POPUP_TITL_RESET_SKILL");
			Until(() => card.B.nNormalSkillLevel[0] == 0 && Label(BACK + "/SkillPointLabel") == Points(1));
			Input("send " + BACK + " OnExp2xClick");
			Confirm("STR_POPUP_TITL_BUY");
			Until(() => card.B.bExpBoost && GameObject.Find(BACK + "/BaseCardObj/Exp2xButton/Button_On") != null);

			Show(veteran);
			Input("send " + BACK + " OnLevel11Click");
			Until(() => veteran.B.nLevel == Protocol.Define.Card.Level11 && Label(BACK + "/LevelLabel") == "11Lv");
			// The first click on the slot buys it and the second selects it.
			Input("send " + BACK + "/ItemSlotObj OnItemSlotClick " + BACK + "/ItemSlotObj/Obj_ItemSlot2");
			Confirm("STR_POPUP_TITL_BUY");
			Until(() => veteran.B.nItemSlotExpansionCount == 1
				&& Label(BACK + "/ItemSlotObj/Obj_ItemSlot2/Label_ItemSlot") == RPGMLocalization.instance.Get((int)LOCALIZE_TYPE.OPTION, "STR_TEXT_ITMESLOT"));
			Input("send " + BACK + "/ItemSlotObj OnItemSlotClick " + BACK + "/ItemSlotObj/Obj_ItemSlot2");
			Until(() => veteran.B.nItemSlotNumber == 1 && GameObject.Find(BACK + "/ItemSlotObj/Obj_ItemSlot2/OnSelect") != null);
			// Three rune costs are paid from the 100 set above, leaving 27.
			Assert.Equal((100 - 3 - 50 - 20).ToString(), Label("MainScene/RuneLabel"));
		}

		[Fact]
		public void StatRandomSkillAndGradeJokersAndAFedCardUpgradeTheCardOnItsCardBack()
		{
			GameUser user = ShopJobTests.Login("Upgrader");
			Close();
			Card card = user.Cards[0];
			long food = user.Decks[0].nGid[1];		// a card of the deck
			int[] jokers = { Protocol.Define.JokerCard.Type.StatStr, Protocol.Define.JokerCard.Type.Phase1, Protocol.Define.JokerCard.Type.GradeCommon };
			foreach (int joker in jokers)
				GameUser.Add(user.Jokers, joker, 2);		// a joker upgrade takes the joker and one more of its type
			// The random skill index is kept to see the skill joker change it.
			int skill = card.B.nRandomSkillIndex;
			Start(user);
			Input("click MainScene/MainMenu/04_Deck");
			Show(card);

			string[] tabs = { "OnStatClick", "OnSkillClick", "OnGradeClick" };
			for (int i = 0; i < tabs.Length; i++)
			{
				Input("send " + UPGRADE + " " + tabs[i]);
				Until(() => GameObject.Find(UPGRADE + "/SubMixCard/ListItemBox/CardListGrid/Cardfreb(Clone)") != null);
				Input("send " + UPGRADE + "/SubMixCard/ListItemBox/CardListGrid/Cardfreb(Clone) OnAdd", "send " + UPGRADE + "/SubMixCard OnUpGrade");
				// Each upgrade leaves fewer than the two jokers of its type, and the client's
				// count matches the server's.
				Until(() => user.JokerCount(jokers[i]) < 2 && PlayerPawn.Instance.GetSpecialCardNum(jokers[i]) == user.JokerCount(jokers[i]));
			}
			Assert.InRange(card.B.nStr, 1, 5);
			Assert.NotEqual(skill, card.B.nRandomSkillIndex);
			Until(() => Label(BACK + "/BaseCardObj/CardBase/Obj_Level/Label_Level_02Silver") == "1");		// the card of the next grade

			// after a floor, the result screen's card back: the card dragged from its red slot into a sub deck slot, which opens it
			Input("send " + BACK + " OnExit");
			BattleJobTests.OpenFloors();
			BattleJobTests.EnterFloor("SlotPrefab0", " 1F");
			BattleJobTests.Play(() => GameObject.Find("Result/resultScene/OutCome0/Win") != null);
			// Checkbox1 shows the deck. The card is dragged from red slot 0 into the sub deck
			// slot, and the click opens its card back.
			Input("click Result/resultScene/GraphRadioButton/Checkbox1", "drag Result/resultScene/RedPlayerSlot0 " + SUB_SLOT, "click " + SUB_SLOT);
			Input("send " + UPGRADE + " OnExpClick");
			Until(() => ListItem(food) != null);
			// The list object is kept; a saved deck replaces it with a new one.
			List<long> deck = user.Decks[0].nGid;
			Input("send " + ListItem(food) + " OnAdd", "send " + UPGRADE + " OnExpUp");
			Until(() => card.B.nLevel == 2 && user.FindCard(food) == null && Label(BACK + "/LevelLabel") == "2Lv" && ListItem(food) == null);
			Until(() => user.Decks[0].nGid != deck);		// the deck the client saves after the feed, still naming the fed card, is stored
			// Slots 0 and 1 are emptied (slot 1 held the fed card), and the card sits at index 5.
			Assert.Equal(new long[] { 0, 0, card.B.nGid }, new long[] { user.Decks[0].nGid[0], user.Decks[0].nGid[1], user.Decks[0].nGid[5] });
			Assert.Null(GameObject.Find("Popup/Obj_Popup"));
		}

		// The card's card back, as the result screen's card slots show it.
		static void Show(Card card)
		{
			// The same call and flags as the result screen's card slots. The label then waits for
			// the card's own level.
			SceneManager.Instance.OnCardClick(PlayerPawn.Instance.GetOwnedPlayerCardByGID(card.B.nGid), false, false);
			Until(() => Label(BACK + "/LevelLabel") == card.B.nLevel + "Lv");
		}

		static string Points(int points)
		{
			return string.Format(RPGMLocalization.instance.Get(9, "STR_CardInformation_Points"), points);
		}

		// The popup with the title is confirmed.
		static void Confirm(string title)
		{
			Until(() => Label("Popup/Obj_Popup/Dialog/Label_Title") == RPGMLocalization.instance.Get(0, title));
			Input("send Popup OnClickOK");
		}

		// The exp tab's list item of the card, by its place in the list.
		static string ListItem(long gid)
		{
			// The list items share one name, so each is addressed by "#" and its 1-based place. A
			// card not listed gives null.
			Transform grid = GameObject.Find(UPGRADE + "/ListItemBox/CardListGrid").transform;
			for (int i = 0; i < grid.childCount; i++)
				if (grid.GetChild(i).GetComponent<RPGMListItem>().GID == gid.ToString())
					return UPGRADE + "/ListItemBox/CardListGrid/Cardfreb(Clone)#" + (i + 1);
			return null;
		}

		// The deck list's icon of the card: its job's, of its grade.
		static string JobIcon(long gid)
		{
			PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(gid);
			// The icon's number is the rarity plus one; rarity 0 gives the job icon name with "1".
			return DatabaseManager.Instance.GetDataCardJobByUID(card.GetJobGroup()).GetJobIconName() + (card.GetRarity() + 1);
		}

		// The deck screen's inventory item that shows the card.
		internal static string Item(long gid)
		{
			// Inactive grid items are skipped, since they show no card.
			foreach (Transform item in GameObject.Find(GRID).transform)
				if (item.gameObject.activeSelf && item.GetComponent<RPGMDragDropItem>().itemId == gid)
					return GRID + "/" + item.name;
			return null;
		}

		// A new device: touch to start, guest, the nickname; the main menu shows it.
		static GameUser NewGuest(string nickName)
		{
			// Without the stored session the device is new and signs up as a guest.
			File.Delete(FileUtility.GetStreamFilePathUserData() + "session.dat");
			Player.Boot();
			TouchToStart();
			Input("send Popup OnCloseNotice2", "send Popup OnSelectAuthGuest");
			Until(() => GameObject.Find("Popup/Obj_Popup/Dialog/Input") != null);
			Input("input Popup/Obj_Popup/Dialog/Input " + nickName, "send Popup OnClickOK");
			Until(() => Label("MainScene/MainTopUIObj/Info/Label_Nick") == nickName);
			GameUser user = sServer.World.FindNickName(nickName);
			Loaded(user);
			return user;
		}

		// The device starts again as its guest: the main menu with what the server holds now.
		internal static void Start(GameUser user)
		{
			Player.Boot();
			TouchToStart();
			Input("send Popup OnSelectAuthGuest");
			Loaded(user);
		}

		// The game user, cards and decks have come.
		static void Loaded(GameUser user)
		{
			// The server time, every card and the last deck must all be in before the menu is
			// used.
			Until(() => PlayerPawn.Instance.ServerDateTickTime > 0 && PlayerPawn.Instance.GetOwnedPlayerList().Count >= user.Cards.Count
				&& PlayerPawn.Instance.IndexOfDeck(user.Decks[user.Decks.Count - 1].nDeckId) >= 0);
		}

		static void TouchToStart()
		{
			Until(() => Label("Intro/IntroScene/LogoObject/DownLoad/Label_Loading") == string.Format(RPGMLocalization.instance.Get(0, "STR_DOWNLOAD_ASSET_COMPLETE"), 0));
			// The intro is clicked again each frame until it has gone.
			Until(() => { Player.Run("click Intro/IntroScene", TextWriter.Null); return GameObject.Find("Intro") == null; });
			Until(() => GameObject.Find("Popup/Obj_SelectAuthType") != null);
		}

		// The game quits (its connection closes).
		internal static void Close()
		{
			Application.Quit();
			EngineHost.Frame(0.1f);
		}
	}
}
