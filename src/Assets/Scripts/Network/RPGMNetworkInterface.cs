/*
 * Handles the review event, ban and exit notices, card level 11 purchases, attendance, message
 * rewards and the limited PvE mode over the server connection. Each Send method asks
 * RPGMServer.Sender to send and, only when that returns true, calls PostSendPacket and logs. Most
 * On handlers call PostReceivePacket, update PlayerPawn, SceneManager and popups, and return true.
 * The limited PvE handlers share the static LimitedPVEScene fields and PlayerPawn's limited mode
 * cards: opening or continuing a mode fills them, packs are opened while CardPackCount is above
 * zero, the deck is saved, a floor is opened and its battle record is streamed in, and closing or
 * giving up clears them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetworkCore;
using Protocol;

// 이벤트(리뷰), 알림(밴/종료/메시지/출석), 11레벨, 제한 PvE(도전 모드)
public partial class RPGMNetworkInterface : BaseNetworkInterface
{
    //
    // 리뷰 이벤트
    //
    public void SendPktRequestEventReview()
    {
        // When the send fails, nothing else happens: no PostSendPacket call and no log line.
        if (RPGMServer.Sender.SendPktRequestEventReview(AccessToken))
        {
            PostSendPacket();
            NetLog("SendPktRequestEventReview");
        }
    }

    public bool OnPktRequestEventReview(bool bReview)
    {
        PostReceivePacket();
        NetLog("OnPktRequestEventReview review:{0}", bReview);

        // Only the completion flag is stored here; no reward is granted in this handler.
        PlayerPawn.Instance.MyCompletedReviewEvent = bReview;
        return true;
    }

    public bool OnPktEventReview(int nGold, int nRune, int nPremiumTicket)
    {
        PostReceivePacket();
        NetLog("OnPktEventReview gold:{0}, rune:{1}, premiumTicket:{2}", nGold, nRune, nPremiumTicket);

        // The event is marked done before the rewards are added, whatever the amounts are.
        PlayerPawn.Instance.MyCompletedReviewEvent = true;
        PlayerPawn.Instance.AddGold(nGold);
        PlayerPawn.Instance.AddRune(nRune);
        PlayerPawn.Instance.MyPremiumTicketCount += nPremiumTicket;
        PlayerPawn.Instance.UpdateOwnedSpecialCard();
        SceneManager.Instance.RefreshGameUserInfo();

        // The amounts are added even when there is no PopupScene, but no popup shows then. A zero
        // amount gets no entry, so gold 500, rune 0 and one ticket queue two entries.
        if (PopupScene.Instance != null)
        {
            if (nGold > 0)
                PopupScene.Instance.AddEventReward(EventRewardData.EventRewardType.Gold, nGold);
            if (nRune > 0)
                PopupScene.Instance.AddEventReward(EventRewardData.EventRewardType.Rune, nRune);
            if (nPremiumTicket > 0)
                PopupScene.Instance.AddEventReward(EventRewardData.EventRewardType.PremiumTicket, nPremiumTicket);

            // One popup opens for everything queued above.
            PopupScene.Instance.OpenEventReward(PopupScene.eRewardPopupType.EventReward_OpenEventPopup);
        }
        return true;
    }

    //
    // 서버 알림: 이용 정지, 접속 종료
    //
    public bool OnPktNoticeBan(long nBanTick)
    {
        // nBanTick is counted in seconds from the Unix epoch. The date is moved nine hours past
        // UTC before it is formatted, so a tick of 0 shows as 1970-01-01 09:00.
        System.DateTime dtBan = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc).AddHours(9).AddSeconds(nBanTick);
        NetLog("OnPktNoticeBan until {0}", dtBan);

        ClearNetworkNotice();
        string msg = string.Format(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_NOTICE_BAN"), dtBan.ToString("yyyy-MM-dd HH:mm"));
        // The Ok callback quits the application, so the player cannot go on past the ban dialog.
        PopupManager.Instance.PushPopupDialog(msg, Global.GetPopupTitle("STR_POPUP_TITL_SYSTEM"), (int)PopupData.ePopupStyle.PopupStyle_Ok, () => {Application.Quit();}, null, -250f);
        return true;
    }

    public bool OnPktNoticeExit(int nType, string szMessage)
    {
        NetLog("OnPktNoticeExit type:{0}, message:{1}", nType, szMessage);

        ClearNetworkNotice();
        // The server text is shown as it is, not looked up as a localization key, and Ok quits the
        // application.
        PopupManager.Instance.PushPopupDialog(szMessage, Global.GetPopupTitle("STR_POPUP_TITL_SYSTEM"), (int)PopupData.ePopupStyle.PopupStyle_Ok, () => {Application.Quit();}, null, -250f);
        return true;
    }

    //
    // 카드 11레벨 (승룡 결정석)
    //
    public void SendPktBuyCardLevel11(long nCardId, int nShopId)
    {
        if (RPGMServer.Sender.SendPktBuyCardLevel11(AccessToken, nCardId, nShopId))
        {
            PostSendPacket(true);
            NetLog("SendPktBuyCardLevel11 gid:{0}, shopId:{1}", nCardId, nShopId);
            // The loading popup opened here is closed in OnPktBuyCardLevel11.
            SceneManager.Instance.OnLoadingPopup();
        }
    }

    public bool OnPktBuyCardLevel11(int nRune, long nCardId, int nShopId, int nPeriod, long nServerDateTick)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog("OnPktBuyCardLevel11 rune:{0}, gid:{1}, shopId:{2}, period:{3}", nRune, nCardId, nShopId, nPeriod);

        // nRune is the price, so it is subtracted by adding its negative.
        PlayerPawn.Instance.AddRune(-nRune);
        SceneManager.Instance.RefreshGameUserInfo();

        PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(nCardId);
        // A card the player no longer owns has still paid its rune cost above, but nothing else
        // changes for it.
        if (card == null)
        {
            return true;
        }

        // 기간(일) 동안 11레벨: 레벨 하나만큼 스킬 포인트가 늘어난다. (만료는 Global.ResetLevel11Item)
        card.SetLevel11Date(nServerDateTick + nPeriod * 86400L);
        // The expiry set just above is the server tick plus nPeriod days in seconds, so 7 days
        // adds 604800. The long literal keeps that product from overflowing int. Only a card below
        // level 11 gains the level and one skill point, so buying again for a card already at 11
        // just moves the expiry date and does not add a second point.
        if (card.GetLevel() < 11)
        {
            card.SetLevel(11);
            card.SetSkillPoint(card.GetSkillPoint() + 1);
        }

        // The card back view is refreshed only when SceneManager holds one. Otherwise only the
        // card data changes.
        if (SceneManager.Instance.CardBack != null)
        {
            SceneManager.Instance.CardBack.SetExItem();
            SceneManager.Instance.CardBack.SetExItemTime();
            SceneManager.Instance.CardBack.SetLevel();
            SceneManager.Instance.CardBack.RefreshSkillPoint();
            SceneManager.Instance.CardBack.SetLevel11(true);
        }
        return true;
    }

    public void SendPktRefreshEnableCardLevel11(List<long> ExpiredGids)
    {
        // Unlike the purchase, this send calls no PostSendPacket and opens no loading popup.
        if (RPGMServer.Sender.SendPktRefreshEnableCardLevel11(AccessToken, ExpiredGids))
        {
            NetLog("SendPktRefreshEnableCardLevel11 count:{0}", ExpiredGids.Count);
        }
    }

    public bool OnPktNoticeExpiredCardLevel11(List<long> Gids)
    {
        NetLog("OnPktNoticeExpiredCardLevel11 count:{0}", Gids.Count);
        // Each listed gid is reset through Global.ResetLevel11Item, and an empty list changes
        // nothing.
        for (int i = 0; i < Gids.Count; ++i)
        {
            Global.ResetLevel11Item(Gids[i]);
        }
        return true;
    }

    //
    // 출석 보상
    //
    public bool OnPktAttendanceReward(int nAttendanceSheet, int nAttendanceCount)
    {
        NetLog("OnPktAttendanceReward sheet:{0}, count:{1}", nAttendanceSheet, nAttendanceCount);
        // A count of 0 shows no popup, so index -1 is never passed. For example a count of 3 opens
        // reward index 2 of the sheet.
        if (nAttendanceCount > 0)
        {
            // 출석 n일째 = n-1 번째 보상
            SceneManager.Instance.SetOneDayEventPopup(nAttendanceSheet, nAttendanceCount - 1);
        }
        return true;
    }

    //
    // 메시지(우편): 알림을 받으면 확인 요청, 서버가 처리한 보상을 반영한다.
    //
    public void SendPktCheckMessage()
    {
        if (RPGMServer.Sender.SendPktCheckMessages(AccessToken))
        {
            NetLog("SendPktCheckMessage");
        }
    }

    public bool OnPktNoticeGetMessage()
    {
        NetLog("OnPktNoticeGetMessage");
        // During a battle the check request is not sent, and nothing in this handler sends it
        // later.
        if (PlayerPawn.Instance.GetCurrentScene() != ESCENE_STATUS.ESS_BATTLE)
        {
            SendPktCheckMessage();
        }
        return true;
    }

    public bool OnPktNoticeProcessMessage(MessageBrief Messages)
    {
        NetLog("OnPktNoticeProcessMessage id:{0}, type:{1}, item:{2}, amount:{3}", Messages.nId, Messages.nType, Messages.nItemId, Messages.nAmount);

        // None stays for Joker and for any type the switch does not list, so those show no reward
        // popup. Joker cards are still added to PlayerPawn.
        EventRewardData.EventRewardType rewardType = EventRewardData.EventRewardType.None;
        switch (Messages.nType)
        {
        case Protocol.Define.Message.Type.Gold:
            PlayerPawn.Instance.AddGold(Messages.nAmount);
            rewardType = EventRewardData.EventRewardType.Gold;
            break;
        case Protocol.Define.Message.Type.Rune:
            PlayerPawn.Instance.AddRune(Messages.nAmount);
            rewardType = EventRewardData.EventRewardType.Rune;
            break;
        case Protocol.Define.Message.Type.NormalTicket:
            PlayerPawn.Instance.MyNormalTicketCount += Messages.nAmount;
            rewardType = EventRewardData.EventRewardType.NormalTicket;
            break;
        case Protocol.Define.Message.Type.PremiumTicket:
            PlayerPawn.Instance.MyPremiumTicketCount += Messages.nAmount;
            rewardType = EventRewardData.EventRewardType.PremiumTicket;
            break;
        case Protocol.Define.Message.Type.CardPack:
            PlayerPawn.Instance.AddCardPack(Messages.nItemId, Messages.nAmount);
            rewardType = EventRewardData.EventRewardType.CardPack;
            break;
        case Protocol.Define.Message.Type.Joker:
            PlayerPawn.Instance.AddJokerCard(Messages.nItemId, Messages.nAmount);
            break;
        }

        // These refreshes run for every message type, whether the switch handled it or not.
        PlayerPawn.Instance.UpdateOwnedSpecialCard();
        SceneManager.Instance.RefreshGameUserInfo();

        if (rewardType != EventRewardData.EventRewardType.None && PopupScene.Instance != null)
        {
            // nItemId goes along with the amount, so the popup can tell which pack it was.
            PopupScene.Instance.AddEventReward(rewardType, Messages.nAmount, Messages.nItemId);
            PopupScene.Instance.OpenEventReward(PopupScene.eRewardPopupType.EventReward);
        }
        return true;
    }

    public bool OnPktNoticeProcessCardMessage(MessageBrief Messages, CardBrief Card)
    {
        NetLog("OnPktNoticeProcessCardMessage id:{0}, card:{1}", Messages.nId, Card.szCode);

        PlayerCard card = CardManager.Instance.CreateNewCard(Card);
        // When the card cannot be created, no confirmation popup shows.
        if (card != null && PopupScene.Instance != null)
        {
            PopupScene.Instance.SetCardConfirmPopup(card, 0);
        }
        return true;
    }

    //
    // 제한 PvE (도전 모드)
    //
    void SetLimitedModeBrief(LimitedModeBrief Brief)
    {
        NetLog("LimitedMode gid:{0}, pack:{1}, fail:{2}, stage:{3}, floor:{4}", Brief.nGid, Brief.nCardPackCount, Brief.nFailCount, Brief.nStage, Brief.nFloor);

        // These static fields carry the mode state between scenes. Brief.nStage is only logged and
        // is not stored.
        LimitedPVEScene.ModeGid = Brief.nGid;
        LimitedPVEScene.CardPackCount = Brief.nCardPackCount;
        LimitedPVEScene.FailCount = Brief.nFailCount;
        LimitedPVEScene.Floor = Brief.nFloor;

        // The continue button is set up again only when the limited PvE scene is loaded.
        if (SceneManager.Instance.LimitedPVEScene != null)
        {
            SceneManager.Instance.LimitedPVEScene.SetupContinueButton();
        }
    }

    // 제한 PvE 카드는 소장 카드에 넣지 않는다.
    PlayerCard CreateLimitedPVECard(long nGid, string szCode, int nLevel, int nExp, int nSkillPoint,
        List<int> nNormalSkillLevel, int nUltiSkillLevel, int nRandomSkillIndex, int nRandomSkillLevel)
    {
        // The card is built only from this data and is not added to the owned cards.
        // nNormalSkillLevel needs at least four entries, or the indexing throws.
        NativeCardBrief n = new NativeCardBrief();
        n.CardCode = szCode;
        n.UniqueID = nGid;
        n.SkillLevel_1 = nNormalSkillLevel[0];
        n.SkillLevel_2 = nNormalSkillLevel[1];
        n.SkillLevel_3 = nNormalSkillLevel[2];
        n.SkillLevel_4 = nNormalSkillLevel[3];
        n.RandomSkill = nRandomSkillIndex;
        n.RandomSkill_Level = nRandomSkillLevel;
        n.UltiSkillLevel = nUltiSkillLevel;

        CardData data = new CardData();
        // An unknown card code is logged and gives null, and callers skip it.
        if (RPGMCombatSystem.FindCardData(szCode, data) == false)
        {
            NetLogError("FAILED FINDCARDDATA " + szCode);
            return null;
        }

        PlayerCard card = new PlayerCard(n, data);
        // The level, exp and skill point are set after Build(null).
        card.Build(null);
        card.SetLevel(nLevel);
        card.SetExp(nExp);
        card.SetSkillPoint(nSkillPoint);
        card.SetUsedinDeck(-1, -1);
        return card;
    }

    List<PlayerCard> AddLimitedPVECards(List<CardBrief> Cards)
    {
        List<PlayerCard> cardList = new List<PlayerCard>();
        for (int i = 0; i < Cards.Count; ++i)
        {
            CardBrief brief = Cards[i];
            // A card whose code is not found is skipped, so the returned list can be shorter than
            // Cards.
            PlayerCard card = CreateLimitedPVECard(brief.nGid, brief.szCode, brief.nLevel, brief.nExp, brief.nSkillPoint,
                brief.nNormalSkillLevel, brief.nUltiSkillLevel, brief.nRandomSkillIndex, brief.nRandomSkillLevel);
            if (card == null)
            {
                continue;
            }
            // The added stats are applied before the card joins PlayerPawn's limited mode cards.
            card.SetAddStr(brief.nStr);
            card.SetAddDex(brief.nDex);
            card.SetAddAgi(brief.nAgi);
            card.SetAddInt(brief.nInt);
            card.SetAddWis(brief.nWis);
            card.SetAddCon(brief.nCon);

            PlayerPawn.Instance.AddLimitedModeCard(card);
            cardList.Add(card);
        }
        return cardList;
    }

    // 남은 카드팩을 열고, 다 열었으면 덱 편집으로
    void ProceedLimitedPVECardPack()
    {
        // With packs left, only one open request is sent; CardPackCount is lowered later in
        // OnPktLimitedPvECardPackOpen. With no packs left and no LimitedPVEScene, nothing happens.
        if (LimitedPVEScene.CardPackCount > 0)
        {
            SendPktLimitedPveCardPackOpen();
        }
        else if (SceneManager.Instance.LimitedPVEScene != null)
        {
            SceneManager.Instance.LimitedPVEScene.ShowDeckEditScene();
        }
    }

    public bool OnPktLimitedPvEGetModeBrief(LimitedModeBrief Brief)
    {
        NetLog("OnPktLimitedPvEGetModeBrief");
        SetLimitedModeBrief(Brief);
        return true;
    }

    public bool OnPktLimitedPvECardFilter(int nType, List<int> Filters)
    {
        NetLog("OnPktLimitedPvECardFilter type:{0}, count:{1}", nType, Filters.Count);

        // The list is copied, so later changes to Filters do not reach passedJobCodes.
        LimitedPVEScene.passedJobCodes = new List<int>(Filters);
        if (SceneManager.Instance.LimitedPVEScene != null)
        {
            SceneManager.Instance.LimitedPVEScene.UpdateCardJobFilterState();
        }
        return true;
    }

    public void SendPktLimitedPvERequestBestFloor()
    {
        if (RPGMServer.Sender.SendPktLimitedPvERequestBestFloor(AccessToken))
        {
            PostSendPacket(true);
            NetLog("SendPktLimitedPvERequestBestFloor");
        }
    }

    public bool OnPktLimitedPvERequestBestFloor(int nFloor)
    {
        PostReceivePacket();
        NetLog("OnPktLimitedPvERequestBestFloor floor:{0}", nFloor);

        // The best floor is shown only when the limited PvE scene is loaded.
        if (SceneManager.Instance.LimitedPVEScene != null)
        {
            SceneManager.Instance.LimitedPVEScene.AddMyBestRankData(0, nFloor);
        }
        return true;
    }

    public void SendPktLimitedPvEOpenMode()
    {
        if (RPGMServer.Sender.SendPktLimitedPvEOpenMode(AccessToken))
        {
            PostSendPacket(true);
            NetLog("SendPktLimitedPvEOpenMode");
            SceneManager.Instance.OnLoadingPopup();
        }
    }

    public bool OnPktLimitedPvEOpenMode(LimitedModeBrief Brief, int nRune)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog("OnPktLimitedPvEOpenMode rune:{0}", nRune);

        // The rune cost of opening the mode is subtracted.
        PlayerPawn.Instance.AddRune(-nRune);
        SceneManager.Instance.RefreshGameUserInfo();

        // The simulator, the game mode and the old limited cards are reset before the new brief is
        // stored.
        BattleSimulator.Instance.ClearData();
        SceneManager.Instance.SetGameModeType(EGameMode_Type.GameMode_LimitedPVE);
        PlayerPawn.Instance.ClearLimitedModeCardInfo();
        SetLimitedModeBrief(Brief);

        // This must follow SetLimitedModeBrief, because it reads the CardPackCount that the brief
        // just set.
        ProceedLimitedPVECardPack();
        return true;
    }

    // 이어하기: 카드 목록 -> 덱 -> 카드팩/덱 편집
    public void SendPktLimitedPvERequestCardList()
    {
        // Runs before the send, so the old cards are gone even if the send fails.
        PlayerPawn.Instance.ClearLimitedModeCardInfo();
        if (RPGMServer.Sender.SendPktLimitedPvERequestCardList(AccessToken))
        {
            PostSendPacket(true);
            NetLog("SendPktLimitedPvERequestCardList");
            SceneManager.Instance.OnLoadingPopup();
        }
    }

    public bool OnPktLimitedPvERequestCardList(int nNextPage, List<CardBrief> Cards)
    {
        NetLog("OnPktLimitedPvERequestCardList next page:{0}, card count:{1}", nNextPage, Cards.Count);
        // Cards come in pages, and each page is added as it arrives.
        AddLimitedPVECards(Cards);

        PostReceivePacket_ResetTimeOut();
        // Only the last page, with nNextPage 0, ends the wait and asks for the deck; earlier pages
        // only reset the timeout. For example, a page with a nonzero next value adds its cards and
        // resets, and the page with 0 adds its cards and requests the deck.
        if (nNextPage == 0)
        {
            PostReceivePacket();
            if (RPGMServer.Sender.SendPktLimitedPvERequestCardDeck(AccessToken))
            {
                PostSendPacket(true);
            }
        }
        return true;
    }

    public bool OnPktLimitedPvERequestCardDeck(LimitedModeCardDeckBrief CardDeck)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog("OnPktLimitedPvERequestCardDeck type:{0}", CardDeck.nDeckType);

        PlayerPawn.Instance.SetLimitedPVEPlayDeck(CardDeck.nDeckType, CardDeck.nDisposition, CardDeck.nGid);

        // The continue path ends the same way as opening a mode: either packs are opened or the
        // deck editor is shown.
        ProceedLimitedPVECardPack();
        return true;
    }

    public void SendPktLimitedPveCardPackOpen()
    {
        if (RPGMServer.Sender.SendPktLimitedPvECardPackOpen(AccessToken))
        {
            PostSendPacket(true);
            NetLog("SendPktLimitedPveCardPackOpen");
            SceneManager.Instance.OnLoadingPopup();
        }
    }

    public bool OnPktLimitedPvECardPackOpen(List<CardBrief> Cards)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog("OnPktLimitedPvECardPackOpen card count:{0}", Cards.Count);

        // The guard keeps CardPackCount from going below zero.
        if (LimitedPVEScene.CardPackCount > 0)
        {
            LimitedPVEScene.CardPackCount--;
        }

        // Only cards that could be built are shown in the pack view.
        List<PlayerCard> cardList = AddLimitedPVECards(Cards);
        if (SceneManager.Instance.LimitedPVEScene != null)
        {
            SceneManager.Instance.LimitedPVEScene.ShowCardPack(cardList);
        }
        return true;
    }

    // 덱 편집에서 저장: 저장되면 층을 연다.
    public void SendPktLimitedPvESetCardDeck(int nDeckId, List<long> cardGIDs)
    {
        if (RPGMServer.Sender.SendPktLimitedPvESetCardDeck(AccessToken, nDeckId, cardGIDs))
        {
            PostSendPacket(true);
            NetLog("SendPktLimitedPvESetCardDeck deckId:{0}", nDeckId);
        }
    }

    public bool OnPktLimitedPvESetCardDeck(LimitedModeCardDeckBrief Brief)
    {
        PostReceivePacket();
        NetLog("OnPktLimitedPvESetCardDeck type:{0}", Brief.nDeckType);

        PlayerPawn.Instance.SetLimitedPVEPlayDeck(Brief.nDeckType, Brief.nDisposition, Brief.nGid);
        // Saving the deck leads straight on to the floor request.
        SendPktLimitedPvEOpenDungeonFloor();
        return true;
    }

    // 결과 화면에서 덱 변경
    public void SendPktLimitedPvEUpdateCardDeck(int nDeckType, int nDisposition, List<long> cardGIDs)
    {
        LimitedModeCardDeckBrief Brief = new LimitedModeCardDeckBrief();
        Brief.nDeckType = nDeckType;
        Brief.nDisposition = nDisposition;
        Brief.nGid = cardGIDs;

        if (RPGMServer.Sender.SendPktLimitedPvEUpdateCardDeck(AccessToken, Brief))
        {
            PostSendPacket(true);
            NetLog("SendPktLimitedPvEUpdateCardDeck type:{0}", nDeckType);
        }
    }

    public bool OnPktLimitedPvEUpdateCardDeck(LimitedModeCardDeckBrief Brief)
    {
        PostReceivePacket();
        NetLog("OnPktLimitedPvEUpdateCardDeck type:{0}", Brief.nDeckType);

        PlayerPawn.Instance.SetLimitedPVEPlayDeck(Brief.nDeckType, Brief.nDisposition, Brief.nGid);
        // The deck is set first, then saved as the result scene's starting deck.
        PlayerPawn.Instance.SaveLimitedPVEDeckOriginAtResultScene();
        return true;
    }

    // as in the normal mode
    public bool OnPktLimitedPvECardSkillLevelUp(long nGid, int nSkillKind)
    {
        // Uses the normal-mode handler, so the result is the same as in normal mode.
        return OnPktCardSkillLevelUp(nGid, nSkillKind);
    }

    // 제한 PvE 스킬 초기화는 무료
    public void SendLimitedPVECardSkillReset(long cardGID)
    {
        if (RPGMServer.Sender.SendPktLimitedPvECardSkillReset(AccessToken, cardGID))
        {
            PostSendPacket(true);
            NetLog("SendLimitedPVECardSkillReset gid:{0}", cardGID);
            SceneManager.Instance.OnLoadingPopup();
        }
    }

    public bool OnPktLimitedPvECardSkillReset(long nGid)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog("OnPktLimitedPvECardSkillReset gid:{0}", nGid);

        PlayerPawn.Instance.ProcessReceivedCardSkillReset(nGid, 0);

        // The card is looked up among the owned cards. Only the deck edit or result scene,
        // whichever is current, has its skill points refreshed.
        PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(nGid);
        if (card != null)
        {
            if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT && SceneManager.Instance.DeckScene != null)
            {
                SceneManager.Instance.DeckScene.RefreshSkillPoint(card, true);
            }
            else if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_RESULT && SceneManager.Instance.resultScene != null)
            {
                SceneManager.Instance.resultScene.RefreshSkillPoint(card, true);
            }
        }
        return true;
    }

    public void SendPktLimitedPvEOpenDungeonFloor()
    {
        if (RPGMServer.Sender.SendPktLimitedPvEOpenDungeonFloor(AccessToken))
        {
            PostSendPacket(true);
            // Logs the floor held in LimitedPVEScene; the request itself sends no floor number.
            NetLog("SendPktLimitedPvEOpenDungeonFloor floor:{0}", LimitedPVEScene.Floor);
            SceneManager.Instance.OnLoadingPopup();
        }
    }

    // 층의 상대 덱: 결과 화면에서는 상대를 보여주고(시작 버튼), 그 밖에서는 바로 전투
    public bool OnPktLimitedPvEOpenDungeonFloor(CardDeckSimpleBrief DeckBrief, List<CardSlimBrief> DungeonCards)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog("OnPktLimitedPvEOpenDungeonFloor avatar:{0}, cards:{1}", DeckBrief.nAvatarCode, DungeonCards.Count);

        PlayerCard enemyCard = null;
        // Only the first card that builds is kept as the shown enemy, and the loop stops there.
        for (int i = 0; i < DungeonCards.Count && enemyCard == null; ++i)
        {
            CardSlimBrief brief = DungeonCards[i];
            enemyCard = CreateLimitedPVECard(brief.nGid, brief.szCode, brief.nLevel, brief.nExp, brief.nSkillPoint,
                brief.nNormalSkillLevel, brief.nUltiSkillLevel, brief.nRandomSkillIndex, brief.nRandomSkillLevel);
        }

        // With no result scene, or with no card that could be built, the battle is requested at
        // once.
        if (SceneManager.Instance.resultScene != null && enemyCard != null)
        {
            SceneManager.Instance.resultScene.ShowLimitedPVEFloor(enemyCard);
        }
        else
        {
            SendPktLimitedPvEDungeonBattle();
        }
        return true;
    }

    public void SendPktLimitedPvEDungeonBattle()
    {
        if (RPGMServer.Sender.SendPktLimitedPvEDungeonBattle(AccessToken))
        {
            PostSendPacket(true);
            NetLog("SendPktLimitedPvEDungeonBattle");
            // The notice stays up until the last stream chunk arrives in
            // OnPktLimitedPvEDungeonBattle.
            PushNetworkNotice("STR_POPUP_MSG_RECEIVING_DATA");
            SceneManager.Instance.LastMenuLocation = EMainMenuLocation.MainMenu_ChallengeModeLobby;
            // The record read starts here, so the lines that OnPktLimitedPvEDungeonBattle reads go
            // into a read that has already begun.
            BattleSimulator.Instance.BeginReadRecordStreamData(true);
        }
    }

    public bool OnPktLimitedPvEDungeonBattle(PacketReadStream stream)
    {
        int nLength;
        // The layout is a count, a next flag, and then that many entries of time, info type and
        // text, read in this order. Each entry is joined into one line; for example time 2, type 3
        // and text "x y" become "2 3 x y".
        stream.Read(out nLength);

        int nNext;
        stream.Read(out nNext);
        NetLog(string.Format("OnPktLimitedPvEDungeonBattle Length:{0} Next:{1}", nLength, nNext));
        for (int i = 0; i < nLength; ++i)
        {
            float fTime;
            stream.Read(out fTime);

            int eBattleInfoType;
            stream.Read(out eBattleInfoType);

            string info;
            stream.Read(out info);

            BattleSimulator.Instance.ReadRecordStreamData(string.Format("{0} {1} {2}", fTime, eBattleInfoType, info));
        }

        // Every chunk resets the timeout, including chunks that come before the last one.
        PostReceivePacket_ResetTimeOut();

        // Only a non-empty chunk with next 0 ends the read. An empty last chunk leaves the read
        // open and the notice showing.
        if (nLength > 0 && nNext == 0)
        {
            // The battle type and the simulation flag are set before the read is ended.
            BattleScene.LastBattleType = EBattleType.Battle_LimitedPVE;
            CheatManager.Instance.bSimulationGame = false;
            BattleSimulator.Instance.EndReadRecordStreamData();

            PopNetworkNotice();
            PostReceivePacket();
        }
        return true;
    }

    public void SendPktLimitedPvEGetModeReward()
    {
        if (RPGMServer.Sender.SendPktLimitedPvEGetModeReward(AccessToken))
        {
            PostSendPacket(true);
            NetLog("SendPktLimitedPvEGetModeReward");
            SceneManager.Instance.OnLoadingPopup();
        }
    }

    public bool OnPktLimitedPvEGetModeReward(int nGold, List<CardPackBrief> CardPacks)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog("OnPktLimitedPvEGetModeReward gold:{0}, packs:{1}", nGold, CardPacks.Count);

        PlayerPawn.Instance.AddGold(nGold);
        // Every pack is added to PlayerPawn, even those the result scene cannot show.
        for (int i = 0; i < CardPacks.Count; ++i)
        {
            PlayerPawn.Instance.AddCardPack(CardPacks[i].nShopId, CardPacks[i].nCount);
        }
        PlayerPawn.Instance.UpdateOwnedSpecialCard();
        SceneManager.Instance.RefreshGameUserInfo();

        ResultScene rScene = SceneManager.Instance.resultScene;
        if (rScene != null)
        {
            rScene.SetLimitedPVERewardGold(nGold);
            rScene.ClearLimitedPVERewardPack();
            // The result scene shows at most four packs; for example, with six packs only indexes
            // 0 to 3 appear.
            for (int i = 0; i < CardPacks.Count && i < 4; ++i)
            {
                rScene.SetLimitedPVERewardPack(i, CardPacks[i].nShopId, CardPacks[i].nCount);
            }
            rScene.ShowLimitedPVEReward();
        }
        return true;
    }

    // 보상 후 나가기
    public void SendPktLimitedPvECloseMode()
    {
        if (RPGMServer.Sender.SendPktLimitedPvECloseMode(AccessToken))
        {
            PostSendPacket(true);
            NetLog("SendPktLimitedPvECloseMode");
        }
    }

    public bool OnPktLimitedPvECloseMode()
    {
        PostReceivePacket();
        NetLog("OnPktLimitedPvECloseMode");

        // Closing after the reward and giving up both end through EndLimitedPVEMode.
        EndLimitedPVEMode();
        return true;
    }

    // 포기
    public void SendPktLimitedPvEGiveUp()
    {
        if (RPGMServer.Sender.SendPktLimitedPvEGiveUp(AccessToken))
        {
            PostSendPacket(true);
            NetLog("SendPktLimitedPvEGiveUp");
        }
    }

    public bool OnPktLimitedPvEGiveUp()
    {
        PostReceivePacket();
        // Giving up also clears any network notices still showing.
        ClearNetworkNotice();
        NetLog("OnPktLimitedPvEGiveUp");

        EndLimitedPVEMode();
        return true;
    }

    // 모드가 끝났다: 결과 화면이면 도전 모드 로비로 돌아간다.
    void EndLimitedPVEMode()
    {
        // The mode gid, the limited mode info and the game mode are all reset before any scene
        // change.
        LimitedPVEScene.ModeGid = 0;
        PlayerPawn.Instance.ClearLimitedModeInfo();
        SceneManager.Instance.SetGameModeType(EGameMode_Type.GameMode_Normal);

        // Only the result scene goes back to the challenge mode lobby. The limited PvE scene
        // instead gets its continue button set up again.
        if (SceneManager.Instance.GetCurrentRPGMScene() == ERPGMUnityScene.RPGM_Result)
        {
            SceneManager.Instance.ReservedMenuLocation = EMainMenuLocation.MainMenu_ChallengeModeLobby;
            SceneTransition.Instance.GotoNextScene(ENextScene.NextScene_MainMenu);
        }
        else if (SceneManager.Instance.LimitedPVEScene != null)
        {
            SceneManager.Instance.LimitedPVEScene.SetupContinueButton();
        }
    }
}
