// Stand-in game server for RPGM: `dotnet run --project stubs/RPGMServer`; operator lines on standard input (README); an empty line stops it.
using System;
using System.Threading;

namespace StandIn
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			StandInServer server = new StandInServer(StandInServer.DefaultDataPath);
			server.Start(StandInServer.DefaultHttpPort, StandInServer.DefaultGamePort);
			Console.WriteLine("RPGM stand-in server: http://127.0.0.1:{0}/ (cdn/, auth/, web/), game 127.0.0.1:{1}; {2} cards in the card list",
				server.HttpPort, server.GamePort, server.World.CardList.Entries.Count);
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim().Length > 0)
			{
				Console.WriteLine(server.Admin(line.Trim()));
			}
			if (line == null)
			{
				Thread.Sleep(Timeout.Infinite);
			}
			server.Stop();
		}
	}
}
