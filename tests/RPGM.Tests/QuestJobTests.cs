using System;
using RPGM.UI;
using StandIn;
using UnityEngine;
using Xunit;
using static RPGM.Tests.StartTests;

namespace RPGM.Tests
{
	// The quests from the Player against the stand-in server: a purchase completes the daily shopping quest, its popup
	// leads to it in the quest book, and the quest's and the book's rewards are taken once.
	[Collection("Engine")]
	public class QuestJobTests : IClassFixture<DataFixture>, IDisposable
	{
		const string Slot = "MainScene/questScene/Panel_QuestPage/UIGrid/SlotPrefab2";		// the daily book's third quest
		const string Book = "MainScene/questScene/Panel_QuestBookSelect/UIGrid/BookPrefab2";		// the daily book

		public void Dispose()
		{
			Application.Quit();
			EngineHost.Frame(0.1f);
			EngineHost.Reset();
		}

		[Fact]
		public void TheQuestPopupLeadsToTheQuestAndItsRewardAndTheBooksAreTakenOnce()
		{
			GameUser user = ShopJobTests.Login("Quester");
			lock (sServer.World)
			{
				foreach (int quest in new int[] { 2, 3, 5 })		// the other daily quests done (PvP, dungeon, challenge)
					user.Quests[quest] = new QuestState { Values = new int[] { 9, 0, 0 }, Done = true };
			}
			Input("send SceneManager TriggerMenu_Shop");
			Until(() => GameObject.Find("MainScene/ShopScene") != null);
			Input("click MainScene/ShopScene/Obj_ItemRadioButton/CheckBox_Card", "send MainScene/ShopScene OnItemRadioBtnClick",
				"click MainScene/ShopScene/CardListGrid/GridItem0", "send MainScene/ShopScene OnBuyItemPopupOpen", "send MainScene/ShopScene OnBuyItem");

			// The purchase completes the third daily quest, and its popup shows the reward of 500.
			Until(() => Label("Popup/Obj_Popup_Reward/Dialog/Obj_Reward/Label_Message") == "500");
			Input("send Popup OnClickOkQuestReward Popup/Obj_Popup_Reward/Dialog/Button_Reward", "send Popup HideQuestPopup");
			Until(() => GameObject.Find(Slot + "/Button_Reward") != null && GameObject.Find(Book + "/Button_Reward") != null);
			Assert.Equal(RPGMLocalization.instance.Get(5, "STR_QUEST_DAILY_03_TITLE"), Label(Slot + "/Label_QuestName"));

			Input("send MainScene/questScene OnClickGetQuestReward " + Slot + "/Button_Reward",
				"send MainScene/questScene OnClickGetQuestBookReward " + Book);
			// Both rewards are taken: the quest's and the book's.
			Until(() => Label("MainScene/GoldLabel") == "4500" && Label("MainScene/RuneLabel") == "60");
			Assert.Null(GameObject.Find(Slot + "/Button_Reward"));
			// Asking again gives an error popup and changes nothing, so the totals stay 4500 and
			// 60 on the server and on screen.
			Input("send MainScene/questScene OnClickGetQuestReward " + Slot, "send MainScene/questScene OnClickGetQuestBookReward " + Book);
			Until(() => Label("Popup/Obj_Popup/Dialog/Label_Title") == RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ERROR"));

			lock (sServer.World)
			{
				Assert.Equal(new long[] { 4500, 60 }, new long[] { user.Gold, user.Rune });
			}
			Assert.Equal("4500", Label("MainScene/GoldLabel"));
		}
	}
}
