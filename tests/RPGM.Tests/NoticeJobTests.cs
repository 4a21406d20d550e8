using System;
using RPGM.UI;
using StandIn;
using UnityEngine;
using Xunit;
using static RPGM.Tests.StartTests;

namespace RPGM.Tests
{
	// The notices from the Player against the stand-in server: the day's attendance reward and the welcome gift on signing in, the
	// ticket heartbeat answered from the start, and the operator's notice and ban (its input lines).
	[Collection("Engine")]
	public class NoticeJobTests : IClassFixture<DataFixture>, IDisposable
	{
		/// <summary>
		/// One frame after Quit lets the game handle the quit before the world is reset for the
		/// next class.
		/// </summary>
		public void Dispose()
		{
			Application.Quit();
			EngineHost.Frame(0.1f);
			EngineHost.Reset();
		}

		[Fact]
		public void TheDailyRewardsAreShownAndTheOperatorsNoticeAndBanReachThePlayer()
		{
			GameUser user = ShopJobTests.Login("Noticer");
			// Day 1 of the attendance board is marked and day 2 is not yet checked.
			Until(() => GameObject.Find("Popup/Obj_AccessBonus/Window/Day_Eff/1") != null && GameObject.Find("Popup/Obj_AccessBonus/Check/2") == null);
			Assert.Equal(string.Format(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_EVENT_BONUS_GOLD"), 1000), Label("Popup/Obj_Ticket_OK/Dialog/Label_Message"));
			// the first heartbeat, sent while the nickname was asked, was answered: none waits (a minute unanswered reconnects)
			Assert.Equal(0, NetworkManager.RPGMInterface.HeartBeatInterval.PendingCnt);

			sServer.Admin("notice The server restarts at noon");
			Until(() => Label("Popup/Obj_Popup/Dialog/Label_Message") == "The server restarts at noon");
			Input("send Popup OnClickOK");
			sServer.Admin("ban Noticer 5");
			// BanTick is in Unix seconds, and the popup shows the ban's end at UTC+9 to the
			// minute.
			string until = DateTimeOffset.FromUnixTimeSeconds(user.BanTick).UtcDateTime.AddHours(9).ToString("yyyy-MM-dd HH:mm");
			Until(() => Label("Popup/Obj_Popup/Dialog/Label_Message") == string.Format(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_NOTICE_BAN"), until));
			Input("send Popup OnClickOK");
			// Confirming the ban popup asks the engine to quit.
			Assert.True(EngineHost.QuitRequested);
		}
	}
}
