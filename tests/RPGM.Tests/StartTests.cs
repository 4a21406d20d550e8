using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using RPGM.UI;
using StandIn;
using UnityEngine;
using Xunit;

namespace RPGM.Tests
{
	// The start (Player) against the stand-in server, driven with the Player's own input lines: the intro (it downloads and
	// checks, touch to start) and the login (agreement, guest, nickname, the profile on the main menu).
	[Collection("Engine")]
	public class StartTests : IClassFixture<DataFixture>, IDisposable
	{
		// One server for the run: the client keeps the first auth URL it is given; its game port is the client's fixed 4580.
		internal static readonly StandInServer sServer = new StandInServer(StandInServer.DefaultDataPath);

		/// <summary>
		/// Static constructor: any other socket error, or a port still taken after 60 s, makes the
		/// type initializer throw, and every test using sServer fails.
		/// </summary>
		static StartTests()
		{
			// another run on the machine (tests of another checkout) may hold the port until it ends: wait for it
			DateTime end = DateTime.Now.AddSeconds(60);
			while (true)
			{
				try
				{
					sServer.Start(0, StandInServer.DefaultGamePort);
					break;
				}
				catch (SocketException e) when (e.SocketErrorCode == SocketError.AddressAlreadyInUse && DateTime.Now < end)
				{
					Thread.Sleep(200);
				}
			}
			// Set after Start, since the CDN URL needs the HTTP port the server got.
			Environment.SetEnvironmentVariable("RPGM_CDN", "http://127.0.0.1:" + sServer.HttpPort + "/cdn/");
		}

		internal static StandInServer Server
		{
			get { return sServer; }
		}

		public void Dispose()
		{
			Application.Quit();
			EngineHost.Frame(0.1f);
			EngineHost.Reset();
		}

		[Fact]
		public void AGuestStartsFromTheIntroAndTheMainMenuShowsTheProfileTheServerSent()
		{
			File.Delete(FileUtility.GetStreamFilePathUserData() + "session.dat");		// a new device
			Player.Boot();

			Until(() => Label("Intro/IntroScene/LogoObject/DownLoad/Label_Loading") == string.Format(RPGMLocalization.instance.Get(0, "STR_DOWNLOAD_ASSET_COMPLETE"), 0));
			Assert.Equal("http://127.0.0.1:" + sServer.HttpPort + "/auth/", AppConstants.Urls.Auth);
			Until(() => { Player.Run("click Intro/IntroScene", TextWriter.Null); return GameObject.Find("Intro") == null; });	// touched until it goes on

			Until(() => GameObject.Find("Popup/Obj_SelectAuthType") != null);
			Assert.EndsWith("/agreement/RPGM", ((WebViewObject)UnityEngine.Object.FindObjectOfType(typeof(WebViewObject))).Url);
			Input("send Popup OnCloseNotice2", "send Popup OnSelectAuthGuest");

			Until(() => Label("Popup/Obj_Popup/Dialog/Label_Title") == RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_NICKNAME"));
			// Pressing OK on the title prompt only reopens the nickname input; the user count must
			// not change until a name is sent.
			int users = sServer.World.Users.Count;
			Input("send Popup OnClickOK");
			Assert.Null(GameObject.Find("Popup/Obj_Popup"));
			Until(() => GameObject.Find("Popup/Obj_Popup/Dialog/Input") != null);
			Assert.Equal(users, sServer.World.Users.Count);

			Input("input Popup/Obj_Popup/Dialog/Input Hero", "send Popup OnClickOK");
			Until(() => Label("MainScene/MainTopUIObj/Info/Label_Nick") == "Hero");
			StandIn.GameUser user = sServer.World.FindNickName("Hero");
			Until(() => Label("MainScene/GoldLabel") == user.Gold.ToString() && Label("MainScene/RuneLabel") == user.Rune.ToString()
				&& Label("MainScene/TicketLabel") == user.NormalTicket.ToString());
		}

		/// <summary>
		/// Each line must be accepted by Player.Run; any text it writes, for any line, fails the
		/// test.
		/// </summary>
		internal static void Input(params string[] lines)
		{
			StringWriter output = new StringWriter();
			foreach (string line in lines)
				Assert.True(Player.Run(line, output));
			Assert.Equal(string.Empty, output.ToString());
		}

		/// <summary>
		/// Null when the object is absent, so a wait can compare it before the screen exists.
		/// </summary>
		internal static string Label(string path)
		{
			GameObject go = GameObject.Find(path);
			return go != null ? go.GetComponent<UILabel>().text : null;
		}

		/// <summary>
		/// The engine runs for up to 30 s until done holds; a timeout fails the test.
		/// </summary>
		internal static void Until(Func<bool> done)
		{
			Assert.True(EngineHost.RunUntil(done, 30f));
		}
	}
}
