using System;
using System.IO;
using RPGM.UI;
using StandIn;
using UnityEngine;
using Xunit;
using static RPGM.Tests.StartTests;

namespace RPGM.Tests
{
	// The shop and the in-app purchase from the Player against the stand-in server: a new guest past the tutorial
	// opens the shop and buys.
	[Collection("Engine")]
	public class ShopJobTests : IClassFixture<DataFixture>, IDisposable
	{
		/// <summary>
		/// Each test ends by quitting the Player, stepping one 0.1 s frame and resetting the engine
		/// host, so the next test's Player.Boot starts on a fresh engine.
		/// </summary>
		public void Dispose()
		{
			Application.Quit();
			EngineHost.Frame(0.1f);
			EngineHost.Reset();
		}

		// A new device signs in as a guest with the nickname and skips the tutorial; the server's user.
		internal static GameUser Login(string nickName)
		{
			// Reading sServer runs StartTests' static constructor first, which starts the server
			// and sets RPGM_CDN before the Player boots.
			World world = sServer.World;		// the server up and the client pointed at it first
			// Without session.dat the device is new, so the auth-type popup comes instead of a
			// saved session.
			File.Delete(FileUtility.GetStreamFilePathUserData() + "session.dat");
			Player.Boot();
			Until(() => Label("Intro/IntroScene/LogoObject/DownLoad/Label_Loading") == string.Format(RPGMLocalization.instance.Get(0, "STR_DOWNLOAD_ASSET_COMPLETE"), 0));
			// The click is sent again on every check until the intro is gone, not once.
			Until(() => { Player.Run("click Intro/IntroScene", TextWriter.Null); return GameObject.Find("Intro") == null; });
			Until(() => GameObject.Find("Popup/Obj_SelectAuthType") != null);
			Input("send Popup OnCloseNotice2", "send Popup OnSelectAuthGuest");
			Until(() => GameObject.Find("Popup/Obj_Popup/Dialog/Input") != null);
			Input("input Popup/Obj_Popup/Dialog/Input " + nickName, "send Popup OnClickOK");
			// The gold of 5000 shows the welcome grant has arrived; the shop's sums below start
			// from it.
			Until(() => Label("MainScene/MainTopUIObj/Info/Label_Nick") == nickName && Label("MainScene/GoldLabel") == "5000");
			Input("send Popup ForceFinishTutorial");
			lock (world)
			{
				return world.FindNickName(nickName);
			}
		}

		// The shop's tab, then its goods at a place in the list, bought.
		internal static void Buy(string tab, int item)
		{
			// The tab is chosen before the grid item, since the item index is a place in that
			// tab's list.
			Input("click MainScene/ShopScene/Obj_ItemRadioButton/" + tab, "send MainScene/ShopScene OnItemRadioBtnClick",
				"click MainScene/ShopScene/CardListGrid/GridItem" + item, "send MainScene/ShopScene OnBuyItemPopupOpen", "send MainScene/ShopScene OnBuyItem");
		}

		[Fact]
		public void ThePlayerBuysACardPackForGoldAndATicketForRuneAJokerWithTooLittleRuneIsRefusedAndAFullInventoryIsExpandedAsItsRowSays()
		{
			GameUser user = Login("Shopper");
			Input("click MainScene/MainMenu/05_Shop");
			Until(() => GameObject.Find("MainScene/ShopScene") != null && GameObject.Find("MainScene/MainMenu/ShopNewMark") == null);

			Buy("CheckBox_Card", 0);		// a single card pack, 1000 gold
			Until(() => Label("MainScene/GoldLabel") == "4000" && GameObject.Find("Popup/Obj_Card/Obj_GetItemPopup") != null);
			Input("send MainScene/ShopScene OnCardConfirmClick");
			Buy("CheckBox_Item", 6);		// a normal ticket, 10 rune
			// Rune starts at 50 and the ticket costs 10, so 50 - 10 = 40; the tickets go from 50
			// to 51.
			Until(() => Label("MainScene/RuneLabel") == "40" && Label("MainScene/TicketLabel") == "51");
			Transform list = GameObject.Find("MainScene/ShopScene/CardListGrid").transform;
			for (int i = 0; i < list.childCount; i++)
				Assert.NotEqual(9000, list.GetChild(i).GetComponent<RPGMGridItem>().itemType);		// rune is bought in the rune popup
			Buy("CheckBox_Card", 3);		// a joker, 50 rune
			// With 40 rune left the 50-rune joker is refused, so the recharge prompt shows and
			// nothing is charged.
			Until(() => Label("Popup/Obj_Popup/Dialog/Label_Message") == RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_RECHARGE_RUNE"));

			lock (sServer.World)
			{
				Assert.Equal(new long[] { 4000, 40, 51 }, new long[] { user.Gold, user.Rune, user.NormalTicket });
				Assert.Equal(7, user.Cards.Count);		// five to start, the welcome card, the pack's
				Assert.Empty(user.Jokers);
			}

			// the inventory full: a pack asks for the expansion that its shop row tells, which is granted and then the pack bought
			CardJobTests.Close();
			// The inventory is filled on the server with copies of the first card's code; a full
			// one gets none.
			while (user.Cards.Count < user.InventoryMax)
				sServer.World.NewCard(user, user.Cards[0].B.szCode);
			CardJobTests.Start(user);
			DataShopItem expansion = DataShopItem.GetByID((int)DataShopItem.eShopItemIds.SHOPITEM_EXPANSION_1);
			// Taken before the purchase, since InventoryMax grows once the expansion is granted.
			int max = user.InventoryMax;
			Input("send SceneManager TriggerMenu_Shop");
			Until(() => GameObject.Find("MainScene/ShopScene") != null);
			Buy("CheckBox_Card", 0);
			// With max 30 and an expansion value of 5 the arguments would be 30, 30, 31, 35 and
			// the expansion's rune.
			Until(() => Label("Popup/Obj_Popup/Dialog/Label_Message") == string.Format(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_INVEN_EXTEND"),
				max, max, max + 1, max + expansion.GetValue(), expansion.GetRune()));
			Input("send Popup OnClickOK");
			// Gold is 4000 less the pack's 1000; rune drops from 40 to 30 for the expansion.
			Until(() => Label("MainScene/GoldLabel") == "3000" && Label("MainScene/RuneLabel") == "30");
			Assert.Equal(new int[] { max + expansion.GetValue(), max + expansion.GetValue(), max + 1 },
				new int[] { user.InventoryMax, PlayerPawn.Instance.MaxInventoryCount, user.Cards.Count });
		}

		[Fact]
		public void RuneBoughtInAppIsNotPaidAndGrantsNothingWhileGoldForRuneIs()
		{
			GameUser user = Login("Spender");
			// The in-app rune request goes first, so by the time the gold answer shows, its answer
			// has come too.
			Input("send Popup ShowBuyPopupRune", "send Popup OnBuyGold");		// 10 rune for $0.99, through the store
			Input("send Popup ShowBuyPopupGold", "send Popup OnBuyGold");		// 1000 gold for 10 rune, answered after it
			Until(() => Label("MainScene/GoldLabel") == "6000");

			// 40 is 50 less the 10 rune for the gold: the in-app purchase granted no rune.
			Assert.Equal("40", Label("MainScene/RuneLabel"));
			lock (sServer.World)
			{
				Assert.Equal(40, user.Rune);
			}
		}
	}
}
