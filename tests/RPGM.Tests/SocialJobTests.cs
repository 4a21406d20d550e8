using System;
using System.IO;
using System.Linq;
using System.Threading;
using NetworkCoreWS;
using Protocol;
using RPGM.UI;
using SimpleMQ;
using SimpleMQ.protocols;
using StandIn;
using UnityEngine;
using Xunit;
using static RPGM.Tests.StartTests;

namespace RPGM.Tests
{
	// Friends, chat (over the RabbitMQ broker on 127.0.0.1:5672, vhost rpgm, that .ci/run starts), options,
	// tutorial, help: each from the Player's start against the stand-in server, driven with its input lines.
	[Collection("Engine")]
	public class SocialJobTests : IClassFixture<DataFixture>, IDisposable
	{
		const string CHAT = "ChattingScene/Anchor/Window";

		/// <summary>
		/// NewPlayer boots the Player before it touches sServer, so StartTests' static constructor
		/// is forced here; otherwise the Player could start before the server is up and RPGM_CDN is
		/// set.
		/// </summary>
		static SocialJobTests()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StartTests).TypeHandle);	// the server, RPGM_CDN
		}

		public void Dispose()
		{
			Application.Quit();
			EngineHost.Frame(0.1f);
			EngineHost.Reset();
		}

		// The start: once the intro has downloaded and checked, touch to start.
		static void Start()
		{
			Player.Boot();
			Until(() => Label("Intro/IntroScene/LogoObject/DownLoad/Label_Loading") == string.Format(RPGMLocalization.instance.Get(0, "STR_DOWNLOAD_ASSET_COMPLETE"), 0));
			Until(() => { Player.Run("click Intro/IntroScene", TextWriter.Null); return GameObject.Find("Intro") == null; });
		}

		// A new device: the start, agreement, guest, the nickname; the main menu shows it.
		static void NewPlayer(string nick)
		{
			File.Delete(FileUtility.GetStreamFilePathUserData() + "session.dat");
			Start();
			Until(() => GameObject.Find("Popup/Obj_SelectAuthType") != null);
			Input("send Popup OnCloseNotice2", "send Popup OnSelectAuthGuest");
			Until(() => GameObject.Find("Popup/Obj_Popup/Dialog/Input") != null);
			Input("input Popup/Obj_Popup/Dialog/Input " + nick, "send Popup OnClickOK");
			Until(() => Label("MainScene/MainTopUIObj/Info/Label_Nick") == nick);
			Until(() => Label(CHAT + "/SmallChatObj/Label") != null);		// the game is open: the chat has joined its channel
		}

		/// <summary>
		/// Tests that need the broker check it first, so a missing broker fails with this message
		/// and not with a 30 s timeout.
		/// </summary>
		static void ChatIsOpen()
		{
			Assert.True(NetworkManager.Instance.ChatServer.IsOpen, "no RabbitMQ broker on 127.0.0.1:5672 with vhost rpgm (.ci/run starts one)");
		}

		// Another chat client on the broker (another device): the project's own MQ client.
		static IMqClient Device()
		{
			ChatIsOpen();
			IMqClient mq = new SingleChannelMqClient();
			// The vhost name is appended to the chat URI.
			mq.Init(StandIn.HttpService.ChatUri + "rpgm");
			return mq;
		}

		static void Say(string line)
		{
			Input("input " + CHAT + "/InputObj " + line, "send " + CHAT + " OnSendClick");
		}

		[Fact]
		public void AFriendIsAddedByNicknameAndAnUnknownNicknameIsRefused()
		{
			NewPlayer("Friendly");
			Input("click MainScene/MainMenu/08_Friend");
			Until(() => GameObject.Find("MainScene/FriendScene/Button_Find/Button_nickname/Label") != null);

			Input("send MainScene/FriendScene FindNickName");
			Until(() => GameObject.Find("Popup/Obj_Popup/Dialog/Input") != null);
			Input("input Popup/Obj_Popup/Dialog/Input Nobody", "send Popup OnClickOK");
			Until(() => Label("Popup/Obj_Popup/Dialog/Label_Message") == RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_FRIEND_NONE"));
			Input("send Popup OnClickOK");

			Input("send MainScene/FriendScene FindNickName");
			Until(() => GameObject.Find("Popup/Obj_Popup/Dialog/Input") != null);
			Input("input Popup/Obj_Popup/Dialog/Input Rival1", "send Popup OnClickOK");
			Until(() => Label("MainScene/FriendScene/FriendListItemBox/CardListGrid/Rival1/Label_User_ID") == "Rival1");
			Assert.Equal(new[] { "Rival1" }, sServer.World.FindNickName("Friendly").Friends.ConvertAll((f) => f.NickName));
		}

		// What the invited device reads.
		class InviteToChannel
		{
			public string Channel { get; set; }
			public string UserName { get; set; }
		}

		// A friend online on the chat (its device answers the state request) is invited to the channel the player is in.
		[Fact]
		public void AFriendOnTheChatIsInvitedToThePlayersChannel()
		{
			NewPlayer("Host");
			Input("send " + CHAT + " OnChannel5");
			int rival = sServer.World.FindNickName("Rival2").GameId;
			IMqClient device = Device();
			// The queue is bound to Rival2's own routing key, so this device gets what is sent to
			// that user.
			device.Bind(device.QueueDeclare(), "rpgm.system", "user.id." + rival);
			InviteToChannel invite = null;
			// The ack goes back on the requester's key with State true, and this is what makes the
			// friend show as online with an invitation button.
			device.SetHandler<UserStateReq>((mq, msg) => mq.Publish("rpgm.system", "user.id." + msg.ToObject<UserStateReq>().From,
				new UserStateAck { GameID = rival, NickName = "Rival2", State = true }));
			device.SetHandler<InviteToChannel>((mq, msg) => invite = msg.ToObject<InviteToChannel>());

			Input("click MainScene/MainMenu/08_Friend", "send MainScene/FriendScene FindNickName");
			Until(() => GameObject.Find("Popup/Obj_Popup/Dialog/Input") != null);
			Input("input Popup/Obj_Popup/Dialog/Input Rival2", "send Popup OnClickOK");
			const string BUTTON = "MainScene/FriendScene/FriendListItemBox/CardListGrid/Rival2/CardBack_Online/Button_invitation";
			// The device's messages are processed inside each check, so its handlers run while the
			// engine runs.
			Until(() => { device.Process(); return GameObject.Find(BUTTON) != null; });
			Input("send MainScene/FriendScene OnInvitationClick " + BUTTON);
			Until(() => { device.Process(); return invite != null; });
			// Channel 5 is the one joined by OnChannel5 above.
			Assert.Equal("5", invite.Channel);
			Assert.Equal("Host", invite.UserName);
			device.Shutdown();
		}

		// Settings saved go to the server's config and config.txt, and come back on the next start; a coupon's reward is shown;
		// the account is bound and logged out.
		[Fact]
		public void OptionsPersistAndACouponsRewardIsShown()
		{
			string config = FileUtility.GetStreamFilePathUserData() + "config.txt";
			NewPlayer("Optioner");
			// The channel setting is the starting value; waiting for it keeps the changes below
			// from being overwritten by the server's config when it comes.
			Until(() => PlayerPawn.Instance.OPT_Chatting == EINVITE_OPTION.EIOPTION_CHANNEL);		// the server's config has come
			Input("click MainScene/MainMenu/09_Option");
			Until(() => GameObject.Find("MainScene/Option/social/Chat/contorl/on") != null);
			Input("send MainScene/Option ChattingOption MainScene/Option/social/Chat/Button_off", "send MainScene/Option Frame MainScene/Option/social/Frame/Button_20",
				"send MainScene/Option SaveOptionData");
			// On the server, chat off is saved as EIOPTION_FRIEND.
			Until(() => sServer.World.FindNickName("Optioner").Config.nChatting == (int)EINVITE_OPTION.EIOPTION_FRIEND);
			// config.txt holds key, tab, value lines; the 20 frame button is saved as Frame 1.
			Assert.Contains("Frame\t1", File.ReadAllText(config));
			Input("send MainScene/Option OnClickLanguage MainScene/Option/social/Language/Button_ko");		// cancelled: the language stays
			Until(() => Label("Popup/Obj_Popup/Dialog/Label_Message") == RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_CHANGE_GAME_LANGUAGE"));
			// Saving after the cancel must keep the language at en.
			Input("send Popup OnClickCancel", "send MainScene/Option SaveOptionData");
			Assert.Contains("Language\ten", File.ReadAllText(config));

			Input("send MainScene/Option OnClickCoupon", "input Popup/Obj_Coupon/Panel/Input1 rpgm-pack", "send Popup OnClickCouponSubmit");
			Until(() => Label("Popup/Obj_Ticket_OK/Dialog/Label_Message") == string.Format(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_EVENT_BONUS_CARDPACK"), 1));

			// The engine is torn down in the middle of the test to restart the same device; xUnit
			// calls Dispose again at the end.
			Dispose();
			Start();		// the same device again
			Until(() => GameObject.Find("Popup/Obj_SelectAuthType") != null);
			Input("send Popup OnSelectAuthGuest");
			// The chat option restored on the new start comes from the server's config.
			Until(() => PlayerPawn.Instance.OPT_Chatting == EINVITE_OPTION.EIOPTION_FRIEND);
			Input("click MainScene/MainMenu/09_Option");
			Until(() => GameObject.Find("MainScene/Option/social/Chat/contorl/off") != null && GameObject.Find("MainScene/Option/social/Frame/contorl/20") != null);
			Assert.Null(GameObject.Find("MainScene/Option/social/Chat/contorl/on"));
			// Deleted so later tests do not start with these local settings.
			File.Delete(config);

			Input("send MainScene/Option OnLoginFacebookClick");		// bound to Facebook, then logged out: the notice closes after each
			Until(() => GameObject.Find("Popup/Obj_Notice") != null);
			Until(() => GameObject.Find("Popup/Obj_Notice") == null && sServer.World.FindNickName("Optioner").Account.BindType == bindSocialUserType.Facebook);
			Input("click MainScene/MainMenu/09_Option", "send MainScene/Option OnLogOutClick");
			Until(() => Label("Popup/Obj_Popup/Dialog/Label_Message") == RPGMLocalization.instance.Get(0, "STR_TEXT_OPTION_LOGOUT"));
			Input("send Popup OnClickOK");
			// After logout the auth-type popup is back and no notice is left open.
			Until(() => GameObject.Find("Popup/Obj_SelectAuthType") != null && GameObject.Find("Popup/Obj_Notice") == null);
		}

		// A new player's tutorial starts at the server's state (none: the first step); its pack (the card shop's row 2) is
		// bought for gold; left by its exit button, the tutorial is saved as done and does not come back.
		[Fact]
		public void TheTutorialsPackIsBoughtForGoldAndTheTutorialStateIsSavedOnTheServer()
		{
			const string STEP = "MainScene/TutorialGuiObj/02_CollisionControll/01_A_MainMenu";
			NewPlayer("Pupil");
			Until(() => GameObject.Find(STEP) != null);
			Until(() => Label("MainScene/GoldLabel") == "5000");		// the welcome messages granted
			GameUser user = sServer.World.FindNickName("Pupil");
			int cards = user.Cards.Count;
			Input("send SceneManager TriggerMenu_Shop");
			Until(() => GameObject.Find("MainScene/ShopScene") != null);
			ShopJobTests.Buy("CheckBox_Card", 2);
			// Row 2 of the card tab is the tutorial pack, and gold drops by its price from 5000.
			Until(() => Label("MainScene/GoldLabel") == (5000 - Protocol.Define.TutorialCardPack.SilverPack.Gold).ToString()
				&& GameObject.Find("Popup/Obj_Card/Obj_GetItemPackPopup/Button_Card8") != null);
			Assert.Equal(5000 - Protocol.Define.TutorialCardPack.SilverPack.Gold, user.Gold);
			// Exactly these eight codes, in this order, come after the cards held before the
			// purchase; Button_Card8 is the eighth shown.
			Assert.Equal(new string[] { "DfTh0201", "HuHt0101", "HuWz0101", "DfWl0101", "HuTh0101", "DfPa0101", "ImSh0201", "HuWa0203" },
				user.Cards.Skip(cards).Select((c) => c.B.szCode));
			// Every card on the server, the new ones too, must also be held by the client under
			// the same gid.
			Assert.All(user.Cards, (c) => Assert.NotNull(PlayerPawn.Instance.GetOwnedPlayerCardByGID(c.B.nGid)));
			Input("send MainScene/ShopScene OnCardConfirmClick");
			Input("click Anchor/Window/CardPopUp_MainMenu/TutorialExit");		// the card back scene's (its root's name has a space)
			Until(() => Label("Popup/Obj_Popup/Dialog/Label_Message") == RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_TUTORIAL_EXIT"));
			Input("send Popup OnClickOK");
			Until(() => sServer.World.FindNickName("Pupil").TutorialState == "Done");
			Assert.Null(GameObject.Find(STEP));

			Dispose();
			Start();
			Until(() => GameObject.Find("Popup/Obj_SelectAuthType") != null);
			Input("send Popup OnSelectAuthGuest");
			Until(() => Label("MainScene/GoldLabel") == sServer.World.FindNickName("Pupil").Gold.ToString());		// the game is open
			Assert.Null(GameObject.Find(STEP));
			// The full path of the exit button, from its root, must be gone after the restart as
			// well.
			Assert.Null(GameObject.Find("2D UI_CardBack/Anchor/Window/CardPopUp_MainMenu/TutorialExit"));
		}

		// The help button shows the page of the screen on show.
		[Fact]
		public void HelpShowsThePageForTheCurrentScreen()
		{
			NewPlayer("Reader");
			Input("send MainScene OnHelpClick");
			// Help opens within the input itself, so no wait is needed.
			Assert.NotNull(GameObject.Find("HelpScene/HelpMain(Main)"));
			// The first press closes the help on show; the menu changes; the second opens the page
			// for that screen.
			Input("send MainScene OnHelpClick", "click MainScene/MainMenu/08_Friend", "send MainScene OnHelpClick");
			Assert.NotNull(GameObject.Find("HelpScene/HelpFriend(Friend)"));
			Assert.Null(GameObject.Find("HelpScene/HelpMain(Main)"));
			Input("send MainScene OnHelpClick", "click MainScene/MainMenu/04_Deck", "send MainScene OnHelpClick");
			Assert.NotNull(GameObject.Find("HelpScene/HelpEditor(Deck1)"));
		}

		// The web-API statistics: README's example, against the stand-in server.
		[Fact]
		public void TheWebApiCallsMadeAreWrittenAsCsv()
		{
			// A unique name keeps runs on one machine from writing the same file.
			string csv = Path.Combine(Path.GetTempPath(), "rpgm-calls-" + Guid.NewGuid() + ".csv");
			AsyncQueueServer server = new AsyncQueueServer();
			server.Initialize("http://127.0.0.1:" + sServer.HttpPort + "/auth/");
			APIStatistic stats = new APIStatistic();
			// Start and end ticks both come from Environment.TickCount, so ElapsedTicks is in
			// milliseconds.
			server.OnAPICall += (sequence, api) => stats.APICall(sequence, api, Environment.TickCount);
			server.OnAPICallback += (sequence, api, info) => stats.APICallback(sequence, info, Environment.TickCount);

			StatusSender status = new StatusSender(server.Sender);
			status.Check(string.Empty);
			status.Device("my-device");
			DateTime end = DateTime.Now.AddSeconds(30);
			// Update is pumped until every recorded call has its answer, or 30 s have passed.
			while (stats.Records.Values.Any((r) => r.CallInfo == null) && DateTime.Now < end)
			{
				Thread.Sleep(10);
				server.Update(10);
			}
			status.Check(string.Empty);		// not answered yet: its row keeps the header's columns
			Assert.True(CSVFile.Create(csv, stats));

			string[] lines = File.ReadAllLines(csv);
			File.Delete(csv);
			Assert.Equal("Sequence,Name,CallInfo.Size,CallInfo.ControllerTime,CallInfo.DatabaseTime,StartTick,EndTick,ElapsedTicks", lines[0]);
			// Header plus three calls; sequences are 0, 1, 2 in call order.
			Assert.Equal(4, lines.Length);
			Assert.StartsWith("0,status/check,", lines[1]);
			Assert.StartsWith("1,status/device,", lines[2]);
			Assert.StartsWith("2,status/check,,,,", lines[3]);
			// An unanswered row still has eight fields, with its CallInfo cells empty.
			Assert.All(lines, (line) => Assert.Equal(8, line.Split(',').Length));
		}

		[Fact]
		public void AChatMessageComesBackThroughTheBrokerWithItsBadWordFiltered()
		{
			NewPlayer("Chatter");
			Input("send " + CHAT + " OnChannel3");
			// The channel's entry notice comes in the system colour.
			Until(() => Label(CHAT + "/SmallChatObj/Label") == "[583f81]" + string.Format(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_CHATTING_ENTER_CHANNEL"), 3) + "[-]");
			ChatIsOpen();
			Say("hi damn you");
			// The filtered word is masked as four asterisks; the player's own line has its own
			// colour.
			Until(() => Label(CHAT + "/SmallChatObj/Label") == "[e4e3c7]Chatter : hi **** you[-]");
		}

		// The block commands are the strings STR_BLOCK/STR_UNBLOCK without their slash; a blocked player's lines are not shown.
		[Fact]
		public void ABlockedPlayersMessagesAreHiddenUntilUnblocked()
		{
			NewPlayer("Blocker");
			Input("send " + CHAT + " OnChannel4");
			IMqClient other = Device();
			Say("/block Spammer");
			Until(() => Label(CHAT + "/SmallChatObj/Label") == "[583f81]Spammer is blocked.[-]");

			// The leading 0 is not part of the text shown: the line reads "buy gold" once
			// unblocked.
			other.Publish("rpgm.chat", "public.ko.4", new ChatMessage { Name = "Spammer", Message = "0buy gold" });
			Say("still here");
			// The player's own line, sent after the blocked one, is the last line shown.
			Until(() => Label(CHAT + "/SmallChatObj/Label") == "[e4e3c7]Blocker : still here[-]");

			Say("/unblock Spammer");
			other.Publish("rpgm.chat", "public.ko.4", new ChatMessage { Name = "Spammer", Message = "0buy gold" });
			Until(() => Label(CHAT + "/SmallChatObj/Label") == "[989a84]Spammer : buy gold[-]");
			other.Shutdown();
		}

		// The stand-in server's operator notice reaches the chat as the admin notice.
		[Fact]
		public void TheOperatorsNoticeIsShownInTheChat()
		{
			NewPlayer("Listener");
			ChatIsOpen();
			Assert.Equal("notice sent", sServer.Admin("notice Maintenance at noon"));
			Until(() => Label(CHAT + "/SmallChatObj/Label") == "[ff8000]Maintenance at noon[-]");
		}
	}
}
