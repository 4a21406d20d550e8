using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using RPGM.UI;
using StandIn;
using UnityEngine;
using Xunit;
using static RPGM.Tests.StartTests;

namespace RPGM.Tests
{
	// The battle jobs from the start (Player) against the stand-in server, driven with the Player's own input lines:
	// the dungeons, the wanted dungeons, the challenge mode and the PvP league.
	[Collection("Engine")]
	public class BattleJobTests : IClassFixture<DataFixture>, IDisposable
	{
		/// <summary>
		/// The dungeon floor cards' grid; a card's path is this plus its name, as in SlotPrefab0 or
		/// WantedSlotPrefab0.
		/// </summary>
		const string Floors = "MainScene/DungeonScene2/Panel_StageSelect/UIGrid/";

		/// <summary>
		/// The game quits and runs one frame before the engine is reset, so the next test of the
		/// collection starts on an empty engine.
		/// </summary>
		public void Dispose()
		{
			Application.Quit();
			EngineHost.Frame(0.1f);
			EngineHost.Reset();
		}

		// A floor is fought to a winner; its reward, clear state and tickets come from the server; retry, next floor, abort.
		[Fact]
		public void ADungeonFloorIsFoughtRewardedRetriedAndTheNextOneAborted()
		{
			GameUser user = ShopJobTests.Login("Delver");
			OpenFloors();
			long gold = user.Gold;
			// The title's floor name ends with the " 1F" given here; EnterFloor clicks until the
			// title shows it.
			EnterFloor("SlotPrefab0", " 1F");
			Play(() => GameObject.Find("Battle") != null);
			// The gold label must match the user's gold as the server now holds it, and that gold
			// must have risen.
			Play(() => Label("Result/GoldLabel") == user.Gold.ToString() && user.Gold > gold);		// won and rewarded
			Assert.NotNull(GameObject.Find("Result/resultScene/OutCome0/Win"));
			// The first dungeon's normal clear count is 1 after this first win.
			Assert.Equal(1, user.DungeonClears[0][0]);
			Assert.Equal(user.NormalTicket.ToString(), Label("Result/TicketLabel"));			// the first clear's ticket

			// The game ids of the deck's first and third cards, kept to check the swap below.
			long first = user.CurrentDeck.nGid[0], third = user.CurrentDeck.nGid[2];
			Input("click Result/resultScene/GraphRadioButton/Checkbox1", "drag Result/resultScene/RedPlayerSlot0 Result/resultScene/RedPlayerSlot2");	// the deck shown, two cards swapped
			gold = user.Gold;
			// One more fight on the same floor: the clear count stays 1 and the ticket count is
			// unchanged.
			Input("send Result/resultScene OnOneMoreClick Result/resultScene/Obj_Button/Onemore_Button");	// the floor again: no ticket, no new clear
			Play(() => GameObject.Find("Battle/battleScene") != null && BattleSimulator.Instance.GetBattleStatus() == EBATTLE_STATUS.EBTLSTATUS_GAMEPROCESS);
			// The swap is already in the server's deck once the battle is running, and the
			// battle's red side fights with it.
			Assert.Equal(new long[] { third, first }, new long[] { user.CurrentDeck.nGid[0], user.CurrentDeck.nGid[2] });	// saved before the battle, fought in it
			Assert.Equal(third, BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_RED).GetPlayerCard(0).GetUniqueID());
			Assert.Equal(first, BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_RED).GetPlayerCard(2).GetUniqueID());
			Play(() => user.Gold > gold && Label("Result/GoldLabel") == user.Gold.ToString());
			Assert.Equal(1, user.DungeonClears[0][0]);

