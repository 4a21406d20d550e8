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
			mHttp.Close();
			mGame.Stop();
			lock (mSessions)
			{
				mSessions.ForEach((s) => s.Close());
			}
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
