// Stand-in game server: one client connection on the game port, framed and crypted as the client's NetworkCore.RPGMServer,
// parsed by the project's server half (Client2RPGMPackets.Receiver) and answered through RPGM2ClientPackets.Sender.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using NetworkCore;
using Protocol;
using Protocol.Define;
using ErrorCode = Protocol.Define.Error;

namespace StandIn
{
	public partial class GameSession
	{
		const int RecordLinesPerPacket = 100;

		World mWorld;
		TcpClient mClient;
		NetworkStream mStream;
		StreamingCryptTable mRecvCrypt = new StreamingCryptTable(0x0e);
		StreamingCryptTable mSendCrypt = new StreamingCryptTable(0x05);
		BufferBlock mBlock = new BufferBlock(1 << 16);
		Protocol.Client2RPGMPackets.Receiver mReceiver = new Protocol.Client2RPGMPackets.Receiver();
		Protocol.RPGM2ClientPackets.Sender mSender = new Protocol.RPGM2ClientPackets.Sender();
		uint mSequence;
		int mCommand;
		int mToken;
		GameUser mUser;

		public Protocol.RPGM2ClientPackets.Sender Sender
		{
			get { return mSender; }
		}

		public GameSession(World world, TcpClient client)
		{
			mWorld = world;
			mClient = client;
			mStream = client.GetStream();
			mSender.Send = Send;
			mSender.GetPacketSequence = () => mSequence++;
			mReceiver.OnParseException = (exception) => Console.WriteLine("[game] parse: " + exception.Message);
			mReceiver.OnParseBegin = (command) => mCommand = command;
			Register();
		}

