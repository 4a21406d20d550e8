// Stand-in game server: the HTTP port and the game port on 127.0.0.1 over one world; Start/Stop for the program and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StandIn
{
	public class StandInServer
	{
		public const int DefaultHttpPort = 4579;
		public const int DefaultGamePort = 4580;

		public World World { get; private set; }
		public int HttpPort { get; private set; }
		public int GamePort { get; private set; }

		HttpListener mHttp;
		TcpListener mGame;
		List<GameSession> mSessions = new List<GameSession>();

		public StandInServer(string dataPath)
		{
			World = new World(dataPath);
		}

		public static string DefaultDataPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
		}

		// Port 0 takes a free port.
		public void Start(int httpPort, int gamePort)
		{
			mGame = new TcpListener(IPAddress.Loopback, gamePort);
			mGame.Start();
			GamePort = ((IPEndPoint)mGame.LocalEndpoint).Port;
			HttpPort = httpPort != 0 ? httpPort : FreePort();
			mHttp = new HttpListener();
			mHttp.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
			mHttp.Start();
			HttpService http = new HttpService(World, HttpPort, GamePort);
			new Thread(() => ServeHttp(http)) { IsBackground = true }.Start();
			new Thread(ServeGame) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			lock (World)
			{
				foreach (GameUser user in World.Users.Values)
				{
					if (user.Session != null)
					{
						user.Session.Sender.SendPktNoticeExit(Protocol.Define.Exit.Type.ShutDown, "The stand-in server stops.");
					}
				}
			}
			mHttp.Close();
			mGame.Stop();
			lock (mSessions)
			{
				mSessions.ForEach((s) => s.Close());
			}
		}

		// An operator's line: "notice TEXT" to everyone online (and to the chat, while its broker listens), "ban NICK MINUTES",
		// "update NICK TYPE" (UpdateNotice 1..3).
		public string Admin(string line)
		{
			string[] words = line.Split(new char[] { ' ' }, 3);
			int value = 0;
			if (words[0] == "notice" && words.Length > 1 && HttpService.BrokerListens())
			{
				ChatNotice(line.Substring(7));
			}
			lock (World)
			{
				GameUser user = words.Length == 3 ? World.FindNickName(words[1]) : null;
				if (words[0] == "notice" && words.Length > 1)
				{
					foreach (GameUser online in World.Users.Values)
					{
						if (online.Session != null)
						{
							online.Session.Sender.SendPktSystemMessage(line.Substring(7));
						}
					}
					return "notice sent";
				}
				if (user == null || !int.TryParse(words[2], out value) || (words[0] != "ban" && words[0] != "update"))
				{
					return "commands: notice TEXT | ban NICK MINUTES | update NICK 1|2|3 | (empty line) stop";
				}
				if (words[0] == "ban")
				{
					user.BanTick = World.Now + value * 60L;
				}
				if (user.Session != null)
				{
					if (words[0] == "ban")
					{
						user.Session.Sender.SendPktNoticeBan(user.BanTick);
					}
					else
					{
						user.Session.Sender.SendPktUpdateNotice(value);
					}
				}
				return words[0] + " " + user.NickName;
			}
		}

		// The chat's admin notice, on the system exchange that every chat client listens to (RpgmMqClient), sent with the
		// project's own MQ client.
		static void ChatNotice(string text)
		{
			SimpleMQ.IMqClient mq = new SimpleMQ.SingleChannelMqClient();
			mq.Init(HttpService.ChatUri + "rpgm");
			mq.ExchangeDeclare("rpgm.system");
			mq.Publish("rpgm.system", "system.ko.notice", new SimpleMQ.protocols.AdminMessage { Type = SimpleMQ.protocols.AdminMessageType.ADMIN_NOTICE, Message = text, MessageColor = "[ff8000]" });
			mq.Shutdown();
		}

		static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		void ServeHttp(HttpService http)
		{
			try
			{
				while (true)
				{
					HttpListenerContext context = mHttp.GetContext();
					ThreadPool.QueueUserWorkItem((state) => http.Handle(context));
				}
			}
			catch (HttpListenerException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			catch (InvalidOperationException)
			{
			}
		}

		void ServeGame()
		{
			try
			{
				while (true)
				{
					GameSession session = new GameSession(World, mGame.AcceptTcpClient());
					lock (mSessions)
					{
						mSessions.Add(session);
					}
					new Thread(() =>
					{
						session.Run();
						lock (mSessions)
						{
							mSessions.Remove(session);
						}
					}) { IsBackground = true }.Start();
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}
	}
}
