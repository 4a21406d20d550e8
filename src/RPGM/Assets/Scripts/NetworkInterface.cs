/*
 * Connects the client to the game server, wires many server packet events to handler methods on
 * this partial class, and drives the connection each frame. Start must run first: it creates the
 * regen timer, the heartbeat interval and Channels, and subscribes the handlers. Each Update pumps
 * the server, then Channels, then ProcessTicketRegen. ProcessTicketRegen sends a heartbeat when
 * RegenTime fires, and reconnects once the oldest unanswered heartbeat is a minute old. Reconnect
 * retries Connect once and, from the second attempt on, shows a popup that sends the user back to
 * the auth server. Purchase-condition checks pair a numbered channel with the server reply that
 * carries the same number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

using zlib;

using NetworkCore;
using NetworkHelper;
using BaseCommand;
using Protocol;
using Protocol.RPGM2ClientPackets;
using Protocol.ClientPackets;

using Synchronization;

// 아래 인터페이스 스크립트 함수 사용하기 전 소켓 통신 모듈 연결해준다. 
public partial class RPGMNetworkInterface : BaseNetworkInterface
{
    /// <summary>
    /// Resolved through NetworkManager.Instance on every access rather than cached, so this class
    /// holds no server reference of its own.
    /// </summary>
    public NetworkCore.RPGMServer RPGMServer
    {
        get { return NetworkManager.Instance.RPGMServer; }
    }

    //  클라에서 주기적으로 서버에 요청하는 파라미터 체크부분 
    public DeltaTurn UIDisplayTurn { get; set; }
    /// <summary>
    /// Created in Start with (30, 1). ProcessTicketRegen polls its Check each frame to decide when
    /// to send a heartbeat. OnTicketRegen resets it to 300 and Connect resets it to 0.
    /// </summary>
    public RegenTime RegenTime { get; set; }
    /// <summary>
    /// Tracks heartbeats that are still waiting for a reply. SendHeartBeat starts an entry and
    /// receives its sequence number. ProcessTicketRegen reads the age of the oldest pending entry
    /// in milliseconds.
    /// </summary>
    public Interval HeartBeatInterval { get; set; }

    public string RPGMServerIP { get; set; }
    public short RPGMServerPort { get; set; }

    /// <summary>
    /// Only set to 0 here, by Logout. While it is 0, ProcessTicketRegen does nothing and Reconnect
    /// does not call Connect.
    /// </summary>
    public int AccessToken { get; private set; }

    bool bFirstCardDeckList = false ; 

    /// <summary>
    /// Holds quest book indexes for a later request; none of the members shown here add to it or
    /// read it.
    /// </summary>
    List<int> QuestBookIndexToRequest = new List<int>();

    public string SessionId
    {
        get { return NetworkManager.Instance.SessionId; }
    }

    public string Guid
    {
        get { return NetworkManager.Instance.Guid; }
    }

    public bool GuidCreated
    {
        get { return NetworkManager.Instance.GuidCreated; }
    }

    public GameUserBrief GameUser
    {
        get; set;
    }

    // 연결됨? 
    public bool IsConnected
    {
        get
        {
            // Both the server and its socket are null-checked, so a missing server reads as
            // disconnected instead of throwing.
            if (RPGMServer != null && RPGMServer.Socket != null)
            {
                return RPGMServer.Socket.IsConnected();
            }
            return false;
        }
    }

    public int ReconnectCnt { get; set; }
    public bool ReconnectPopup { get; set; }

    /// <summary>
    /// Works out to 8 characters when the nickname contains Hangul, and to 8 + 4 = 12 characters
    /// otherwise.
    /// </summary>
    private const int MAX_NICKNAME_LENGTH_HANGUL_INCLUDED = (16 / 2);
    private const int MAX_NICKNAME_LENGTH_NO_HANGUL = (MAX_NICKNAME_LENGTH_HANGUL_INCLUDED + 4);   // Hangul문자를 포함하지 않은 경우

    public Channels Channels
    {
        get; private set;
    }

    /// <summary>
    /// Source of channel ids for SendPktCheckPurchaseConditionAsync. Start sets it to 0 and each
    /// request takes the current value and then increments it.
    /// </summary>
    public int ChannelId
    {
        set; get;
    }

    public void OnCallBack(string message)
    {
        NetLog(string.Format("message: {0}", message));
    }

    public void Awake()
    {
    }

    public void Start()
    {
        // Keeps the app running while it is in the background, so Update, and with it the
        // heartbeat, continues in the background.
        Application.runInBackground = true;

        UIDisplayTurn = new DeltaTurn();
        this.RegenTime = new RegenTime(30, 1);
        HeartBeatInterval = new Interval();

        // Channels must exist before Update calls Channels.Update and before any
        // purchase-condition request is made, so Start has to run first.
        Channels = new Channels();
        ChannelId = 0;

        // Unlike Update, these lines dereference RPGMServer without a null check, so Start
        // requires the server to be available from NetworkManager.
        RPGMServer.OnConnect += OnConnect;
        RPGMServer.OnDisconnect += OnDisconnect;
        RPGMServer.Socket.OnSocketError += OnSocketError;

        RPGMServer.OnParseException += OnParseException;
        RPGMServer.OnParseBegin += OnParseBegin;
        RPGMServer.OnParseEnd += OnParseEnd;


        RPGMServer.OnPktInitSession += OnPktInitSession;

        RPGMServer.OnPktCreateGame += OnPktCreateGame;
        RPGMServer.OnPktOpenGame += OnPktOpenGame;
        RPGMServer.OnPktIsValidGame += OnPktIsValidGame;

        RPGMServer.OnPktError += OnPktError;

        RPGMServer.OnPktUpdateNotice += OnPktUpdateNotice;

        RPGMServer.OnPktInitTicketRegen += OnPktInitTicketRegen;
        RPGMServer.OnPktTicketRegen += OnPktTicketRegen;

        RPGMServer.OnPktRequestGameUser += OnPktRequestGameUser;

        RPGMServer.OnPktRequestCardList += OnPktRequestCardList;
        RPGMServer.OnPktRequestJokerList += OnPktRequestJokerList;

        RPGMServer.OnPktUpdateCardDeck += OnPktUpdateCardDeck;
        RPGMServer.OnPktUpdateDungeonCardDeck += OnPktUpdateDungeonCardDeck;

        RPGMServer.OnPktRequestDungeonClear += OnPktRequestDungeonClear;

        RPGMServer.OnPktOpenDungeonFloor += OnPktOpenDungeonFloor;
        RPGMServer.OnPktRetryDungeonFloor += OnPktRetryDungeonFloor;
        RPGMServer.OnPktCloseDungeonFloor += OnPktCloseDungeonFloor;
        RPGMServer.OnPktDungeonBattle += OnPktDungeonBattle;

        RPGMServer.OnPktRequestDungeonReward += OnPktRequestDungeonReward;
        RPGMServer.OnPktEquipRewardItem += OnPktEquipRewardItem;


        RPGMServer.OnPktCardExpNotice += OnPktCardExpNotice;


        RPGMServer.OnPktLimitedDungeonCardPack += OnPktLimitedDungeonCardPack;

        RPGMServer.OnPktRequestDungeonRewardOfChallenge += OnPktRequestDungeonRewardOfChallenge;

        RPGMServer.OnPktRequestWantedDungeon += OnPktRequestWantedDungeon;

        RPGMServer.OnPktRequestWantedClear += OnPktRequestWantedClear;

        RPGMServer.OnPktOpenWantedDungeonFloor += OnPktOpenWantedDungeonFloor;

        RPGMServer.OnPktWantedDungeonBattle += OnPktWantedDungeonBattle;

        RPGMServer.OnPktCloseWantedDungeonFloor += OnPktCloseWantedDungeonFloor;

        RPGMServer.OnPktRequestWantedDungeonReward += OnPktRequestWantedDungeonReward;

        RPGMServer.OnPktRequestWantedQuestReward += OnPktRequestWantedQuestReward;

        RPGMServer.OnPktWantedDungeonBattleEnd += OnPktWantedDungeonBattleEnd;

        RPGMServer.OnPktUpdateWantedCardDeck += OnPktUpdateWantedCardDeck;

        RPGMServer.OnPktRequestCardDeckList += OnPktRequestCardDeckList;
        RPGMServer.OnPktSetCurrentCardDeck += OnPktSetCurrentCardDeck;
        RPGMServer.OnPktUpdateCardDeckName += OnPktUpdateCardDeckName;

        RPGMServer.OnPktCardSkillLevelUp += OnPktCardSkillLevelUp;
        RPGMServer.OnPktCardSkillReset += OnPktCardSkillReset;

        RPGMServer.OnPktBuyJoker += OnPktBuyJoker;
        RPGMServer.OnPktBuyCardPack += OnPktBuyCardPack;

        RPGMServer.OnPktBuyItem += OnPktBuyItem;

        RPGMServer.OnPktBuyDeckCase += OnPktBuyDeckCase;

        RPGMServer.OnPktBuyPackage += OnPktBuyPackage;

        RPGMServer.OnPktBuyPackageRune += OnPktBuyPackageRune;

        RPGMServer.OnPktGetShopBuyBriefs += OnPktGetShopBuyBriefs;

        RPGMServer.OnPktExtendInventory += OnPktExtendInventory;

        RPGMServer.OnPktSellCard += OnPktSellCard;

        RPGMServer.OnPktBuyCardExpBoost += OnPktBuyCardExpBoost;

        RPGMServer.OnPktCardUpgrade += OnPktCardUpgrade;

        RPGMServer.OnPktRSkillChange += OnPktRSkillChange;

        RPGMServer.OnPktStatUp += OnPktStatUp;

        RPGMServer.OnPktCardExpUp += OnPktCardExpUp;

        RPGMServer.OnPktInitLeagueUser += OnPktInitLeagueUser;

        RPGMServer.OnPktRequestGameUserLeague += OnPktRequestGameUserLeague;

        RPGMServer.OnPktRequestLeagueUsers += OnPktRequestLeagueUsers;

        RPGMServer.OnPktQuestNotice += OnPktQuestNotice;

        RPGMServer.OnPktQuestClear += OnPktQuestClear;

        RPGMServer.OnPktGetQuestReward += OnPktGetQuestReward;

        RPGMServer.OnPktGetQuestBookReward += OnPktGetQuestBookReward;

        RPGMServer.OnPktRequestQuestList += OnPktRequestQuestList;

        RPGMServer.OnPktAutoMatching += OnPktAutoMatching;
        RPGMServer.OnPktCancelMatching += OnPktCancelMatching;
        RPGMServer.OnPktAutoMatchingComplete += OnPktAutoMatchingComplete;

        RPGMServer.OnPktUpdateMatchingState += OnPktUpdateMatchingState;

        RPGMServer.OnPktNotifyBattleReady += OnPktNotifyBattleReady;
        RPGMServer.OnPktUpdateBattleCardDeck += OnPktUpdateBattleCardDeck;
        RPGMServer.OnPktBroadCastBattleState += OnPktBroadCastBattleState;

        RPGMServer.OnPktGetRecordData += OnPktGetRecordData;

        RPGMServer.OnPktGetBattleBrief += OnPktGetBattleBrief;
        RPGMServer.OnPktGetBattleResult += OnPktGetBattleResult;
        RPGMServer.OnPktGetBattleCardDeck += OnPktGetBattleCardDeck;

        RPGMServer.OnPktBattleOut += OnPktBattleOut;

        RPGMServer.OnPktUpdateBattleReward += OnPktUpdateBattleReward;

        RPGMServer.OnPktGetTutorialState += OnPktGetTutorialState;
        RPGMServer.OnPktUpdateTutorialState += OnPktUpdateTutorialState;
        RPGMServer.OnPktTutorialBuyPack += OnPktTutorialBuyPack;

        RPGMServer.OnPktRequestFriendList += OnPktRequestFriendList;
        RPGMServer.OnPktAddFriend += OnPktAddFriend;

        RPGMServer.OnPktSystemMessage += OnPktSystemMessage;

        RPGMServer.OnPktRequestConfig += OnPktRequestConfig;
        RPGMServer.OnPktUpdateConfig += OnPktUpdateConfig;

        RPGMServer.OnPktEventUseCoupon += OnPktEventUseCoupon;
        RPGMServer.OnPktEventReview += OnPktEventReview;
        RPGMServer.OnPktRequestEventReview += OnPktRequestEventReview;

        RPGMServer.OnPktNoticeBan += OnPktNoticeBan;
        RPGMServer.OnPktNoticeExit += OnPktNoticeExit;

        RPGMServer.OnPktBuyCardLevel11 += OnPktBuyCardLevel11;
        RPGMServer.OnPktNoticeExpiredCardLevel11 += OnPktNoticeExpiredCardLevel11;

        // 출석 보상 받기
        RPGMServer.OnPktAttendanceReward += OnPktAttendanceReward;

        RPGMServer.OnPktLimitedPvEOpenMode += OnPktLimitedPvEOpenMode;
        RPGMServer.OnPktLimitedPvERequestCardList += OnPktLimitedPvERequestCardList;
        RPGMServer.OnPktLimitedPvERequestCardDeck += OnPktLimitedPvERequestCardDeck;
        RPGMServer.OnPktLimitedPvECardPackOpen += OnPktLimitedPvECardPackOpen;
        RPGMServer.OnPktLimitedPvEUpdateCardDeck += OnPktLimitedPvEUpdateCardDeck;
        RPGMServer.OnPktLimitedPvEGetModeBrief += OnPktLimitedPvEGetModeBrief;
        RPGMServer.OnPktLimitedPvECardSkillLevelUp += OnPktLimitedPvECardSkillLevelUp;
        RPGMServer.OnPktLimitedPvECardSkillReset += OnPktLimitedPvECardSkillReset;
        RPGMServer.OnPktLimitedPvECardFilter += OnPktLimitedPvECardFilter;
        RPGMServer.OnPktLimitedPvEOpenDungeonFloor += OnPktLimitedPvEOpenDungeonFloor;
        RPGMServer.OnPktLimitedPvESetCardDeck += OnPktLimitedPvESetCardDeck;
        RPGMServer.OnPktLimitedPvEDungeonBattle += OnPktLimitedPvEDungeonBattle;
        RPGMServer.OnPktLimitedPvEGetModeReward += OnPktLimitedPvEGetModeReward;
        RPGMServer.OnPktLimitedPvERequestBestFloor += OnPktLimitedPvERequestBestFloor;
        RPGMServer.OnPktLimitedPvECloseMode += OnPktLimitedPvECloseMode;
        RPGMServer.OnPktLimitedPvEGiveUp += OnPktLimitedPvEGiveUp;

        RPGMServer.OnPktBuyCardItemSlot += OnPktBuyCardItemSlot;
        RPGMServer.OnPktChangeEquipItem += OnPktChangeEquipItem;

        RPGMServer.OnPktRequestCardPackList += OnPktRequestCardPackList;
        RPGMServer.OnPktOpenCardPack += OnPktOpenCardPack;

        RPGMServer.OnPktCardTradeSystem += OnPktCardTradeSystem;
        RPGMServer.OnPktNoticeGetMessage += OnPktNoticeGetMessage;
        RPGMServer.OnPktNoticeProcessMessage += OnPktNoticeProcessMessage;
        RPGMServer.OnPktNoticeProcessCardMessage += OnPktNoticeProcessCardMessage;

        // The billing reply handlers pass only the order or transaction id on to BillingService;
        // nStatus is not read, and each handler returns true.
        RPGMServer.OnPktPurchaseInAppProduct += (string szOrderId, int nStatus) =>
            {
                BillingService.Instance.HandleServerGameServerCallback_Purchase(szOrderId);

                return true;
            };

        RPGMServer.OnPktPaymentTransactionComplete += (string szTransactionId, int nStatus) =>
            {
                BillingService.Instance.HandleServerGameServerCallback_Transaction(szTransactionId);

                return true;
            };

        RPGMServer.OnPktConsumeInAppProduct += (string szOrderId, int nStatus) =>
            {
                return true;
            };

        // This handler is assigned with = rather than +=, so it replaces any handler set earlier.
        // It finds the channel whose id the request sent as payload and pushes the error code into
        // it. When no channel has that id, the reply is dropped.
        RPGMServer.OnPktCheckPurchaseCondition = (int nPayload, int nError) =>
            {
                var channel = Channels.FindChannel(nPayload) as Channel<int>;
                if (channel != null)
                {
                    channel.Push(nError);
                }
                return true;
            };
    }

    public override void Update()
    {
        if (RPGMServer != null)
        {
            // Order per frame: server packets are processed first, so handlers can push into
            // channels before Channels.Update runs in the same frame.
            RPGMServer.Update();

            Channels.Update();
            // Time.deltaTime is in seconds and is scaled to whole milliseconds. For example,
            // 0.0167 s becomes 16 ms, because the int cast drops the fraction.
            ProcessTicketRegen((int)(Time.deltaTime * 1000));
        }
        base.Update();
    }

    public void ActivateApp()
    {
    }

    public override void ClearNetworkNotice()
    {
        base.ClearNetworkNotice();

        // 로딩 스크립트가 켜져있을 경우, 끈다.
        SceneManager.Instance.OffLoadingPopup();

        if (SceneManager.Instance.LastMenuLocation == EMainMenuLocation.MainMenu_Ranking)
        {
            // Besides the base cleanup and closing the loading popup, the ranking screen gets its
            // own error handling when it was the last main-menu location.
            ProcessRakingSceneError();
        }
    }

    #region Command  
    /// <summary>
    /// Logs, for every command in the server stats, its id and name together with min, max,
    /// average, call count and send tick count.
    /// </summary>
    public void PrintStats()
    {
        CommandStats stats = RPGMServer.Stats;
        NetLog(string.Format("connected: {0}", RPGMServer.Socket.IsConnected()));
        foreach (KeyValuePair<int, CommandStats.Command> command in stats.Commands)
        {
            NetLog(string.Format("{0}({1}) min:{2} max:{3}, avg:{4}, call:{5}, tickcount:{6}",
        command.Key, Protocol.RPGM2ClientPackets.Command.ToString(command.Key), command.Value.Min, command.Value.Max, command.Value.Average, command.Value.CallCnt, command.Value.SendTickCount));
        }
    }

    public void PrintStatsForPending()
    {
        CommandStats stats = RPGMServer.Stats;
        NetLog(string.Format("connected: {0}", RPGMServer.Socket.IsConnected()));
        foreach (KeyValuePair<int, CommandStats.Command> command in stats.Commands)
        {
            // Only commands with a positive SendTickCount are logged here; the rest are skipped.
            if (0 < command.Value.SendTickCount)
            {
                NetLog(string.Format("{0}({1}) min:{2} max:{3}, avg:{4}, call:{5}, tickcount:{6}",
                    command.Key, Protocol.RPGM2ClientPackets.Command.ToString(command.Key), command.Value.Min, command.Value.Max, command.Value.Average, command.Value.CallCnt, command.Value.SendTickCount));
            }
        }
    }

    // Ticket Regen 체크
    public bool ProcessTicketRegen(int delta)
    {
        // Skips regen and heartbeat handling completely while AccessToken is 0, for example after
        // Logout. The method returns true on every path.
        if (AccessToken == 0)
        {
            return true;
        }

        if (RegenTime.Check(delta))
        {
            // Compared in milliseconds: if the oldest heartbeat has gone unanswered for 60000 ms
            // or more, pending heartbeats are cleared and a reconnect starts instead of sending
            // another heartbeat.
            if (HeartBeatInterval.GetFirstPendingInterval() >= 60000) // 1 min
            {
                NetLog("HeartBeat Check failed.");

                // Reconnect
                HeartBeatInterval.Reset();
                Reconnect();
            }
            else
            {
                // Send Heartbeat
                SendHeartBeat();
            }
        }

        // Runs less often than every frame, on the cadence UIDisplayTurn decides, and copies the
        // remaining regen seconds to the player and to the back scene when it exists.
        if (UIDisplayTurn.IsTurn(delta, 1))
        {
            PlayerPawn.Instance.MyTicketRegenTime = RegenTime.RemainSec;

            if (SceneManager.Instance.BasicBackScene != null)
            {
                SceneManager.Instance.BasicBackScene.RefreshRegenTime();
            }
        }

        return true;
    }

    public void SendHeartBeat()
    {
        uint sequence;
        // Start records the send as pending and gives out the sequence number. The same number is
        // sent in the packet so that the reply can be matched to this entry.
        HeartBeatInterval.Start(out sequence);
        NetLog("HeartBeat Seq.{0} Pending:{1} FristPendingInterval:{2}", sequence, HeartBeatInterval.PendingCnt, HeartBeatInterval.GetFirstPendingInterval());
        RPGMServer.Sender.SendPktTicketRegen(AccessToken, sequence);
        AnalyticsEventHelper.LogHeartBeat("PktTicketRegen", sequence);
    }

    public void OnHeartBeat(Interval interval)
    {
        StringBuilder sb = new StringBuilder();
        // Last is logged every time; min, max, average and the pending count are added only once
        // the interval reports valid data.
        sb.AppendFormat("TTL(ms):{0}", interval.Last);
        if (interval.IsValid())
        {
            sb.AppendFormat(" min:{0} max:{1} average:{2} pendding:{3}", interval.Min, interval.Max, interval.Average, interval.PendingCnt);
        }
        NetLog(sb.ToString());
    }

    public void OnTicketRegen(int nRegen, int nIncrease, int nTotal)
    {
        // Ticket Regen
        this.RegenTime.Reset(300);

        // The server's total replaces the local ticket count instead of adding the increase to it,
        // and the user info display is refreshed.
        PlayerPawn.Instance.MyNormalTicketCount = nTotal;
        SceneManager.Instance.RefreshGameUserInfo();

        NetLog("Regen: {0} Increase: {1} Total: {2}", nRegen, nIncrease, nTotal);
    }

    // PVP 배틀을 위한 최초 사전입력 세팅
    void PreparePVPBattle(int BattleIndex)
    {
        // Index 0 marks the first battle of a PVP series: the current deck is sent to the server
        // and the previous winner is cleared.
        if (BattleIndex == 0)
        {
            SendSetCurrentPlayerDeck(PlayerPawn.Instance.CurrentDeckId);
            BattleScene.ResetPVPBattleWinner();
        }

        // When a match starts from the main menu, the deck is saved so it can be restored later.
        // From the result scene, the card back view is closed and a deck modified there is
        // restored.
        if (SceneManager.Instance.GetCurrentRPGMScene() == ERPGMUnityScene.RPGM_MainMenu)
        {
            // In MainMenu, Run matching
            // Save prev deck data
            PlayerPawn.Instance.SaveDeckOriginAt();
        }
        else if (SceneManager.Instance.GetCurrentRPGMScene() == ERPGMUnityScene.RPGM_Result)
        {
            // In ResultScene, Restore Deck
            if (SceneManager.Instance.CardBack != null)
            {
                SceneManager.Instance.CardBack.OnExit();
            }

            SceneManager.Instance.resultScene.RestoreDeckIfModified();
        }

        // Battle state is set before the record stream is read, so the battle reads as a PVP
        // battle that has not finished.
        BattleScene.PVPBattleIndex = BattleIndex;
        BattleScene.LastBattleType = EBattleType.Battle_PVP;
        ResultScene.SetPVPBattleFinished(false);

        // matching complete! start battle.
        BattleSimulator.Instance.BeginReadRecordStreamData(true);
    }

    #endregion
    #region Server Protocol

    public void SendPktCheckPurchaseConditionAsync(Action succeed, Action<int> failed = null) 
    {
        // Post-increment: the first request after Start uses channel 0, the next one 1, and so on.
        // The same id goes out as the payload the server echoes back.
        int channelId = ChannelId++;
        // The callback is registered before the packet is sent, so a reply cannot arrive for a
        // channel that does not exist yet. A result of 0 runs succeed; any other code goes to
        // failed, which is optional.
        Channels.CreateChannel<int>(channelId).GetAsync(result =>
        {
            if (result == 0)
            {
                succeed.Invoke();
            }
            else if (failed != null)
            {
                failed.Invoke(result);
            }
            return false;
        });

        RPGMServer.Sender.SendPktCheckPurchaseCondition(AccessToken, channelId);
    }

    #endregion

    #region Connection

    public void Connect()
    {
        NetLog("Connect");
        
        // Resets the regen timer before connecting, so heartbeat timing starts over for the new
        // connection.
        RegenTime.Reset(0);
        RPGMServer.Connect(RPGMServerIP, RPGMServerPort);
        
    }

    public void Disconnect()
    {
        NetLog("Disconnect");
        RPGMServer.Disconnect();
    }

    public bool Reconnect()
    {
        // The counter and ReconnectPopup only ever increase or get set within these methods, so
        // once the popup has been shown, later calls only clear notices and return true.
        ReconnectCnt++;
        NetLogError("Reconnect {0}", ReconnectCnt);
        ClearNetworkNotice();

        if (ReconnectPopup == false)
        {
            // Trace: the first call makes the count 1 and calls Connect if a token exists. The
            // second call makes it 2, shows the popup and returns false, and pressing OK there
            // goes back through the auth server.
            if (ReconnectCnt >= 2)
            {
                ReconnectPopup = true;

                PopupManager.Instance.PushPopupDialog(RPGMLocalization.instance.Get(Const.ETextIdGroup.POPUP, "STR_POPUP_MSG_NETWORK_RECONNECT"), string.Empty, (int)PopupManager.EPopupButtonFlags.OK, delegate()
                {
                    NetworkManager.Instance.ReconnectAuthServer();
                });
                return false;
            }
            else if (AccessToken != 0)
            {
                Connect();
            }
        }
        return true;
    }

    public void Logout()
    {
        // The token is cleared before disconnecting, so ProcessTicketRegen stops sending
        // heartbeats and Reconnect will not call Connect.
        AccessToken = 0;
        Disconnect();
    }

    #endregion

    public int GetLanguage()
    {
        // Server language code: "Korean" maps to 0, while "English" and every other language map
        // to 1.
        int language = 1;
        if ("English" == RPGMLocalization.instance.currentLanguage)
        {
            language = 1;
        }
        else if ("Korean" == RPGMLocalization.instance.currentLanguage)
        {
            language = 0;
        }
        return language;
    }
}