			// The next floor is paid for by the ticket popup: one normal ticket less once the
			// battle runs.
			int tickets = user.NormalTicket;
			Input("send Result/resultScene OnNextFloorClick Result/resultScene/Obj_Button/Next_Button");
			Play(() => GameObject.Find("Popup/Obj_Ticket_Popup") != null);
			Input("send Popup OnDungeonEnter");
			Play(() => GameObject.Find("Battle/battleScene") != null && BattleSimulator.Instance.GetBattleStatus() == EBATTLE_STATUS.EBTLSTATUS_GAMEPROCESS);
			Assert.Equal(tickets - 1, user.NormalTicket);
			// The battle is closed before it ends, so no second floor is cleared and the count
			// stays 1.
			Input("send Battle/battleScene OnClickCloseBattleScene");
			Play(() => GameObject.Find("Popup/Obj_Popup") != null);
			Input("send Popup OnClickOK");
			Play(() => GameObject.Find(Floors + "SlotPrefab1/Image_CardSelected") != null);	// back at the floors, the next one chosen
			Assert.Equal(1, user.DungeonClears[0][0]);
			Assert.Equal(user.NormalTicket.ToString(), Label("MainScene/TicketLabel"));
		}

		// The wanted list, a wanted floor fought and won, its clear shown and the dungeon's reward taken.
		[Fact]
		public void AWantedFloorIsWonAndItsDungeonRewarded()
		{
			GameUser user = ShopJobTests.Login("Hunter");
			OpenFloors();			// first a few floors: a new deck at level 2 beats any day's first wanted floor
			EnterFloor("SlotPrefab0", " 1F");
			// Four wins on the first two floors. A fight that changes floor or starts again passes
			// the ticket popup with OnDungeonEnter.
			Fight(user);
			Fight(user, "send Result/resultScene OnOneMoreClick Result/resultScene/Obj_Button/Onemore_Button");
			Fight(user, "send Result/resultScene OnNextFloorClick Result/resultScene/Obj_Button/Next_Button", "send Popup OnDungeonEnter");
			Fight(user, "send Result/resultScene OnOneMoreClick Result/resultScene/Obj_Button/Onemore_Button", "send Popup OnDungeonEnter");
			// Every card of the current deck has reached level 2.
			Assert.All(user.Cards.FindAll((c) => user.CurrentDeck.nGid.Contains(c.B.nGid)), (c) => Assert.Equal(2, c.B.nLevel));
			Input("send Result/resultScene OnNextButtonClick");
			// The second floor is won, so the third one is chosen.
			Play(() => GameObject.Find(Floors + "SlotPrefab2/Image_CardSelected") != null);	// back at the floors, the next one chosen

			Input("click MainScene/MainMenu/03_Wanted");
			// The list is filled up to its eighth wanted slot before the first one is clicked.
			Play(() => GameObject.Find("MainScene/DungeonScene1/Panel_DungeonSelect/UIGrid/WantedSlotPrefab7") != null);
			Input("send MainScene/DungeonScene1 OnClickWantedCard MainScene/DungeonScene1/Panel_DungeonSelect/UIGrid/WantedSlotPrefab0/Image");
			EnterFloor("WantedSlotPrefab0", RPGMLocalization.instance.Get(0, "STR_GUILD_NAME_ORGANIZATION01_GROUP01"));
			Play(() => GameObject.Find("Result/resultScene/OutCome0/Win") != null);
			// The server records the first wanted floor as cleared.
			Assert.Equal(Protocol.Define.Wanted.FloorClearState.Clear, user.WantedFloors[0, 0]);
			Input("send Result/resultScene OnNextButtonClick");
			Play(() => GameObject.Find(Floors + "WantedSlotPrefab0/Ribon_Clear") != null);

			// Back to the wanted list, where the cleared floor's dungeon now offers its normal
			// reward.
			Input("send SceneManager PopMenuLocation");
			Play(() => GameObject.Find("MainScene/DungeonScene1/Panel_DungeonSelect/UIGrid/WantedSlotPrefab0/Button_Reward_Normal") != null);
			long gold = user.Gold;
			Input("send MainScene/DungeonScene1 OnClickWantedReward MainScene/DungeonScene1/Panel_DungeonSelect/UIGrid/WantedSlotPrefab0/Button_Reward_Normal");
			Play(() => user.Gold > gold && Label("MainScene/GoldLabel") == user.Gold.ToString());
			Assert.NotNull(GameObject.Find("MainScene/DungeonScene1/Panel_DungeonSelect/UIGrid/WantedSlotPrefab0/Complete/Normal"));
		}

		// The challenge mode paid with runes, its card packs opened, the sturdiest of its cards dragged into its deck in the deck
		// editor and saved, floors fought until its lives are gone, the reward for the floors won claimed and the mode left.
		[Fact]
		public void TheChallengeModeIsPlayedToItsRewardAndLeft()
		{
			GameUser user = ShopJobTests.Login("Climber");
			long rune = user.Rune;
			Input("click MainScene/MainMenu/06_ChallengeMode");
			// The challenge mode costs 30 runes; the check below expects the runes to drop by
			// exactly that.
			Play(() => Label("MainScene/LimitedPVEScene/RuneLabel").Contains("30"));
			Input("send MainScene/LimitedPVEScene OnStartLimitedPVEMode");
			// One pass per card pack. LimitedPVEScene.CardPackCount counts the packs still
			// unopened, so it goes down to 0.
			for (int left = Protocol.Define.LimitedPvE.Create.CardPackCount - 1; left >= 0; left--)
			{
				Play(() => LimitedPVEScene.CardPackCount == left && GameObject.Find("MainScene/LimitedPVEScene/GetItemPackPopupObj/Button_Card8") != null);
				// Each pack holds eight cards, and each card's effect is played before the next
				// pack opens.
				for (int card = 1; card <= 8; card++)
					Input("send MainScene/LimitedPVEScene OnCardPackEffect" + card);
				Input("send MainScene/LimitedPVEScene OpenNextCardPack");
				// One frame before the next wait, so the opened pack's count and popup can change.
				EngineHost.Frame(EngineHost.FrameTime);
			}
			Play(() => GameObject.Find("MainScene/DeckScene") != null);
			Assert.Equal(rune - 30, user.Rune);
			// Eight cards a pack, all stored on the server for this mode.
			Assert.Equal(Protocol.Define.LimitedPvE.Create.CardPackCount * 8, user.Limited.Cards.Count);
			Assert.Equal(Protocol.Define.LimitedPvE.Stage.DeckEditor, user.Limited.Brief.nStage);

			List<Card> sturdiest = user.Limited.Cards.OrderByDescending((c) => c.Data.HP).Take(5).ToList();		// the opened cards with the most health
			for (int slot = 0; slot < sturdiest.Count; slot++)
				Input("drag " + CardJobTests.Item(sturdiest[slot].B.nGid) + " " + CardJobTests.SLOT + slot);
			Input("send MainScene/DeckScene OnClickDeckSave");
			Play(() => GameObject.Find("Popup/Obj_Popup") != null);
			Input("send Popup OnClickOK");			// saved, the first floor is fought at once
			while (true)
			{
				Play(() => GameObject.Find("Result/resultScene/challenge_Mode/Heart/Label_2") != null);
				// The hearts show the lives left: Fail.Max minus the fails so far. For example,
				// with Max 3 and one fail the label reads "X2".
				Assert.Equal("X" + (Protocol.Define.LimitedPvE.Fail.Max - user.Limited.Brief.nFailCount), Label("Result/resultScene/challenge_Mode/Heart/Label_2"));
				// The loop ends only on the result screen of the last lost life.
				if (user.Limited.Brief.nFailCount == Protocol.Define.LimitedPvE.Fail.Max)
					break;
				Input("send Result/resultScene OnClickLimitedPVEShowfloor");		// the next enemy, then the fight
				Play(() => GameObject.Find("Result/resultScene/challenge_Mode/Obj_Popup") != null);
				Input("send Result/resultScene OnClickStartLimitedPVE");
				Play(() => GameObject.Find("Battle") != null);
			}
			Assert.Equal(sturdiest.ConvertAll((c) => c.B.nGid), user.Limited.Deck.nGid.GetRange(0, 5));
			int floors = user.Limited.Brief.nFloor;
			Assert.True(floors > 0);				// the first floor was won
			long gold = user.Gold;
			Input("send Result/resultScene OnClickLimitedPVEShowfloor");			// the reward
			Play(() => Label("Result/resultScene/LimitedPVERewardObj/Label/Label3") != string.Empty);
			Assert.Equal(Protocol.Define.LimitedPvE.Stage.RewardComplete, user.Limited.Brief.nStage);
			// 50 gold for each floor won. With 4 floors the text is formatted from 50, 4 and 200,
			// and the gold rises by 200.
			Assert.Equal(string.Format(RPGMLocalization.instance.Get(0, "STR_Result_LimitedChallengeMode_Text_NormalReward"), 50, floors, 50 * floors),
				Label("Result/resultScene/LimitedPVERewardObj/Label/Label3"));
			Assert.Equal(gold + 50 * floors, user.Gold);
			Input("send Result/resultScene OnClickLeaveLimitedPVE");
			Play(() => Label("MainScene/LimitedPVEScene/RuneLabel").Contains("30"));	// back in the lobby, a new mode to pay for
			// Leaving ends the mode on the server.
			Assert.Null(user.Limited);
		}

		// The league opens after Act 1's hard floor 20; a search is cancelled, the next one matched with a rival, the
		// connection lost after the first battle comes back to the match, which is played to its result and rating.
		[Fact]
		public void TheLeagueMatchIsPlayedToItsRatingAfterActOne()
		{
			GameUser user = ShopJobTests.Login("Duelist");
			// The world is changed under its own lock, because the server runs beside the test.
			lock (StartTests.Server.World)
			{
				user.DungeonClears[0] = new int[] { 20, 20, 0, 0, 0 };		// Act 1 cleared (the dungeon's test fights its floors)
				user.Rating += 100;				// above the lowest, where a defeat loses nothing
			}
			user.Session.Close();			// the client reconnects and reads its clears again
			// The reconnected client reads Act 1's hard floors as cleared, so the league opens.
			Play(() => PlayerPawn.Instance.IsClearDungeonFloor(0, 1, 19));

			Input("click MainScene/MainMenu/04_Ranking");
			Play(() => Label("MainScene/RankingScene/Ranking01/Label_SubName") != string.Empty);		// the league came
			Input("send MainScene/RankingScene OnAutoMatching");
			Play(() => Label("MainScene/RankingScene/AutoMatchingTimerLabel") != string.Empty);
			Input("send MainScene/RankingScene OnCancelMatching");
			Play(() => Label("MainScene/RankingScene/AutoMatchingTimerLabel") == string.Empty);
			// A cancelled search leaves no match on the server.
			Assert.Null(user.Match);
			// The rating is taken after the cancel, so it is the value the match changes.
			int rating = user.Rating;
			Input("send MainScene/RankingScene OnAutoMatching");
			Play(() => GameObject.Find("Battle") != null);
			Play(() => GameObject.Find("Result/resultScene/Obj_Button/Onemore_Button") != null);
			// The result screen of the first battle is kept, to tell it apart from the one shown
			// after the reconnect.
			GameObject result = GameObject.Find("Result");
			user.Session.Close();			// the connection drops: the client comes back to the match, at its first battle's result
			Play(() => GameObject.Find("Result") != result && GameObject.Find("Result/resultScene/Obj_Button/Onemore_Button") != null);
			// A match can take several battles. Each one is readied from its result screen until
			// the rating shows.
			while (Label("Result/resultScene/PVPResultUIObj/Object/Rating/Label_Rating2") == string.Empty)
			{
				Input("send Result/resultScene OnOneMoreClick Result/resultScene/Obj_Button/Onemore_Button");	// ready
				Play(() => GameObject.Find("Battle") != null);
				Play(() => GameObject.Find("Result/resultScene/Obj_Button/Onemore_Button") != null || Label("Result/resultScene/PVPResultUIObj/Object/Rating/Label_Rating2") != string.Empty);
			}
			// The whole match counts as one win or one defeat.
			Assert.Equal(1, user.Win + user.Defeat);
			Assert.NotEqual(rating, user.Rating);
			Assert.Equal(user.Rating.ToString(), Label("Result/resultScene/PVPResultUIObj/Object/Rating/Label_Rating2"));
			// Label_Rating3 shows the change. For example, a fall from 1100 to 1080 reads "-20".
			Assert.Equal((user.Rating - rating).ToString(), Label("Result/resultScene/PVPResultUIObj/Object/Rating/Label_Rating3"));
			Input("send Result/resultScene OnNextButtonClick");
			Play(() => Label("MainScene/MainTopUIObj/Info/01_Rank/Label_RankScore") == user.Rating.ToString());
		}

		// The menu's dungeon button, the first dungeon's normal floors.
		internal static void OpenFloors()
		{
			Input("click MainScene/MainMenu/02_Dungeon");
			Play(() => GameObject.Find("MainScene/DungeonScene1/Panel_DungeonSelect/UIGrid/SlotPrefab0/Image_CardSelected") != null);
			Input("send MainScene/DungeonScene1 OnClickDungeonNormal MainScene/DungeonScene1/Panel_DungeonSelect/UIGrid/SlotPrefab0/Image/01_Normal");
		}

		// A floor card brought to the middle (a click on another card scrolls the floors to it; the screen's title names the
		// floor in the middle), then entered with a click.
		internal static void EnterFloor(string card, string title)
		{
			Play(() => Label("MainScene/DungeonScene2/Label_DungeonName") != string.Empty);
			// A click on a card outside the middle only scrolls to it, so a card not yet in the
			// middle takes two clicks.
			if (!Label("MainScene/DungeonScene2/Label_DungeonName").EndsWith(title))
			{
				Input("send MainScene/DungeonScene2 OnClickDungeon " + Floors + card);
				Play(() => Label("MainScene/DungeonScene2/Label_DungeonName").EndsWith(title));
			}
			Input("send MainScene/DungeonScene2 OnClickDungeon " + Floors + card);
		}

		// A dungeon floor entered with the lines (one a frame: a popup shows on the next), won and its reward shown.
		static void Fight(GameUser user, params string[] lines)
		{
			// One frame after each line, so a popup it opens is there for the next line.
			foreach (string line in lines)
			{
				Input(line);
				EngineHost.Frame(EngineHost.FrameTime);
			}
			Play(() => GameObject.Find("Battle") != null);
			// The run's reward is in on the server and the gold label shows it.
			Play(() => user.Run != null && user.Run.Rewarded && Label("Result/GoldLabel") == user.Gold.ToString());
		}

		// A label's text; a label not on show reads as empty.
		static string Label(string path)
		{
			return StartTests.Label(path) ?? string.Empty;
		}

		// Frames faster than the wall clock (a battle takes a second or two), each given a millisecond for the server's answers.
		internal static void Play(Func<bool> done)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!done())
			{
				// Each wait is limited to 60 seconds of wall-clock time.
				Assert.True(clock.Elapsed.TotalSeconds < 60, "timed out");
				EngineHost.Frame(EngineHost.FrameTime);
				// The sleep lets the server thread answer between frames.
				Thread.Sleep(1);
			}
		}
	}
}
