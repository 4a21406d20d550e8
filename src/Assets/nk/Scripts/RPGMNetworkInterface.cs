/*
 * Client-side handlers for a game server session, written as one part of a partial network
 * interface class. Connecting sends an init-session packet. Its reply either prompts for a
 * nickname or opens the game, and opening or creating a game starts a fan-out of data requests
 * such as cards, jokers, card packs, quests, league, tickets and messages. The user-data reply
 * then fills PlayerPawn and later asks for dungeon clear state. Sends are paired with
 * PostSendPacket and replies with PostReceivePacket, and AccessToken is the shared state that
 * nearly every request carries. OnPktError routes server errors by command and error code to
 * popups, retries or specific handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Protocol;
using Engine;
using Klayge;
using UnityEngine;

public partial class RPGMNetworkInterface : BaseNetworkInterface
{
    /// <summary>
    /// Maps the running Unity platform to an integer: editor (Windows or macOS) gives 1, Android 2
    /// and iPhone 3. Any other platform, such as a desktop standalone build, falls through and
    /// returns 0.
    /// </summary>
    public int GetPlatform()
    {
        int platform = 0;
        if ( Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            platform = 1; // editor
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            platform = 2; //android
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platform = 3; //ios
        }
        return platform; 
    }

    /// <summary>
    /// Unlike GetPlatform, this ignores the running platform and always reports 2. That value is
    /// sent with SendPktOpenGame and SendPktCreateGame.
    /// </summary>
    public int GetBuildPlatform() 
    {
         return 2; //android
    }
    
    /// <summary>
    /// Connection-refused errors schedule an auth-server reconnect after
    /// NetworkManager.DelayTimeSec, while Shutdown and NetworkDown call Reconnect directly. Every
    /// other socket error only gets logged. The log line runs after the reconnect call for every
    /// error.
    /// </summary>
    public void OnSocketError(System.Net.Sockets.SocketError error)
    {
        if ( error == System.Net.Sockets.SocketError.ConnectionRefused )
            NetworkManager.Instance.ReconnectAuthServer(NetworkManager.DelayTimeSec);
        else if ( error == System.Net.Sockets.SocketError.Shutdown )
            Reconnect();
        else if ( error == System.Net.Sockets.SocketError.NetworkDown )
            Reconnect();

        NetLogError("SocketError: {0}", error.ToString());
    }

    /// <summary>
    /// On a successful connect, the waiting and reconnect counters and the reconnect-popup flag are
    /// reset before the first packet is sent. A retry cycle therefore starts from zero after each
    /// good connection. A failed connect is only logged here.
    /// </summary>
    void OnConnect(bool success)
    {
        NetLog("RPGM: OnConnect {0}", success);
        if (success == true)
        {
            mNumberOfWaitting = 0;
            ReconnectCnt = 0;
            ReconnectPopup = false;

            // The session init carries the current AccessToken and the card list hash code from
            // RPGMManager. PostSendPacket is called only when the sender reports the packet was
            // queued.
            if (RPGMServer.Sender.SendPktInitSession(9, AccessToken, 21, RPGMManager.Instance.CardListHashCode) == true)
                PostSendPacket();
        }
    }

    /// <summary>
    /// Every disconnect triggers Reconnect, whatever the success flag says.
    /// </summary>
    void OnDisconnect(bool success)
    {
        NetLog("RPGM: OnDisconnect {0}", success);
        Reconnect();
    }

    // 에러 핸들러(굳이 client단에서 방어하지 않길 바랍니다.)
    void OnParseException(System.Exception exception)
    {
        // The network notice is cleared first so the exception popup is not left behind a waiting
        // indicator. The raw exception text becomes the popup body.
        ClearNetworkNotice();
		PopupManager.Instance.PushPopupDialog(exception.ToString(), Global.GetPopupTitle("STR_POPUP_TITL_EXCEPTION"), (int)PopupData.ePopupStyle.PopupStyle_Ok, -250f, null, null);
        Debug.LogException(exception);
    }

    // 커맨드 로그(스킵가능)
    void OnParseBegin(int command)
    {
    }
    void OnParseEnd(int command)
    {        
    }

    /// <summary>
    /// Stores the server-issued access token, which every later request in this class sends. A
    /// freshly created GUID means no game account exists yet, so the user is asked for a nickname
    /// instead of opening a game. Otherwise an open-game request is sent, and the tutorial start
    /// block stays active until OnPktOpenGame or OnPktCreateGame turns it off.
    /// </summary>
    public bool OnPktInitSession(int nServerVersion, int nAccessToken)
    {
        PostReceivePacket();

        NetLog(string.Format("{0} OnPktInitSession version:{1}", System.DateTime.Now.ToShortTimeString(), nServerVersion));

        AccessToken = nAccessToken;

        if (GuidCreated == true)
        {
            AskUserToEnterNickName();
        }
        else
        {
            if (RPGMServer.Sender.SendPktOpenGame(AccessToken, SessionId, Guid, GetLanguage(), GetBuildPlatform()) == true)
            {
                TutorialManager.Instance.SetStartBlockActive(true);
                PostSendPacket();
                NetLog("SendPktOpenGame");
            }
        }

        return true;
    }

    /// <summary>
    /// Runs once basic user data has been applied. It raises the tutorial flag before restoring the
    /// tutorial, so the restore can see that user data has arrived.
    /// </summary>
    void OnEndOfUserBasicData()
    {        
        TutorialManager.Instance.RaiseFlag("FLAG_GOT_USER_DATA");
        TutorialManager.Instance.RestoreTutorial();
    }

    /// <summary>
    /// Sends the batch of data requests that follows a game open or create. The replies arrive in
    /// separate handlers in any order, except that the card list reply chains into the deck list
    /// request itself.
    /// </summary>
    void RequestCardAndDungeounData()
    {
        SendPktGetTutorialState();
        SendReqestQuestList(0);
        SendPktRequestCardPackList();
        SendPktRequestJokerList();
        SendRequestPlayerCardList();

        RPGMServer.Sender.SendPktLimitedPvEGetModeBrief(AccessToken);
        RPGMServer.Sender.SendPktLimitedPvECardFilter(AccessToken, 1);
        RequestAllQuestList();

        // Any purchases still pending in the billing service are consumed here. Each consume that
        // succeeds is reported to the server with SendPktBuyPackage, using the shop id and order
        // id handed to the callback.
        BillingService.Instance.ConsumeInventory((bool success, int shopId, string orderId) => {
            //========================================
            // NOTE: ConsumeInventory의 콜백을 UnityPurchasingHelper에창 받으면 로그창도 너무 길어지니 그냥 RPGMNetWorkInterface에서 콜백을 호출하여 처리한다.
            //========================================
            Debug.Log(string.Format("ConsumeInventory {0} shopId:{1} orderId:{2}", success, shopId, orderId));
            if(success)
            {
                RPGMServer.Sender.SendPktBuyPackage(AccessToken, shopId, orderId);
            }
        });
    }

    /// <summary>
    /// Handles the reply to the nickname-based account creation sent from OnConfirmChangeNickName.
    /// It stores the user brief, resets the local card list and triggers the same request fan-out
    /// as OnPktOpenGame. It also clears NetworkManager.GuidCreated, so the next OnPktInitSession
    /// opens the game instead of asking for a nickname again, and logs a create-game analytics
    /// event.
    /// </summary>
    public bool OnPktCreateGame(string szGameGuid, GameUserBrief Brief)
    {
        PostReceivePacket();

        NetLog(string.Format("OnPktCreateGame guid:{0} gameid:{1}", szGameGuid, Brief.nGameId));
        GameUser = Brief;

        PlayerPawn.Instance.MyNickName = Brief.szNickName;
        PlayerPawn.Instance.MyUserId = Brief.nGameId;

        // The card list is cleared before new requests go out because OnPktRequestCardList appends
        // cards with AddOwnedCard. Without this, cards would be duplicated.
        PlayerPawn.Instance.ClearCardList();
        SceneManager.Instance.SetMainUserInfo();
        RequestCardAndDungeounData();

        RPGMServer.Sender.SendPktInitLeagueUser(AccessToken);
        RPGMServer.Sender.SendPktInitTicketRegen(AccessToken);
        RPGMServer.Sender.SendPktCheckDailyBonus(AccessToken);
        RPGMServer.Sender.SendPktCheckMessages(AccessToken);

        SendRequestConfig();

        NetworkManager.Instance.GuidCreated = false;
        TutorialManager.Instance.SetStartBlockActive(false);

        AnalyticsEventHelper.LogCreateGame();

        return true;
    }

    // 게임 접속
    public bool OnPktOpenGame(GameUserBrief Brief)
    {
        PostReceivePacket();

        NetLog(string.Format("OnPktInitGame gameid:{0}", Brief.nGameId));
        GameUser = Brief;

        PlayerPawn.Instance.MyNickName = Brief.szNickName;
        PlayerPawn.Instance.MyUserId = Brief.nGameId;

        PlayerPawn.Instance.ClearCardList();
        SceneManager.Instance.SetMainUserInfo();
        RequestCardAndDungeounData();

        RPGMServer.Sender.SendPktInitLeagueUser(AccessToken);
        RPGMServer.Sender.SendPktInitTicketRegen(AccessToken);
        RPGMServer.Sender.SendPktCheckDailyBonus(AccessToken);
        RPGMServer.Sender.SendPktCheckMessages(AccessToken);

        SendRequestConfig();

        TutorialManager.Instance.SetStartBlockActive(false);

        LinkUtils.GetLobby(SceneManager.Instance.OpenWebViewCallback);
        return true;
    }
    /// <summary>
    /// Only an invalid result acts: the network notice is cleared and the nickname prompt is shown.
    /// A valid result is just logged.
    /// </summary>
    public bool OnPktIsValidGame(bool bValid)
    {
        NetLog(string.Format("OnPktIsValidGame valid:{0}", bValid));
        if( bValid == false )
        {
            ClearNetworkNotice();
            AskUserToEnterNickName();
        }
        return true;
    }

    /// <summary>
    /// Resets any ranking-scene auto matching to None and removes the loading popup. It is used
    /// when the error code is 20000.
    /// </summary>
    void ProcessRakingSceneError()
    {
        if(null != SceneManager.Instance.RankingScene)
        {
            SceneManager.Instance.RankingScene.SetMatchingState(EAutoMatchingState.None);
        }

        SceneManager.Instance.OffLoadingPopup();
    }

    // 에러 통합 처리
    public bool OnPktError(short nCommand, short nErrorCode)
    {
        // Errors are checked in a fixed order. Command 311 is routed to OnPktError_GetBattleBrief
        // before any logging. Commands 12, 1 and 2 get their own handling, and error codes 20000
        // and 12001 apply to any command. The switch comes next. Switch cases that break, instead
        // of returning, fall through to the 10250 system-error popup or the generic "Cmd/Error"
        // popup, so those commands show their specific handling and a popup as well.
        PostReceivePacket();

        if (nCommand == 311)
        {
            OnPktError_GetBattleBrief();
            return true;
        }

        // The numeric command and error code are turned into names only for logging and for the
        // generic popup at the end.
        string szCommand = Protocol.RPGM2ClientPackets.Command.ToString(nCommand);
        string szError = Protocol.Define.Error.ToString(nErrorCode);

        NetLogError(string.Format("OnPktError command:{0}({1}) errorcode:{2}({3})", szCommand, nCommand, szError, nErrorCode));

        if( nCommand == 12)
        {
            return true;
        }
        else if( nCommand == 26 && nErrorCode == 11000)
        {
            ClearNetworkNotice();
            PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_WANTED_REFRESH", "STR_POPUP_TITL_ALERT", (int)PopupData.ePopupStyle.PopupStyle_Ok);
            return true;
        }
        // 연결 관련
        else if( nCommand == 1 )
        {
            // 중복 및 인증 실패
            if (nErrorCode == 10200)
            {
                ClearNetworkNotice();
                PopupManager.Instance.PushPopupDialog(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_RECONNECT_FAIL"), RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT"), (int)PopupData.ePopupStyle.PopupStyle_Ok, () => {Application.Quit();}, null, -250f);
            }
            // 버전 이상
            else if (nErrorCode == 10302)
            {
                PopupManager.Instance.PushPopupDialog(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_RECONNECT_FAIL"), RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT"), (int)PopupData.ePopupStyle.PopupStyle_Ok, () => {Application.Quit();}, null, -250f);   
            }
            // 브릴지 인증키를 가지고 인증서버로 다시 획득 로직
            else if (nErrorCode == 10050)
            {
                // The token is zeroed before the init-session packet is sent again, so the retry
                // goes out with AccessToken 0 rather than the rejected one.
                AccessToken = 0;
                if (RPGMServer.Sender.SendPktInitSession(9, AccessToken, 21, RPGMManager.Instance.CardListHashCode) == true)
                    PostSendPacket();
            }
            return true;
        }
        // 게임계정 생성 관련
        else if( nCommand == 2 )
        {
            // 접속 토큰이 중복됨, 다시 인증서버로 가서 받으라
            if( nErrorCode == 10050 )
            {
                Logout();//접속하기전에 이미 연결되었으므로(없애면 씬매니져, SendSeqNo도 이상해진다.)
                PopupManager.Instance.PushPopupDialog(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_SESSIONTERMINATED"), string.Empty, (int)PopupData.ePopupStyle.PopupStyle_Ok, () => {NetworkManager.Instance.ReconnectAuthServer();}, null, -250f);
                return true;
            }
            // DB문제로 유저 정보가 안 뽑힘
            else if (nErrorCode == 17000)
            {
                PopupManager.Instance.PushPopupDialog(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_LOADFAILED_GAMEUSER"), string.Empty, (int)PopupData.ePopupStyle.PopupStyle_Ok, () => {Application.Quit();}, null, -250f);   
                return true;
            }
            // 접속가능한 게임계정이 없음 - 닉네임 생성으로 이동
            else if (nErrorCode == 16001)
            {
                RPGMServer.Sender.SendPktIsValidGame(Guid);
                return true;
            }
            else if (nErrorCode != 11000 && nErrorCode != 10300)
            {
                RPGMServer.Sender.SendPktIsValidGame(Guid);
                return true;
            }
        }

        if( nErrorCode == 20000)
        {
            RankingScene.SetActiveMatchingServer(false);
            ProcessRakingSceneError();
            return true;
        }

        // This code applies to any command. The shop's buy button is re-enabled when the player is
        // in the shop, so a purchase that failed can be tried again. The Yes button routes to
        // OnClickBuyRune.
        if (nErrorCode == 12001)
        {
            ClearNetworkNotice();
            PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_RECHARGE_RUNE", "STR_POPUP_TITL_BUY", (int)PopupData.ePopupStyle.PopupStyle_YesNo, new PopupData.DelegateClick(OnClickBuyRune), null);
            if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP && null != SceneManager.Instance.ShopScene)
            {
                SceneManager.Instance.ShopScene.SetBuyButtonEnable(true);
            }
            return true;
        }

        switch( nCommand )
        {  
        case 24 :
           OnPktError_QuestList(nErrorCode);
           break;                
        case 30 :
            if(nErrorCode == 21008)
            {
                ClearNetworkNotice();
                PopupManager.Instance.PushPopupDialogLocalized("STR_Locked_LimitDungeon", "STR_POPUP_TITL_ALERT", (int)PopupData.ePopupStyle.PopupStyle_Ok);
            }
            return true;
        case 3000:
            if(nErrorCode == 21007)
            {
                PopupManager.Instance.PushPopupDialogLocalized("STR_Locked_Challenge", "STR_POPUP_TITL_ALERT", (int)PopupData.ePopupStyle.PopupStyle_Ok);
            }

            return true;
        case 44 :
            OnPktError_UpdateCardDeckName(nErrorCode);
            return true;

        case 301 :
            OnPktError_UpdateBattleCardDeck(nErrorCode);
            break;
        case 36 :
            OnPktError_UpdateBattleCardDeck(nErrorCode);
            break;

        case 50 :
            OnPktError_BuyItem(nErrorCode);
            return true;
        case 60 :
            OnPktError_BuyItem(nErrorCode);
            return true;
        case 62 :
            OnPktError_ExtendInventory(nErrorCode);
            return true;
        
        case 70 :
            OnPktError_BuyPackage(nErrorCode);
            return true;

        case 71:
            SceneManager.Instance.OffLoadingPopup();
            return true;

        case 75:
            OnPktError_StatUp(nErrorCode);
            break;
        case 76:
            SceneManager.Instance.OffLoadingPopup();
            break;

        case 201 :
            OnPktError_CancelMatching(nErrorCode);
            break;

		case 90 :
            OnPktError_RequestGameUserLeague(nErrorCode);
            break;

        case 91 :
            OnPktError_RequestLeagueUsers(nErrorCode);
            break;

        case 3:
            OnPktError_ChangeNickName();
            return true;
            
        case 501:
            OnPktErrorPopup("STR_POPUP_TITL_ERROR", "STR_POPUP_MSG_FRIEND_ADD_NOTFOUND");
            return true;

        case 41:
            OnPktErrorPopup("STR_POPUP_TITL_ERROR", "STR_CardInformation_Popup_SkillMax");        
            return true;

        case 3022:
            OnPktErrorPopup("STR_POPUP_TITL_ERROR", "STR_CardInformation_Popup_SkillMax");        
            return true;
        }

        // Reached only by commands not already answered above, or by switch cases that break. The
        // command number is formatted into the localized system-error text.
        if (nErrorCode == 10250)
        {
            ClearNetworkNotice();
            PopupManager.Instance.PushPopupDialog(string.Format(Global.GetPopupTitle("STR_POPUP_MSG_SYSTEMERROR"), nCommand), Global.GetPopupTitle("STR_POPUP_TITL_ERROR"), (int)PopupData.ePopupStyle.PopupStyle_Ok, -250f, null, null);
            return true;
        }

        ClearNetworkNotice();
        string title =  string.Format("Cmd:{0} Error:{1}", szCommand, szError);
        PopupManager.Instance.PushPopupDialog(title, Global.GetPopupTitle("STR_POPUP_TITL_ERROR"), (int)PopupData.ePopupStyle.PopupStyle_Ok, -250f, null, null);

        return true;
    }

    /// <summary>
    /// Shared popup for simple command errors. It removes the loading popup first, then looks up
    /// both the title and message as localization keys.
    /// </summary>
    void OnPktErrorPopup(string localTitle, string localMsg)
    {
        SceneManager.Instance.OffLoadingPopup();

        string title =  RPGMLocalization.instance.Get(0, localTitle);
        string content = RPGMLocalization.instance.Get(0, localMsg);
        PopupManager.Instance.PushPopupDialog(content, title, (int)PopupData.ePopupStyle.PopupStyle_Ok, null, null, -250f);
    }

    /// <summary>
    /// When the player is in the shop scene with a live ShopScene, the pending card confirm action
    /// is replayed. A rune purchase popup is then shown whenever ShopScene exists, so inside the
    /// shop both steps run.
    /// </summary>
    void OnClickBuyRune()
    {
        //if 룬충전 샵UI가 켜져 있는 상태면 룬을 그대로 사용하고, 꺼진 상태면 팝업만 다시 띄워준다.
        if(PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP && null != SceneManager.Instance.ShopScene && SceneManager.Instance.ShopScene)
        {
            SceneManager.Instance.ShopScene.OnCardConfirmClick();
        }

        if (SceneManager.Instance.ShopScene)
        {
            PopupScene.Instance.ShowBuyPopupRune();
        }
    }

    // 알림!
    public bool OnPktUpdateNotice(int nType)
    {
        NetLog(string.Format("OnPktUpdateNotice type:{0}", nType));
        if( nType == 1)
        {
            RPGMServer.Sender.SendPktRequestGameUser(AccessToken);
        }
        else if( nType == 2 )
        {
            // Clearing before the reload matters because card list replies append to the owned
            // list.
            PlayerPawn.Instance.ClearCardList();
            RPGMServer.Sender.SendPktRequestCardList(AccessToken);
        }
        else if( nType == 3 )
        {
            NetworkManager.Instance.ReconnectAuthServer();
        }
        return true;
    }

    // 최초 접속시 닉네임 입력
    public void AskUserToEnterNickName()
    {
        TutorialManager.Instance.SaveTutorialStep(string.Empty, false);

        string placeholder = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_ENTER_NICK_NAME");
        string title = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_NICKNAME");
        PopupManager.Instance.PushPopupDialog(placeholder, title, (int)PopupData.ePopupStyle.PopupStyle_OkCancelInput, new PopupData.DelegateClick(OnConfirmChangeNickName), new PopupData.DelegateClick(OnCancelChangeNickName), -250f);
        TutorialManager.Instance.SetStartBlockActive(true);
    }

    /// <summary>
    /// Handles a nickname error from the server (command 3). It shows an error popup and then
    /// reopens the nickname prompt, so the user can retry.
    /// </summary>
    void OnPktError_ChangeNickName()
    {
        SceneManager.Instance.OffLoadingPopup();
        string contents = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_INVALID_NICK_NAME");
        string title = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ERROR");
        PopupManager.Instance.PushPopupDialog(contents, title, (int)PopupData.ePopupStyle.PopupStyle_Ok, null, null, -250f);

        AskUserToEnterNickName();
    }

    /// <summary>
    /// A name is rejected when it equals the placeholder text, is empty, or has any character
    /// outside ASCII letters, Hangul syllables, digits and underscore. A name with any Hangul
    /// allows up to 8 characters; otherwise MAX_NICKNAME_LENGTH_NO_HANGUL is the limit. For example
    /// "abc!" fails the character check, a 9-character name with one Hangul syllable fails the
    /// length check, and "용사_01" (5 characters) passes.
    /// </summary>
    void OnConfirmChangeNickName()
    {
        string username = PopupManager.Instance.GetPopupUserInputString();
        string placeholder = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_ENTER_NICK_NAME");

        bool bInValidUserName = false;

        if( username == placeholder || string.IsNullOrEmpty(username) || Regex.IsMatch(username, @"[^a-zA-Z가-힣0-9_]+"))
        {
            bInValidUserName = true;        
        }
        else if( Regex.IsMatch(username, @"[가-힣]+"))
        {
            bInValidUserName = username.Length > 8;
        }
        else
        {
            bInValidUserName = username.Length > MAX_NICKNAME_LENGTH_NO_HANGUL;
        }

        if( bInValidUserName == true )
        {
            if (SceneManager.Instance.DeckScene != null)
            {
                // When a deck scene exists, a click-delay object under the current scene instance
                // is enabled before the prompt reopens.
                SceneManager.Instance.GetSceneInstance().transform.Find("DelayControll/ClickDelay_50").gameObject.SetActive(true);

            }
            AskUserToEnterNickName();
        }
        else
        {
            ClearNetworkNotice();
            RPGMServer.Sender.SendPktCreateGame(AccessToken, SessionId, Guid, GetLanguage(), GetBuildPlatform(), username);
        }
    }
    void OnCancelChangeNickName()
    {
        AskUserToEnterNickName();
    }

    public void SendPktRequestGameUser()
    {
        if( RPGMServer.Sender.SendPktRequestGameUser(AccessToken) == true)
            PostSendPacket();
    }

    /// <summary>
    /// Resets the regen timer to 300 and sets the normal ticket count from the server total, then
    /// refreshes the displayed user info.
    /// </summary>
    public bool OnPktInitTicketRegen(int nRegen, int nIncrease, int nTotal)
    {
        RegenTime.Reset(300);
        PlayerPawn.Instance.MyNormalTicketCount = nTotal;
        SceneManager.Instance.RefreshGameUserInfo();

        return true;
    }

    /// <summary>
    /// This packet doubles as a heartbeat reply. Passing the sequence number to
    /// HeartBeatInterval.End lets OnHeartBeat measure the round trip. The remaining regen time is
    /// applied on every tick, but ticket counts are only updated when nRegen is non-zero.
    /// </summary>
    public bool OnPktTicketRegen(uint nSeq, long nGlobalTick, int nRegen, int nIncrease, int nTotal, int nRemainTime)
    {
        HeartBeatInterval.End(nSeq);
        OnHeartBeat(HeartBeatInterval);

        RegenTime.Set(nRemainTime);
        NetLog("RemainTime: {0}", nRemainTime);

        if(nRegen != 0)
        {
            //클라에서유저정보요청 패킷을보내는대신, 서버에서 보내주던 정보 직접처리
            OnTicketRegen(nRegen, nIncrease, nTotal);
        }

        return true;
    }

    /// <summary>
    /// Applies the full user snapshot to PlayerPawn: currencies, tickets, open flags, inventory
    /// limits and boost expiries. It then drives the follow-up steps, which include the battle
    /// brief if a battle is in progress, the nickname prompt if none is set, tutorial restore, the
    /// review event request, chat player info, and finally the dungeon clear request.
    /// </summary>
    public bool OnPktRequestGameUser(GameUserBrief Brief, GameUserProperty Property, GameUserExpiration Expiration, long nServerDateTick, int nInventoryMax, bool bIsBattle, GameUserOpenFlag OpenFlag)
    {
        PostReceivePacket();

        NetLog(string.Format("OnPktRequestGameUser GameID:{0}, gold:{1}, rune:{2}, normal ticket:{3}," +
            " premium ticket: {4}, servertick: {5}, inventorymax: {6}, battle:{7}", 
            Brief.nGameId, Property.nGameGold, Property.nGameRune, Property.nNormalTicket, Property.nPremiumTicket, nServerDateTick, nInventoryMax, bIsBattle));

        // The server tick is treated as seconds since 1970-01-01 UTC shifted by 9 hours. For
        // example, a tick of 3600 gives 1970-01-01 10:00. The result is used only for logging.
        System.DateTime dtServer = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc).AddHours(9).AddSeconds(nServerDateTick);
        NetLog(string.Format("server date: {0} {1}", dtServer.ToLongDateString(), dtServer.ToLongTimeString()));

        NetLog(string.Format("Server: {0}", nServerDateTick));
        NetLog(string.Format("BattleSpeed2x: {0}", Expiration.nBattleSpeed2xTick));
        NetLog(string.Format("Exp2x: {0}", Expiration.nExp2xTick));
        NetLog(string.Format("Gold2x: {0}", Expiration.nGold2xTick));

        PlayerPawn.Instance.MyGold = Property.nGameGold;
        PlayerPawn.Instance.MyRune = Property.nGameRune;
        PlayerPawn.Instance.MyNormalTicketCount = Property.nNormalTicket;
        PlayerPawn.Instance.MyPremiumTicketCount = Property.nPremiumTicket;
        
        // The three boost expiries are zeroed first, so a boost whose expiration tick is 0 or less
        // stays at 0 instead of keeping an older value.
        PlayerPawn.Instance.MyExpX2ExpiryDate = 0;
        PlayerPawn.Instance.MyGoldX2ExpiryDate = 0;
        PlayerPawn.Instance.MyTimeX2ExpiryDate = 0;


        PlayerPawn.Instance.MyLimitedPvEOpen = OpenFlag.bLimitedPvEOpen;
        PlayerPawn.Instance.MyNormalMaxDungeonId = OpenFlag.nNormalDungeonMaxId;
        PlayerPawn.Instance.MyBossRushMaxDungeonId = OpenFlag.nBossRushDungeonMaxId;
        PlayerPawn.Instance.MyLimitedDungeonOpen = OpenFlag.bLimitedDungeonOpen;
        PlayerPawn.Instance.MyOpenWeek = OpenFlag.nWeek;
        // The win count comes from GameUser, the brief stored by OnPktOpenGame or OnPktCreateGame,
        // not from this packet.
        PlayerPawn.Instance.MyWinCount = GameUser.nTotalWin;
		
		Debug.Log("##### WinCount = " + GameUser.nTotalWin);
		
        GameObject menu = GameObject.FindWithTag("MainMenu");
		if (null != menu && null != menu.gameObject)
		{
			menu.gameObject.GetComponent<MenuMainNewMark>().Init();
		}

        PlayerPawn.Instance.ServerDateTickTime = nServerDateTick;
        if (Expiration.nExp2xTick > 0)
        {
            // The remaining boost time is the expiration tick minus the server tick, and a
            // negative difference is clamped up to 0. For example, an expiry of 1000 with a server
            // tick of 400 gives 600, while an expiry of 300 gives 0.
            PlayerPawn.Instance.MyExpX2ExpiryDate = Expiration.nExp2xTick - nServerDateTick;
            PlayerPawn.Instance.MyExpX2ExpiryDate = Mathf.Clamp(PlayerPawn.Instance.MyExpX2ExpiryDate, 0, PlayerPawn.Instance.MyExpX2ExpiryDate);
        }
        if (Expiration.nGold2xTick > 0)
        {
            PlayerPawn.Instance.MyGoldX2ExpiryDate = Expiration.nGold2xTick - nServerDateTick;
            PlayerPawn.Instance.MyGoldX2ExpiryDate = Mathf.Clamp(PlayerPawn.Instance.MyGoldX2ExpiryDate, 0, PlayerPawn.Instance.MyGoldX2ExpiryDate);
        }
        if (Expiration.nBattleSpeed2xTick > 0)
        {
            PlayerPawn.Instance.MyTimeX2ExpiryDate = Expiration.nBattleSpeed2xTick - nServerDateTick;
            PlayerPawn.Instance.MyTimeX2ExpiryDate = Mathf.Clamp(PlayerPawn.Instance.MyTimeX2ExpiryDate, 0, PlayerPawn.Instance.MyTimeX2ExpiryDate);
        }
        

        if (SceneManager.Instance.BasicBackScene != null) 
            SceneManager.Instance.BasicBackScene.RefreshAll();


        PlayerPawn.Instance.SetInventoryMax(nInventoryMax);
        PlayerPawn.Instance.SetInventoryExpansionMax(OpenFlag.nInventoryMax);

        if (bIsBattle)
            SendGetBattleBrief();

        PopNetworkNotice();

        if (string.IsNullOrEmpty(Brief.szNickName))
        {
            AskUserToEnterNickName();
        }

        OnEndOfUserBasicData();
        PlayerPawn.Instance.UpdateOwnedSpecialCard();
        SendPktRequestEventReview();

        SceneManager.Instance.RefreshGameUserInfo();

        NetworkManager.Instance.ChatServer.InitialzePlayerInfo();

        SendRequestDungeonClear();
        return true;
    }

    public void SendRequestPlayerCardList()
    {
		// The error-card counter is reset before requesting cards, because OnPktRequestCardList
		// adds 1 for each card whose code has no local data.
		PlayerPawn.Instance.ResetErrorCard();
        if (RPGMServer.Sender.SendPktRequestCardList(AccessToken) == true)
        {
            PostSendPacket();
            NetLog("SendRequestPlayerCardList");
        }
    }

    /// <summary>
    /// Cards arrive in pages. Each card is built from its brief and local card data and then
    /// appended, and cards with unknown codes are skipped and counted as errors. Every page resets
    /// the receive time-out. A next-page value of 0 marks the final page, which updates the card
    /// count, completes the receive and then requests the deck list.
    /// </summary>
    public bool OnPktRequestCardList(int nNextPage, List<CardBrief> Cards)
    {
        NetLog(string.Format("OnPktRequestCardList next page{0}, card count:{1}", nNextPage, Cards.Count));
        for (int i = 0; i < Cards.Count; i++)
        {
            NativeCardBrief n = new NativeCardBrief();
            n.CardCode = Cards[i].szCode;
            n.UniqueID = Cards[i].nGid;
            n.SkillLevel_1 = Cards[i].nNormalSkillLevel[0];
            n.SkillLevel_2 = Cards[i].nNormalSkillLevel[1];
            n.SkillLevel_3 = Cards[i].nNormalSkillLevel[2];
            n.SkillLevel_4 = Cards[i].nNormalSkillLevel[3];
            n.RandomSkill = Cards[i].nRandomSkillIndex;
            n.RandomSkill_Level= Cards[i].nRandomSkillLevel;
            n.UltiSkillLevel = Cards[i].nUltiSkillLevel;

            CardData data = new CardData();
            if (RPGMCombatSystem.FindCardData(Cards[i].szCode, data) == false)
            {
                NetLogError("FAILED FINDCARDDATA " + Cards[i].szCode);
                PlayerPawn.Instance.AddErrorCard(1);
                continue;
            }

            PlayerCard player = new PlayerCard(n, data);
            player.Build(null);
            player.SetLevel(Cards[i].nLevel);
            player.SetExp(Cards[i].nExp);
            player.SetSkillPoint(Cards[i].nSkillPoint);
            player.SetAddStr(Cards[i].nStr);
            player.SetAddDex(Cards[i].nDex);
            player.SetAddAgi(Cards[i].nAgi);
            player.SetAddInt(Cards[i].nInt);
            player.SetAddWis(Cards[i].nWis);
            player.SetAddCon(Cards[i].nCon);

            for (int j = 0; j < Cards[i].nItemId.Count; ++j)
            {
                player.SetWeaponItem(j, Cards[i].nItemId[j], Cards[i].nItemParameter[j]);
            }
            // The item in the card's selected slot is equipped by indexing the item id list with
            // nItemSlotNumber, after all slots have been filled.
            player.UseWeaponItem(Cards[i].nItemId[Cards[i].nItemSlotNumber]);

            player.SetItemSlotNumber(Cards[i].nItemSlotNumber);
            player.SetItemSlotExpansionCount(Cards[i].nItemSlotExpansionCount);
            player.SetExpBoost(Cards[i].bExpBoost);
            player.SetLevel11Date(Cards[i].nLevel11Date);
            // Passing -1, -1 marks the card as not yet placed in any deck. Deck membership is set
            // once the deck list, requested after the final page, arrives.
            player.SetUsedinDeck(-1, -1);
            PlayerPawn.Instance.AddOwnedCard(player);
        }
        
        PostReceivePacket_ResetTimeOut();
        if (nNextPage == 0 )
        {
            PlayerPawn.Instance.UpdateCardCount();
            PostReceivePacket();
            SendRequestPlayerDeckList();
        }

        return true;
    }

    public void SendPktRequestJokerList()
    {
        if( RPGMServer.Sender.SendPktRequestJokerList(AccessToken) == true)
        {
            NetLog("SendPktRequestJokerList : ");
            PostSendPacket();
        }
    }

    /// <summary>
    /// Sets the count for each joker type listed, then refreshes the owned special cards.
    /// </summary>
    public bool OnPktRequestJokerList(List<Protocol.JokerBrief> Jokers)
    {
        PostReceivePacket();

        NetLog("OnPktRequestJokerList : " + Jokers.Count);
        for (int i = 0; i < Jokers.Count; i++)
        {
            NetLog("Joker : " + Jokers[i].nType + " count : " + Jokers[i].nCount);
            PlayerPawn.Instance.SetJokerCard(Jokers[i].nType, Jokers[i].nCount);
        }

        PlayerPawn.Instance.UpdateOwnedSpecialCard();

        return true;
    }

    public void SendPktRequestCardPackList()
    {
        if (RPGMServer.Sender.SendPktRequestCardPackList(AccessToken) == true)
        {
            NetLog("SendPktRequestCardPackList : ");

            PostSendPacket();
        }
    }

    /// <summary>
    /// Stores the count of each card pack by shop id. Pack types not in the list are left
    /// unchanged.
    /// </summary>
    public bool OnPktRequestCardPackList(List<CardPackBrief> CardPacks)
    {
        PostReceivePacket();

        NetLog("OnPktRequestJokerList : " + CardPacks.Count);
        for (int i = 0; i < CardPacks.Count; i++)
        {
            NetLog("Joker : " + CardPacks[i].nShopId + " count : " + CardPacks[i].nCount);

            PlayerPawn.Instance.SetCardPack(CardPacks[i].nShopId, CardPacks[i].nCount);
        }

        return true;
    }

    public void SendRequestDungeonClear()
    {
        if (RPGMServer.Sender.SendPktRequestDungeonClear(AccessToken) == true)
        {
            PostSendPacket();
        }
    }

    /// <summary>
    /// For each dungeon brief, each difficulty index builds a list of floors in which the first
    /// nUnlockFloor entries are true and the rest false. Difficulty index 3 takes its floor count
    /// from the boss rush data. For example, with 5 floors and an unlock count of 3 the list is
    /// true, true, true, false, false. A difficulty with zero floors is skipped. An unknown dungeon
    /// id breaks out of that brief's difficulty loop.
    /// </summary>
    public bool OnPktRequestDungeonClear(List<DungeonClearBrief> Briefs)
    {
        PostReceivePacket();

        bool beforeCleared = PlayerPawn.Instance.IsClearDungeonFloor(0, 0, 9);
        bool beforeBossrushCleared = PlayerPawn.Instance.IsClearDungeonFloor(0, 0, 19);
        // The limited PvE state is captured before the update, so a first clear can be detected by
        // comparing it with the state afterwards.
        bool beforeLimitedPveCleared = PlayerPawn.Instance.IsClearDungeonFloor(1, 0, 9); // 0번 제한 던전은 한번만 들어가므로 1단계 클리어만 검사한다.


        NetLog(string.Format("OnPktRequestDungeonClear count:{0}", Briefs.Count));

        List<bool> floors = null;
        foreach (var brief in Briefs)
        {
            for (int i = 0; i < brief.nUnlockFloor.Count; i++)
            {
                var dungeonIndex = brief.nId;
                var data = DataDungeon.GetByID(dungeonIndex);
                if(null == data)
                {
                    NetLog("DataDungeon Index is Null");
                    break;
                }

                var floorCount = data.GetLevels(0).GetFloorsCount();
                if (i == 3)
                {
                    floorCount = DatabaseManager.Instance.GetBossRushFloorCount(dungeonIndex, 0);
                }

                if (floorCount == 0)
                {
                    continue;
                }

                floors = new List<bool>(floorCount);
                NetLog(string.Format("dungeon={0}, difficulty={1}, brief.nUnlockFloor={2}", dungeonIndex, i, brief.nUnlockFloor[i]));
                // unlock된 개수만큼 앞에서부터 Y로 채워나간다.
                for (int j = 0; j < floorCount; j++)
                {
                    if( j < brief.nUnlockFloor[i] )
                    {
                        floors.Add(true);
                    }
                    else
                    {
                        floors.Add(false);
                    }
                }

                string s = string.Format("dungeon {0} clear data : ", dungeonIndex);
                for (int index = 0; index < floors.Count; index++)
                {
                    s += (floors[index] ? "Y" : "N") + "(" + index + "), ";
                }

                PlayerPawn.Instance.SetDungeonClearData(dungeonIndex, i, floors);
            }
        }

        // CAUTION : static변수값 초기화
        DungeonScene1.InitStaticDungeonIndex();
        DungeonScene2.InitStaticFloorIndex();

        bool afterCleared = PlayerPawn.Instance.IsClearDungeonFloor(0, 0, 9);
        bool afterBossrushCleared = PlayerPawn.Instance.IsClearDungeonFloor(0, 0, 19);
        bool afterLimitedPveCleared = PlayerPawn.Instance.IsClearDungeonFloor(1, 0, 9);

        if (SceneManager.Instance.resultScene != null)
        {
            SceneManager.Instance.resultScene.SetupRetryButtons();
            // The review popup is flagged only when the limited PvE floor checked above changed
            // from not cleared to cleared in this update, and the review event is not yet
            // completed.
            if (!beforeLimitedPveCleared && afterLimitedPveCleared && !PlayerPawn.Instance.MyCompletedReviewEvent)
            {
                SceneManager.Instance.resultScene.bShowReviewPopup = true;
            }
        }

        SceneManager.Instance.SetLastDungeonInfo();

        return true;
    }

    /// <summary>
    /// Runs when an open-dungeon request times out. It re-enables the go-to-dungeon button so the
    /// player can try again.
    /// </summary>
    void OnTimeOutDungeon()
    {
        SceneManager.Instance.DungeonScene2.SetGoToDungeonButton(true);
        NetLog("OnTimeOutDungeon");
    }
    /// <summary>
    /// Registers OnTimeOutDungeon only when the open-floor packet was actually queued. If no reply
    /// arrives, the dungeon button is re-enabled.
    /// </summary>
    public void SendOpenDungeonFloor(int dungeonIndex, int difficulty, int floorIndex, int NormalTicket, int PremiunTicket)
    {
        if (RPGMServer.Sender.SendPktOpenDungeonFloor(AccessToken, dungeonIndex, difficulty, floorIndex, NormalTicket, PremiunTicket) == true)
        {
            PostSendPacket();
            NetLog(string.Format("SendOpenDungeonFloor dungeonid:{0}, difficulty:{1}, floor:{2}", dungeonIndex, difficulty, floorIndex));
            AddTimeOutDelegate(OnTimeOutDungeon);
        }
    }
}
