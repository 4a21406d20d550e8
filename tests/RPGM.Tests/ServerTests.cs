using System;
using System.Collections.Generic;
using System.Threading;
using NetworkCore;
using Protocol;
using StandIn;
using Xunit;

namespace RPGM.Tests
{
	// The client's own protocol halves (NetworkCoreWS.Server + AuthenticationSender, NetworkCore.RPGMServer) against the stand-in server;
	// in the "Data" collection, as the server reads the tables too.
	[Collection("Data")]
	public class ServerTests : IDisposable
	{
		StandInServer mServer = new StandInServer(StandInServer.DefaultDataPath);

		public ServerTests()
		{
			mServer.Start(0, 0);
		}

		public void Dispose()
		{
			mServer.Stop();
		}

		[Fact]
		public void SessionOpensOnlyForAGuidBoundToAUser()
		{
			List<int> results = new List<int>();
			string guid = null;
			var web = Web();
			var auth = new AuthenticationSender(web.Sender);
			var parser = web.CreateParser<AuthenticationParser>();
			parser.OnAuthenticationCreateguid = (p) => { guid = p.Guid; return true; };
			parser.OnAuthenticationOpensession = (p) => { results.Add(p.Result); return true; };

			auth.Createguid("device");
			auth.Opensession(guid, "Hero");
			auth.Bindsocialuser(guid, bindSocialUserType.Guest, bindSocialUserMethod.Insert, "Hero", string.Empty);
			auth.Opensession(guid, "Hero");

			Assert.Equal(new[] { baseConst.Result_NotBindSocialUser, baseConst.Result_OK }, results);
		}

		[Fact]
		public void CreatedGameOpensAgainWithItsCardsInItsDeck()
		{
			string[] ids = OpenSession();
			CreateGame(Connect(), ids, "Hero");

			RPGMServer client = Connect();
			int token = InitSession(client);
			GameUserBrief opened = default(GameUserBrief);
			List<CardBrief> cards = null;
			List<long> deck = null;
			client.OnPktOpenGame = (brief) => { opened = brief; return true; };
			client.OnPktRequestCardList = (next, briefs) => { cards = briefs; return true; };
			client.OnPktRequestCardDeckList = (current, decks, next) => { deck = decks.Find((d) => d.nDeckId == current).nGid; return true; };
			client.Sender.SendPktOpenGame(token, ids[1], ids[0], 1, 2);
			client.Sender.SendPktRequestCardList(token);
			client.Sender.SendPktRequestCardDeckList(token);
			Pump(client, () => deck != null);

			Assert.Equal("Hero", opened.szNickName);
			Assert.NotEmpty(cards);
			Assert.Equal(cards.ConvertAll((c) => c.nGid), deck.FindAll((gid) => gid != 0));
			Assert.All(cards, (c) => Assert.NotNull(mServer.World.CardList.Find(c.szCode)));
		}

		[Fact]
		public void EmptyOrTakenNickNameIsRefused()
		{
			string[] ids = OpenSession();
			RPGMServer client = Connect();
			int token = InitSession(client);
			List<short> errors = new List<short>();
			client.OnPktError = (command, error) => { errors.Add(command); errors.Add(error); return true; };

			client.Sender.SendPktCreateGame(token, ids[1], ids[0], 1, 2, " ");
			client.Sender.SendPktCreateGame(token, ids[1], ids[0], 1, 2, "rival1");
			Pump(client, () => errors.Count == 4);

			Assert.Equal(new short[] { 3, Protocol.Define.Error.ForbiddenNickName, 3, Protocol.Define.Error.Overlapped_NickName }, errors);
		}

		[Fact]
		public void PurchaseWithoutEnoughRuneIsRefused()
		{
			RPGMServer client = Connect();
			int token = CreateGame(client, OpenSession(), "Buyer");
			short[] error = null;
			client.OnPktError = (command, code) => { error = new short[] { command, code }; return true; };

			client.Sender.SendPktBuyCardPack(token, (int)DataShopCard.eShopCardIds.SHOPCARD_NORMAL_PACK);
			Pump(client, () => error != null);

			Assert.Equal(new short[] { 50, Protocol.Define.Error.NotEnough_Rune }, error);
		}

		NetworkCoreWS.Server Web()
		{
			var web = new NetworkCoreWS.Server();
			web.Initialize("http://127.0.0.1:" + mServer.HttpPort + "/auth/");
			return web;
		}

		// A guest account's guid and session id.
		string[] OpenSession()
		{
			string[] ids = new string[2];
			var web = Web();
			var auth = new AuthenticationSender(web.Sender);
			var parser = web.CreateParser<AuthenticationParser>();
			parser.OnAuthenticationCreateguid = (p) => { ids[0] = p.Guid; return true; };
			parser.OnAuthenticationOpensession = (p) => { ids[1] = p.Sessionid; return true; };
			auth.Createguid("device");
			auth.Bindsocialuser(ids[0], bindSocialUserType.Guest, bindSocialUserMethod.Insert, string.Empty, string.Empty);
			auth.Opensession(ids[0], string.Empty);
			return ids;
		}

		RPGMServer Connect()
		{
			var client = new RPGMServer();
			bool? connected = null;
			client.OnConnect += (ok) => connected = ok;
			client.Connect("127.0.0.1", (short)mServer.GamePort);
			Pump(client, () => connected != null);
			Assert.True(connected);
			return client;
		}

		// The access token of the connection, its game created with the nickname.
		static int CreateGame(RPGMServer client, string[] ids, string nickName)
		{
			int token = InitSession(client);
			bool created = false;
			client.OnPktCreateGame = (guid, brief) => { created = brief.szNickName == nickName; return true; };
			client.Sender.SendPktCreateGame(token, ids[1], ids[0], 1, 2, nickName);
			Pump(client, () => created);
			return token;
		}

		static int InitSession(RPGMServer client)
		{
			int token = 0;
			client.OnPktInitSession = (version, accessToken) => { token = accessToken; return true; };
			client.Sender.SendPktInitSession(Protocol.Define.RPGMServer.ProtocolVersion, 0, 21, string.Empty);
			Pump(client, () => token != 0);
			return token;
		}

		static void Pump(RPGMServer client, Func<bool> until)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!until())
			{
				Assert.True(DateTime.Now < end, "timed out");
				client.Update();
				Thread.Sleep(1);
			}
		}
	}
}