		// Reads until the client hangs up; every parsed command runs under the world's lock.
		public void Run()
		{
			byte[] buffer = new byte[8192];
			try
			{
				int n;
				while ((n = mStream.Read(buffer, 0, buffer.Length)) > 0)
				{
					for (int i = 0; i < n; ++i)
					{
						buffer[i] ^= mRecvCrypt.GetCode();
					}
					mBlock.PushBackUsage(buffer, n);
					lock (mWorld)
					{
						mBlock.PopFrontUsage(mReceiver.Parse(mBlock.Storage, mBlock.Usage));
					}
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			Close();
		}

		public void Close()
		{
			lock (mWorld)
			{
				if (mUser != null && mUser.Session == this)
				{
					mUser.Session = null;
					if (mUser.Match != null && mUser.Match.Searching)
					{
						mUser.Match = null;			// gone from the queue
					}
				}
			}
			mClient.Close();
		}

		bool Send(byte[] bytes)
		{
			byte[] crypted = new byte[bytes.Length];
			for (int i = 0; i < bytes.Length; ++i)
			{
				crypted[i] = (byte)(bytes[i] ^ mSendCrypt.GetCode());
			}
			try
			{
				mStream.Write(crypted, 0, crypted.Length);
				return true;
			}
			catch (IOException)
			{
				return false;
			}
			catch (ObjectDisposedException)
			{
				return false;
			}
		}

		// Refuses the command being handled.
		bool Error(int errorCode)
		{
			Console.WriteLine("[game] {0} refused command {1}: {2}", mUser == null ? "-" : mUser.NickName, mCommand, ErrorCode.ToString(errorCode));
			return mSender.SendPktError((short)mCommand, (short)errorCode);
		}

		// The game user of the access token, or an error answer to the command.
		GameUser User(int token)
		{
			if (token == 0 || token != mToken || mUser == null)
			{
				Error(ErrorCode.Invalid_AccessToken);
				return null;
			}
			return mUser;
		}

		// The answer to commands 32, 310, 353, 3032: the record lines in packets of (count, has next, count x (time, type, text)).
		void SendRecord(List<BattleRecord.Line> lines)
		{
			int sent = 0;
			do
			{
				int count = Math.Min(RecordLinesPerPacket, lines.Count - sent);
				PacketWriteStream stream = new PacketWriteStream();
				stream.PacketOpen((short)mCommand, mSequence++);
				stream.Write(count);
				stream.Write(sent + count < lines.Count ? 1 : 0);
				for (int i = sent; i < sent + count; ++i)
				{
					stream.Write(lines[i].Time);
					stream.Write(lines[i].Type);
					stream.Write(lines[i].Data);
				}
				Send(stream.PacketClose());
				sent += count;
			}
			while (sent < lines.Count);
		}

		void Register()
		{
			Protocol.Client2RPGMPackets.Receiver r = mReceiver;
			r.OnPktInitSession = OnPktInitSession;
			r.OnPktOpenGame = OnPktOpenGame;
			r.OnPktCreateGame = OnPktCreateGame;
			r.OnPktIsValidGame = OnPktIsValidGame;
			r.OnPktInitLeagueUser = OnPktInitLeagueUser;
			r.OnPktInitTicketRegen = OnPktInitTicketRegen;
			r.OnPktTicketRegen = OnPktTicketRegen;
			r.OnPktRequestGameUser = OnPktRequestGameUser;
			r.OnPktRequestCardList = OnPktRequestCardList;
			r.OnPktRequestCardDeckList = OnPktRequestCardDeckList;
			r.OnPktRequestDungeonClear = OnPktRequestDungeonClear;
			r.OnPktRequestQuestList = OnPktRequestQuestList;
			r.OnPktRequestJokerList = OnPktRequestJokerList;
			r.OnPktRequestWantedClear = OnPktRequestWantedClear;
			r.OnPktRequestConfig = OnPktRequestConfig;
			r.OnPktUpdateConfig = OnPktUpdateConfig;
			r.OnPktRefreshEnableCardLevel11 = OnPktRefreshEnableCardLevel11;
			r.OnPktOpenDungeonFloor = OnPktOpenDungeonFloor;
			r.OnPktCloseDungeonFloor = OnPktCloseDungeonFloor;
			r.OnPktDungeonBattle = OnPktDungeonBattle;
			r.OnPktRequestDungeonReward = OnPktRequestDungeonReward;
			r.OnPktEquipRewardItem = OnPktEquipRewardItem;
			r.OnPktRetryDungeonFloor = OnPktRetryDungeonFloor;
			r.OnPktUpdateDungeonCardDeck = OnPktUpdateDungeonCardDeck;
			r.OnPktRequestDungeonRewardOfChallenge = OnPktRequestDungeonRewardOfChallenge;
			r.OnPktUpdateCardDeck = OnPktUpdateCardDeck;
			r.OnPktCardSkillLevelUp = OnPktCardSkillLevelUp;
			r.OnPktCardSkillReset = OnPktCardSkillReset;
			r.OnPktSetCurrentCardDeck = OnPktSetCurrentCardDeck;
			r.OnPktUpdateCardDeckName = OnPktUpdateCardDeckName;
			r.OnPktRequestCardPackList = OnPktRequestCardPackList;
			r.OnPktBuyCardPack = OnPktBuyCardPack;
			r.OnPktBuyJoker = OnPktBuyJoker;
			r.OnPktBuyItem = OnPktBuyItem;
			r.OnPktBuyDeckCase = OnPktBuyDeckCase;
			r.OnPktExtendInventory = OnPktExtendInventory;
			r.OnPktSellCard = OnPktSellCard;
			r.OnPktBuyCardExpBoost = OnPktBuyCardExpBoost;
			r.OnPktBuyCardLevel11 = OnPktBuyCardLevel11;
			r.OnPktBuyCardItemSlot = OnPktBuyCardItemSlot;
			r.OnPktChangeEquipItem = OnPktChangeEquipItem;
			r.OnPktOpenCardPack = OnPktOpenCardPack;
			r.OnPktCardTradeSystem = OnPktCardTradeSystem;
			r.OnPktBuyPackage = OnPktBuyPackage;
			r.OnPktGetShopBuyBriefs = OnPktGetShopBuyBriefs;
			r.OnPktCardUpgrade = OnPktCardUpgrade;
			r.OnPktRSkillChange = OnPktRSkillChange;
			r.OnPktStatUp = OnPktStatUp;
			r.OnPktCardExpUp = OnPktCardExpUp;
			r.OnPktBuyPackageRune = OnPktBuyPackageRune;
			r.OnPktPurchaseInAppProduct = OnPktPurchaseInAppProduct;
			r.OnPktConsumeInAppProduct = OnPktConsumeInAppProduct;
			r.OnPktPaymentTransactionComplete = OnPktPaymentTransactionComplete;
			r.OnPktCheckPurchaseCondition = OnPktCheckPurchaseCondition;
			r.OnPktRequestGameUserLeague = OnPktRequestGameUserLeague;
			r.OnPktRequestLeagueUsers = OnPktRequestLeagueUsers;
			r.OnPktGetQuestReward = OnPktGetQuestReward;
			r.OnPktGetQuestBookReward = OnPktGetQuestBookReward;
			r.OnPktAutoMatching = OnPktAutoMatching;
			r.OnPktCancelMatching = OnPktCancelMatching;
			r.OnPktBattleReady = OnPktBattleReady;
			r.OnPktUpdateBattleCardDeck = OnPktUpdateBattleCardDeck;
			r.OnPktGetRecordData = OnPktGetRecordData;
			r.OnPktGetBattleBrief = OnPktGetBattleBrief;
			r.OnPktGetBattleResult = OnPktGetBattleResult;
			r.OnPktGetBattleCardDeck = OnPktGetBattleCardDeck;
			r.OnPktBattleOut = OnPktBattleOut;
			r.OnPktRequestWantedDungeon = OnPktRequestWantedDungeon;
			r.OnPktOpenWantedDungeonFloor = OnPktOpenWantedDungeonFloor;
			r.OnPktCloseWantedDungeonFloor = OnPktCloseWantedDungeonFloor;
			r.OnPktWantedDungeonBattle = OnPktWantedDungeonBattle;
			r.OnPktWantedDungeonBattleEnd = OnPktWantedDungeonBattleEnd;
			r.OnPktRequestWantedDungeonReward = OnPktRequestWantedDungeonReward;
			r.OnPktRequestWantedQuestReward = OnPktRequestWantedQuestReward;
			r.OnPktUpdateWantedCardDeck = OnPktUpdateWantedCardDeck;
			r.OnPktGetTutorialState = OnPktGetTutorialState;
			r.OnPktUpdateTutorialState = OnPktUpdateTutorialState;
			r.OnPktTutorialBuyPack = OnPktTutorialBuyPack;
			r.OnPktRequestFriendList = OnPktRequestFriendList;
			r.OnPktAddFriend = OnPktAddFriend;
			r.OnPktEventUseCoupon = OnPktEventUseCoupon;
			r.OnPktRequestEventReview = OnPktRequestEventReview;
			r.OnPktEventReview = OnPktEventReview;
			r.OnPktLimitedPvEOpenMode = OnPktLimitedPvEOpenMode;
			r.OnPktLimitedPvECloseMode = OnPktLimitedPvECloseMode;
			r.OnPktLimitedPvEGetModeBrief = OnPktLimitedPvEGetModeBrief;
			r.OnPktLimitedPvEGetModeReward = OnPktLimitedPvEGetModeReward;
			r.OnPktLimitedPvEGetRacePack = OnPktLimitedPvEGetRacePack;
			r.OnPktLimitedPvEGiveUp = OnPktLimitedPvEGiveUp;
			r.OnPktLimitedPvECardPackOpen = OnPktLimitedPvECardPackOpen;
			r.OnPktLimitedPvESetCardDeck = OnPktLimitedPvESetCardDeck;
			r.OnPktLimitedPvEUpdateCardDeck = OnPktLimitedPvEUpdateCardDeck;
			r.OnPktLimitedPvECardSkillLevelUp = OnPktLimitedPvECardSkillLevelUp;
			r.OnPktLimitedPvECardSkillReset = OnPktLimitedPvECardSkillReset;
			r.OnPktLimitedPvECardFilter = OnPktLimitedPvECardFilter;
			r.OnPktLimitedPvEOpenDungeonFloor = OnPktLimitedPvEOpenDungeonFloor;
			r.OnPktLimitedPvECloseDungeonFloor = OnPktLimitedPvECloseDungeonFloor;
			r.OnPktLimitedPvEDungeonBattle = OnPktLimitedPvEDungeonBattle;
			r.OnPktLimitedPvERequestCardDeck = OnPktLimitedPvERequestCardDeck;
			r.OnPktLimitedPvERequestCardList = OnPktLimitedPvERequestCardList;
			r.OnPktLimitedPvERequestBestFloor = OnPktLimitedPvERequestBestFloor;
			r.OnPktCheckMessages = OnPktCheckMessages;
			r.OnPktCheckDailyBonus = OnPktCheckDailyBonus;
		}
	}
}
