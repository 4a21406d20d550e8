/*
 * Sends dungeon, wanted-dungeon, card deck, skill and shop requests to the server and applies the
 * server's replies on the client. Each Send method asks RPGMServer.Sender to write a request
 * carrying AccessToken, and only when that returns true does it call PostSendPacket(true) and
 * often show a loading popup or network notice. The matching OnPkt handler calls
 * PostReceivePacket, hides that popup or notice, and writes the received values into PlayerPawn,
 * WantedData, BattleSimulator or the open scene. Several handlers chain straight into the next
 * request: opening or retrying a floor requests the battle, the last deck-list page requests the
 * game user, and purchases request the shop buy briefs. Battle records arrive over one or more
 * packets and are fed to BattleSimulator between a Begin call made when the battle is requested
 * and an End call made on the last chunk. bFirstCardDeckList is shared between the deck-list
 * request and its paged reply handler.
 */
using System;
using System.Collections.Generic;
using NetworkCore;
using UnityEngine;
using Protocol;

public partial class RPGMNetworkInterface : BaseNetworkInterface
{		
    // start of Packet proc
    //
    public bool OnPktOpenDungeonFloor(int nDungeonId, int nFloor, int nNormalTicket, int nPremiumTicket)
    {
        // Reply to opening a normal dungeon floor. The ticket values are the amounts spent and are
        // subtracted from the local counts, so holding 5 normal tickets and receiving
        // nNormalTicket 1 leaves 4. The battle is then requested at once, so battle record packets
        // follow this reply.
        NetLog(string.Format("OnPktOpenDungeonFloor dungeonid:{0}, floor:{1}, normal:{2}, premium:{3}", nDungeonId, nFloor, nNormalTicket, nPremiumTicket));
        PostReceivePacket();
        PlayerPawn.Instance.MyNormalTicketCount -= nNormalTicket;
        PlayerPawn.Instance.MyPremiumTicketCount = PlayerPawn.Instance.MyPremiumTicketCount - nPremiumTicket; 
        PlayerPawn.Instance.UpdateOwnedSpecialCard();

        // Chains into SendDungeonBattle, which opens the BattleSimulator record stream. Its bool
        // result is not checked here.
        NetworkManager.RPGMInterface.SendDungeonBattle();
        return true;
    }
	
    public void SendPktRetryDungeonFloor(int nNormalTicket, int nPremiumTicket)
    {
        // A false return from the sender skips both PostSendPacket and the log, so nothing local
        // changes.
        if (RPGMServer.Sender.SendPktRetryDungeonFloor(AccessToken, nNormalTicket, nPremiumTicket))
        {
            PostSendPacket(true);
            NetLog("SendPktRetryDungeonFloor nNormalTicket : " + nNormalTicket + " nPremiumTicket : "+ nPremiumTicket);
        }
    }

    public bool OnPktRetryDungeonFloor(int nDungeonId, int nFloor, int nNormalTicket, int nPremiumTicket)
    {
        // Same body as OnPktOpenDungeonFloor: the spent tickets are deducted and the dungeon
        // battle is requested.
        NetLog(string.Format("OnPktOpenDungeonFloor dungeonid:{0}, floor:{1}, normal:{2}, premium:{3}", nDungeonId, nFloor, nNormalTicket, nPremiumTicket));
        PostReceivePacket();
        PlayerPawn.Instance.MyNormalTicketCount -= nNormalTicket;
        PlayerPawn.Instance.MyPremiumTicketCount = PlayerPawn.Instance.MyPremiumTicketCount - nPremiumTicket;
        PlayerPawn.Instance.UpdateOwnedSpecialCard();

        NetworkManager.RPGMInterface.SendDungeonBattle();
        return true;
    }

    public void SendCloseDungeonFloor()
    {
        if (RPGMServer.Sender.SendPktCloseDungeonFloor(AccessToken))
        {
            PostSendPacket(true);
            NetLog(string.Format("SendCloseDungeonFloor"));
        }
    }

    /// <summary>
    /// Acknowledges the close reply only; no player or scene state is changed.
    /// </summary>
    public bool OnPktCloseDungeonFloor()
    {
        NetLog(string.Format("PktCloseDungeonFloor"));
        PostReceivePacket();
        return true;
    }
    public void SendPktRequestWantedDungeonClear()
    {
        if (RPGMServer.Sender.SendPktRequestWantedClear(AccessToken))
        {
            // The loading popup is shown only after a successful send and is hidden again in
            // OnPktRequestWantedClear.
            PostSendPacket(true);
            SceneManager.Instance.OnLoadingPopup();
            NetLog("SendPktRequestWantedDungeonClear");
        }
    }
    public bool OnPktRequestWantedClear(int nInitRating, WantedBrief inBrief)
    {
        NetLog(string.Format("OnPktRequestWantedClear"));
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();

        // Stores one entry for each wanted dungeon index from 0 to WANTED_DUNGEON_MAX - 1, with
        // the same nInitRating for every index. inBrief.Dungeons and inBrief.Quests must each hold
        // at least that many entries, and entry i of both lists goes to index i.
        for (int i = 0; i < (int)(WantedConsts.WANTED_DUNGEON_MAX); ++i)
        {
            WantedData.SetWantedDungeonClearInfo(i, nInitRating,
              inBrief.Dungeons[i].nDungeonClear, inBrief.Dungeons[i].nFloorClear,
              inBrief.Quests[i].nQuestIndex, inBrief.Quests[i].nQuestClear);
        }

        // The clear info has already been stored above. Only the scene callback is skipped when
        // DungeonScene1 is not loaded.
        if (SceneManager.Instance.DungeonScene1 != null)
        {
            SceneManager.Instance.DungeonScene1.OnRecievedWantedDungeonClearInfo();
        }

        return true;
    }

    public void SendPktRequestWantedDungeon(int DungeonIndex)
    {
        if (RPGMServer.Sender.SendPktRequestWantedDungeon(AccessToken, DungeonIndex))
        {
            PostSendPacket(true);
            // The pushed notice is popped in OnPktRequestWantedDungeon when the reply arrives.
            NetworkManager.RPGMInterface.PushNetworkNotice("STR_POPUP_MSG_RECEIVING_DATA");
            NetLog(string.Format("SendPktRequestWantedDungeon : "+ DungeonIndex));
        }
    }

    public bool OnPktRequestWantedDungeon(int nFloorRating, 
        List<CardSimpleBrief> DungeonCards1, List<CardSimpleBrief> DungeonCards2, List<CardSimpleBrief> DungeonCards3)
    {
        NetLog(string.Format("OnPktRequestWantedDungeon"));
        PostReceivePacket();
        NetworkManager.RPGMInterface.PopNetworkNotice();

        // Each of the three card lists becomes a list of codes in the same order, and only szCode
        // is kept. For example, two briefs give two codes, and an empty brief list gives an empty
        // code list.
        List<string> cardCodes = new List<string>();
        for (int index = 0; index < DungeonCards1.Count; ++index)
        {
            cardCodes.Add(DungeonCards1[index].szCode);
        }

        List<string> cardCodes2 = new List<string>();
        for (int index = 0; index < DungeonCards2.Count; ++index)
        {
            
            cardCodes2.Add(DungeonCards2[index].szCode);
        }

        List<string> cardCodes3 = new List<string>();
        for (int index = 0; index < DungeonCards3.Count; ++index)
        {
            
            cardCodes3.Add(DungeonCards3[index].szCode);
        }

        // Unlike the clear info, the card codes are stored only when DungeonScene1 exists. They
        // are keyed by the selected index read through DungeonScene1, not by any value from this
        // packet.
        if (SceneManager.Instance.DungeonScene1 != null)
        {
            WantedData.SetWantedDungeonInfo(DungeonScene1.SelectedDungeounIndex, cardCodes, cardCodes2, cardCodes3);
            SceneManager.Instance.DungeonScene1.OnReceivedWantedDungeon();
        }
        

        return true;
    }

    public void SendPktOpenWantedDungeonFloor(int DungeonIndex, int FloorIndex)
    {
        NetLog(string.Format("11 SendPktOpenWantedDungeonFloor dungeonid:{0}, floor:{1}", DungeonIndex, FloorIndex));
        // The first log line is written before the send, so it appears even when the sender
        // returns false.
        if (RPGMServer.Sender.SendPktOpenWantedDungeonFloor(AccessToken, DungeonIndex, FloorIndex))
        {
            PostSendPacket(true);
            NetLog(string.Format("SendPktOpenWantedDungeonFloor dungeonid:{0}, floor:{1}", DungeonIndex, FloorIndex));
            // The dungeon timeout delegate is registered only on a successful send. It is removed
            // in the battle handler when the final record chunk arrives.
            this.AddTimeOutDelegate(OnTimeOutDungeon);
        }
    }

    public bool OnPktOpenWantedDungeonFloor(int nDungeonIdx, int nFloorIdx)
    {
        NetLog(string.Format("OnPktOpenWantedDungeonFloor dungeonid:{0}, floor:{1}", nDungeonIdx, nFloorIdx));
        PostReceivePacket();
        // Chains directly into the wanted battle request, so the battle record packets follow this
        // reply.
        SendPktWantedDungeonBattle();
        return true;
    }

    public void SendPktWantedDungeonBattle()
    {
        if (RPGMServer.Sender.SendPktWantedDungeonBattle(AccessToken))
        {
            PostSendPacket(true);
            NetLog(string.Format("SendPktWantedDungeonBattle"));
            // The record stream is begun here, before any OnPktWantedDungeonBattle chunk is read.
            // The matching EndReadRecordStreamData call is in that handler.
            SceneManager.Instance.LastMenuLocation = EMainMenuLocation.MainMenu_Dungeon2;
            BattleSimulator.Instance.BeginReadRecordStreamData(true);
        }
    }


    public bool OnPktWantedDungeonBattle(PacketReadStream stream)
    {
        // Packet layout: an int record count, an int next flag, then count records, each a float
        // time, an int type and a string. The reads must stay in this order.
        int nLength;
        stream.Read(out nLength);

        int nNext;
        stream.Read(out nNext);
        NetLog(string.Format("OnPktDungeonBattle Length:{0} Next:{1}", nLength, nNext));
        for (int i = 0; i < nLength; ++i)
        {
            float fTime;
            stream.Read(out fTime);

            int eBattleInfoType;
            stream.Read(out eBattleInfoType);

            string info;
            stream.Read(out info);

            // Each record is flattened into one space-separated line for the simulator. For
            // example, time 1.5, type 3 and info "x" give "1.5 3 x".
            string strLog = string.Format("{0} {1} {2}", fTime, eBattleInfoType, info);
            BattleSimulator.Instance.ReadRecordStreamData(strLog);
        }

        // Runs after every chunk, not only the last one.
        PostReceivePacket_ResetTimeOut();

        // The stream ends only when this chunk had at least one record and nNext is 0. With Length
        // 20 and Next 1, reading continues. With Length 20 and Next 0, the stream ends. With
        // Length 0 and Next 0, the stream is not ended here.
        if (nLength > 0 && nNext == 0)
        {
            // Setting Battle_Wanted here instead of Battle_Dungeon is the only difference between
            // this handler and OnPktDungeonBattle.
            BattleScene.LastBattleType = EBattleType.Battle_Wanted;
            CheatManager.Instance.bSimulationGame = false;
            BattleSimulator.Instance.EndReadRecordStreamData();

            // The notice pop, the final PostReceivePacket and the timeout removal happen only
            // once, on the last chunk.
            PopNetworkNotice();
			PostReceivePacket();
            RemoveTimeOutDelegate(OnTimeOutDungeon);


            // The deck-select scene is told only if it is currently loaded.
            if (SceneManager.Instance.DeckSelectScene != null)
            {
                SceneManager.Instance.DeckSelectScene.DontSaveDeckId();
            }
        }
        return true;
    }
    public void SendPktCloseWantedDungeonFloor()
    {
        if (RPGMServer.Sender.SendPktCloseWantedDungeonFloor(AccessToken))
        {
            PostSendPacket(true);
            NetLog("SendPktCloseWantedDungeonFloor");
        }
    }
    public bool OnPktCloseWantedDungeonFloor()
    {
        // Acknowledges the close reply; no local state is changed.
        PostReceivePacket();
        NetLog("OnPktCloseWantedDungeonFloor");
        return true;
    }
    public void SendPktRequestWantedDungeonReward(int DungeonIndex)
    {
        if (RPGMServer.Sender.SendPktRequestWantedDungeonReward(AccessToken, DungeonIndex))
        {
            PostSendPacket(true);
            NetLog("SendPktRequestWantedDungeonReward   DungeonIndex :"+ DungeonIndex);
        }
    }
    public bool OnPktRequestWantedDungeonReward(int nGold, int nRune)
    {
        PostReceivePacket();
        NetLog("OnPktRequestWantedDungeonReward gold : " + nGold +" nRune : "+ nRune);
        // Gold and rune from the reply are added locally, and the user info display is then
        // refreshed.
        PlayerPawn.Instance.AddGold(nGold);
        PlayerPawn.Instance.AddRune(nRune);
        SceneManager.Instance.RefreshGameUserInfo();

        return true;
    }

    public void SendPktRequestWantedQuestReward(int DungeonIndex)
    {
        if (RPGMServer.Sender.SendPktRequestWantedQuestReward(AccessToken, DungeonIndex))
        {
            PostSendPacket(true);
            NetLog("SendPktRequestWantedQuestReward   DungeonIndex :" + DungeonIndex);
        }
    }
    public bool OnPktRequestWantedQuestReward(int nGold, int nRune)
    {
        // Same body as OnPktRequestWantedDungeonReward, including its log text.
        PostReceivePacket();
        NetLog("OnPktRequestWantedDungeonReward gold : " + nGold + " nRune : " + nRune);
        PlayerPawn.Instance.AddGold(nGold);
        PlayerPawn.Instance.AddRune(nRune);
        SceneManager.Instance.RefreshGameUserInfo();

        return true;
    }

    public void SendPktWantedDungeonBattleEnd()
    {
        if (RPGMServer.Sender.SendPktWantedDungeonBattleEnd(AccessToken))
        {
            PostSendPacket(true);
            NetLog("SendPktWantedDungeonBattleEnd");
        }
    }
    public bool OnPktWantedDungeonBattleEnd(bool bClearQuest)
    {
        PostReceivePacket();

        NetLog("OnPktWantedDungeonBattleEnd : "+ bClearQuest);

        // The reply carries only the quest flag. The dungeon and next floor come from PVEManager's
        // current play state, so that state must still describe this battle when the reply
        // arrives.
        int dungeonIndex = 0;
        int floorIndex = 0;
        int nextFloor = 0;
        PVEManager.Instance.GetPlayDungeon(out dungeonIndex, out floorIndex, out nextFloor);

        WantedData.SetBattleClearInfo(dungeonIndex, nextFloor, bClearQuest);

        return true;
    }
    public void SendPktUpdateWantedCardDeck(int DeckId, string DeckName, int DeckType, int Disposition, List<long> cardGIDs)
    {
        // Builds the brief the same way as SendSavePlayerDeck, but sends it through the wanted
        // card deck packet.
        CardDeckBrief cardDeckInfo; cardDeckInfo = new CardDeckBrief();
        cardDeckInfo.nDeckId = DeckId;
        cardDeckInfo.nGid = cardGIDs;
        cardDeckInfo.szDeckName = DeckName;
        cardDeckInfo.nDeckType = DeckType;
        cardDeckInfo.nDisposition = Disposition;

        if (RPGMServer.Sender.SendPktUpdateWantedCardDeck(AccessToken, cardDeckInfo))
        {
            PostSendPacket(true);

            // The log lists each GID followed by ", ", so the GIDs 10 and 20 log as "10, 20, ".
            string strLog = $"SendPktUpdateWantedCardDeck deckId={DeckId}, name={DeckName}, cardGIDs=";
            for (int i = 0; i < cardGIDs.Count; ++i)
            {
                strLog += cardGIDs[i] + ", ";
            }
            NetLog(strLog);
        }
    }
    public bool OnPktUpdateWantedCardDeck()
    {       
        PostReceivePacket();
        NetLog(string.Format("OnPktUpdateWantedCardDeck"));
        // The deck origin is saved only when the server confirms the update.
        PlayerPawn.Instance.SaveDeckOriginAtResultScene();
        return true;
    }


    /// <summary>
    /// Returns true only when the write succeeded. Everything after the send, including opening the
    /// record stream, is skipped on failure.
    /// </summary>
    public bool SendDungeonBattle()
	{
		if( RPGMServer.Sender.SendPktDungeonBattle( AccessToken) )
		{						
			PostSendPacket(true);
			NetLog( "SendDungeonBattle" );
            SceneManager.Instance.LastMenuLocation = EMainMenuLocation.MainMenu_Dungeon2;
            BattleSimulator.Instance.BeginReadRecordStreamData(true);
		    return true;
		}
		return false;
	}
	
    /// <summary>
    /// Uses the same packet layout and chunk logic as OnPktWantedDungeonBattle, but marks the
    /// battle as Battle_Dungeon.
    /// </summary>
    public bool OnPktDungeonBattle(PacketReadStream stream)
    {		
		int nLength;
		stream.Read(out nLength);
		
		int nNext;
		stream.Read(out nNext);
        NetLog(string.Format("OnPktDungeonBattle Length:{0} Next:{1}", nLength, nNext));
        for (int i = 0; i < nLength; ++i)
        {
            float fTime;
            stream.Read(out fTime);
        	
			int eBattleInfoType; 
			stream.Read(out eBattleInfoType); 
			
			string info;
			stream.Read(out info);
			
            string strLog = string.Format("{0} {1} {2}", fTime, eBattleInfoType, info);
            BattleSimulator.Instance.ReadRecordStreamData(strLog);
        }
		
		PostReceivePacket_ResetTimeOut();
		
        // The last-chunk rule is the same: at least one record and nNext equal to 0.
        if (nLength > 0 && nNext == 0)
        {
            BattleScene.LastBattleType = EBattleType.Battle_Dungeon;
            CheatManager.Instance.bSimulationGame = false;
            BattleSimulator.Instance.EndReadRecordStreamData();
			
			PopNetworkNotice();
			PostReceivePacket();
			RemoveTimeOutDelegate(OnTimeOutDungeon);

        
			if(SceneManager.Instance.DeckSelectScene != null)
			{
				SceneManager.Instance.DeckSelectScene.DontSaveDeckId();
			}
        }
        return true;
    }
	
    public void SendRequestDungeonReward()
    {
		if(RPGMServer.Sender.SendPktRequestDungeonReward(AccessToken))
		{
            // The loading popup is shown before PostSendPacket here, and OnPktRequestDungeonReward
            // hides it.
            SceneManager.Instance.OnLoadingPopup();
			PostSendPacket(true);
		}
    }

    public bool OnPktRequestDungeonReward(int nGold, int nItemId, int nItemParameter, int nNormalTicket)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog(string.Format("OnPktRequestDungeonReward gold:{0} itemid:{1}, param:{2}, ticket:{3}", nGold, nItemId, nItemParameter, nNormalTicket));
        // Only a positive ticket count is added, so a value of 0 leaves the count untouched.
        if (nNormalTicket > 0)
        {
            PlayerPawn.Instance.MyNormalTicketCount = PlayerPawn.Instance.MyNormalTicketCount + nNormalTicket;
        }

        // The reward is handed to the ResultScene component found through its tag. The if uses
        // Unity's object truth test, so a missing component skips the hand-off while the currency
        // refresh still runs.
        ResultScene rScene = GameObject.FindWithTag("ResultScene").gameObject.GetComponent("ResultScene") as ResultScene;
        if (rScene)
        {
            rScene.TakeDungeonReward(nGold, nItemId, nItemParameter, nNormalTicket);
        }

        SceneManager.Instance.RefreshGameUserInfo();

        return true;
    }
    
    public void SendRequestDungeonRewardOfChallenge()
    {
		if(RPGMServer.Sender.SendPktRequestDungeonRewardOfChallenge(AccessToken))
		{
			PostSendPacket(true);
		}
    }
    
    public bool OnPktRequestDungeonRewardOfChallenge( int nNormalTicket )
    {
        PostReceivePacket();
        NetLog(string.Format("OnPktRequestDungeonRewardOfChallenge ticket:{0}", nNormalTicket));

        // Looks up the component by type rather than by name string, unlike the other ResultScene
        // lookups here.
        ResultScene rScene = GameObject.FindWithTag("ResultScene").gameObject.GetComponent<ResultScene>();
        if (rScene)
        {
            rScene.TakeDungeonRewardOfChallenge(nNormalTicket);
        }
        // The tickets are added after the scene is told, and without the positive-count check used
        // in OnPktRequestDungeonReward.
        PlayerPawn.Instance.MyNormalTicketCount += nNormalTicket;
        SceneManager.Instance.RefreshGameUserInfo();
        
        return true;
    }

    public void SendEquipRewardItem(long cardGID, int nItemSlotNumber)
    {
        if (RPGMServer.Sender.SendPktEquipRewardItem(AccessToken, cardGID, nItemSlotNumber))
        {
            PostSendPacket(true);
            NetLog(string.Format("SendEquipRewardItem gid:{0}", cardGID));
            // The popup is shown only after a successful send and is hidden first thing in
            // OnPktEquipRewardItem.
            SceneManager.Instance.OnLoadingPopup();
        }
    }

    public bool OnPktEquipRewardItem( long nCardGid, int nItemId, int nItemParameter, int nItemSlotNumber )
    {
        PostReceivePacket();

        SceneManager.Instance.OffLoadingPopup();

        // The sound and the tutorial flag are raised before the card lookup, so they happen even
        // when the card is not found.
        SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_EQUIP_ITEM);

        TutorialManager.Instance.RaiseFlag("FLAG_REWARD_EQUIP");

        // An unknown GID is logged and the handler still returns true, leaving the card and the
        // result scene unchanged.
        PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(nCardGid);
        if (card == null)
        {
            NetLog("Not Found Card : [GID] " + nCardGid);
            return true;
        }

        // The current scene is set to the result status before the weapon item is applied to the
        // card.
        PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_RESULT);
        card.SetWeaponItem(nItemSlotNumber, nItemId, nItemParameter);
		card.UseWeaponItem(nItemId);

        ResultScene rScene = GameObject.FindWithTag("ResultScene").gameObject.GetComponent("ResultScene") as ResultScene;
        if (rScene)
        {
            // Hides the reward object and plays the level-up effect only when the result scene
            // component is present.
            rScene.RewardObj.SetActive(false);
            rScene.PlayLevelUpEffect();
        }

        NetLog(string.Format("OnPktEquipRewardItem gid:{0} itemid:{1}", nCardGid, nItemId));

        

        return true;
    }

    public bool OnPktCardExpNotice(List<CardBrief> Cards)
    {
        // Unlike the reply handlers, this calls no PostReceivePacket. It only passes the card list
        // to PlayerPawn.
        NetLog(string.Format("OnPktCardExpNotice card:{0}", Cards.Count));
        PlayerPawn.Instance.SetLevelUpSoltList(Cards);
        return true;
    }


    public bool OnPktLimitedDungeonCardPack(int nCardPackType, int nCardPackCnt,int nDungeonId)
    {
        // Also calls no PostReceivePacket. The packs are added and special cards are updated
        // before the popup is shown.
        PlayerPawn.Instance.AddCardPack(nCardPackType, nCardPackCnt);
        PlayerPawn.Instance.UpdateOwnedSpecialCard();
        PopupScene.Instance.OnLimitedDungeonCardPack(nCardPackType, nCardPackCnt, nDungeonId);

        return true;
    }

    // RequestPlayerCardDecks
    public void SendRequestPlayerDeckList()
    {
        if (RPGMServer.Sender.SendPktRequestCardDeckList(AccessToken))
        {
            PostSendPacket(true);
            NetLog("SendRequestPlayerDeckList");
            // The flag is set only on a successful send, so the first page of the reply clears the
            // local decks exactly once.
            bFirstCardDeckList = true;
        }
    }

    public bool OnPktRequestCardDeckList(int nCurrentDeckId, List<CardDeckBrief> CardDecks, int nNextPage)
    {
        NetLog(string.Format("OnPktRequestCardDeckList deckId={0}, decks={1}, nextPage={2}", nCurrentDeckId, CardDecks.Count, nNextPage));
        // The reply may come in pages. Only the first page calls PostReceivePacket and clears the
        // local decks, and later pages add to them. For example, pages with nNextPage 1, 1, 0
        // clear once, process every page, and finish on the third.
        if (bFirstCardDeckList)
        {
            PostReceivePacket();
            PlayerPawn.Instance.ClearPlayerDeck();
            bFirstCardDeckList = false;
        }

        // A current deck id of 0 falls back to the first deck in this page, so CardDecks must then
        // hold at least one entry.
        if (nCurrentDeckId == 0)
        {
            nCurrentDeckId = CardDecks[0].nDeckId;
        }

        int deckId;
        int deckType;
        int disposition;
        string deckName;
        List<long> gids = null;

        foreach (CardDeckBrief brief in CardDecks)
        {
            gids = brief.nGid;
            deckId = brief.nDeckId;
            deckType = brief.nDeckType;
            disposition = brief.nDisposition;

            // Decks with a null GID list are skipped entirely. An empty or null name becomes
            // "DECK" plus the id, so deck 3 is named "DECK3".
            if (gids != null)
            {
                deckName = string.IsNullOrEmpty(brief.szDeckName) ? "DECK" + deckId : brief.szDeckName;
                string strLog = $"OnPktRequestCardDeckList deck={deckName}, id={deckId}, cardGIDs=";
                for (int i = 0; i < gids.Count; ++i)
                {
                    strLog += gids[i] + ", ";
                }
                NetLog(strLog);
                PlayerPawn.Instance.ProcessReceivedPlayerDeck(deckId, deckType, disposition, deckName, gids);
            }
        }

        // Runs only on the last page, using that page's nCurrentDeckId. It then chains into
        // SendPktRequestGameUser.
        if (nNextPage == 0)
        {
            PlayerPawn.Instance.CurrentDeckId = nCurrentDeckId;
            PlayerPawn.Instance.LastBattlePlayDeckId = nCurrentDeckId;
            PlayerPawn.Instance.SaveDeckOriginAt();
            SceneManager.Instance.SetPlayDeckImage();
            SendPktRequestGameUser();
        }

        return true;
    }

    // Save current deck Id selected by player
    public void SendSetCurrentPlayerDeck(int DeckId)
    {
        if (RPGMServer.Sender.SendPktSetCurrentCardDeck(AccessToken, DeckId))
        {
            PostSendPacket(true);
            NetLog(string.Format("{0} SendSavePlayerDeck deckid={1}", DateTime.Now.ToLongTimeString(), DeckId));
        }

    }

    public bool OnPktSetCurrentCardDeck(int nCurrentCardDeckId)
    {
        NetLog(string.Format("{0} OnPktSetCurrentCardDeck deckid:{1}", DateTime.Now.ToLongTimeString(), nCurrentCardDeckId));

        PostReceivePacket();

        // Only LastBattlePlayDeckId follows the server's value here; CurrentDeckId is not changed.
        PlayerPawn.Instance.LastBattlePlayDeckId = nCurrentCardDeckId;
        return true;
    }

    // SavePlayerCardDeck
    public void SendSavePlayerDeck(int DeckId, string DeckName, int DeckType, int Disposition, List<long> cardGIDs)
    {
        // The deck brief is built from the arguments and sent as a card deck update.
        CardDeckBrief cardDeckInfo; cardDeckInfo = new CardDeckBrief();
        cardDeckInfo.nDeckId = DeckId;
        cardDeckInfo.nGid = cardGIDs;
        cardDeckInfo.szDeckName = DeckName;
        cardDeckInfo.nDeckType = DeckType;
        cardDeckInfo.nDisposition = Disposition;
        if (RPGMServer.Sender.SendPktUpdateCardDeck(AccessToken, cardDeckInfo))
        {
            PostSendPacket(true);

            string strLog = $"SendSavePlayerDeck deckId={DeckId}, name={DeckName}, cardGIDs=";
            for (int i = 0; i < cardGIDs.Count; ++i)
            {
                strLog += cardGIDs[i] + ", ";
            }
            NetLog(strLog);
        }
    }

    public bool OnPktUpdateCardDeck(CardDeckBrief CardDeck)
    {
        NetLog("OnPktUpdateCardDeck");
        // The save-deck tutorial flag is raised only when the server confirms the save.
        TutorialManager.Instance.RaiseFlag("FLAG_SAVE_DECK");
        PostReceivePacket();
        return true;
    }

    public void SendSavePlayerDeckName(int DeckId, string DeckName)
    {
        if (RPGMServer.Sender.SendPktUpdateCardDeckName(AccessToken, DeckId, DeckName))
        {
            PostSendPacket(true);
            NetLog(string.Format("SendSavePlayerDeckName deckid={0}, name={1}", DeckId, DeckName));
        }
    }

    public bool OnPktUpdateCardDeckName(int nCardDeckId, string szName)
    {
        NetLog(string.Format("OnPktUpdateCardDeckName deckid={0}, name={1}", nCardDeckId, szName));
        PostReceivePacket();

        // Uses Unity's object truth test, so the name is stored in the scene only while
        // DeckSelectScene is alive.
        if (SceneManager.Instance.DeckSelectScene)
        {
            SceneManager.Instance.DeckSelectScene.SaveDeckName(nCardDeckId, szName);
        }

        return true;
    }
    private void OnPktError_UpdateCardDeckName(short nErrorCode)
    {        
        // Shows a dialog with the localized error title and the invalid-deck-name message.
        string title = Global.GetPopupTitle("STR_POPUP_TITL_ERROR");
        string message = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_INVALID_DECK_NAME");
        PopupManager.Instance.PushPopupDialog(message, title, 2, null, null, -250f);        
    }

    // SendCardSkillLevelUp
    public void SendCardSkillLevelUp(long cardGID, int skillIndex)
    {
        // The game mode decides which packet carries the skill level-up. Both branches show the
        // same loading popup on success.
        if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE)
        {
            if (RPGMServer.Sender.SendPktLimitedPvECardSkillLevelUp(AccessToken, cardGID, skillIndex))
            {
                NetLog("SendCardSkillLevelUp() LimitedPVE");
                PostSendPacket(true);
                SceneManager.Instance.OnLoadingPopup();
            }
        }
        else
        {
            if (RPGMServer.Sender.SendPktCardSkillLevelUp(AccessToken, cardGID, skillIndex))
            {
                NetLog("SendCardSkillLevelUp()");
                PostSendPacket(true);
                SceneManager.Instance.OnLoadingPopup();
            }
        }
    }
    private bool OnPktCardSkillLevelUp(long nGid, int nSkillTypeId)
    {
        PostReceivePacket();

        SceneManager.Instance.OffLoadingPopup();
        NetLog(string.Format("OnPktCardSkillLevelUp {0}, {1}", nGid, nSkillTypeId));
        // The level-up is applied only while PlayerPawn.Instance passes Unity's truth test. The
        // skill-up sound plays either way.
        if (PlayerPawn.Instance)
        {
            PlayerPawn.Instance.ProcessReceivedCardSkillLevelUp(nGid, nSkillTypeId);
        }
		SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_SKILL_UP);
        return true;
    }

    // SendCardSkillReset
    public void SendCardSkillReset(long cardGID)
    {
        if (RPGMServer.Sender.SendPktCardSkillReset(AccessToken, cardGID))
        {
            PostSendPacket(true);
            SceneManager.Instance.OnLoadingPopup();
        }
    }

    private bool OnPktCardSkillReset(long nGid, int nCost)
    {
        PostReceivePacket();

        SceneManager.Instance.OffLoadingPopup();

        NetLog(string.Format("OnPktCardSkillReset [GID]{0}, [GOLD]{1}", nGid, nCost));
        if (PlayerPawn.Instance)
        {
            PlayerPawn.Instance.ProcessReceivedCardSkillReset(nGid, nCost);
            // The skill point display is refreshed in whichever of the deck-edit or result scenes
            // is current, and only when the card is owned.
            if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT)
            {
                PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(nGid);
                if (card != null)
                {
                    SceneManager.Instance.DeckScene.RefreshSkillPoint(card, true);
                }
            }
            else if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_RESULT)
            {
                PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(nGid);
                if (card != null)
                {
                    SceneManager.Instance.resultScene.RefreshSkillPoint(card, true);
                }
            }
        }


        // nCost is the gold charged and is subtracted by adding its negative, so a cost of 500
        // lowers gold by 500.
        PlayerPawn.Instance.AddGold(-nCost);
        SceneManager.Instance.RefreshGameUserInfo();

        // Closes the skill selection by sending "OnClick" to the object at this path under the
        // CardBackObj-tagged object. The path must match that hierarchy.
        GameObject.FindWithTag("CardBackObj").transform.Find("BaseCardBack/CardBack/ControllTower/SkillDeselect").
            gameObject.SendMessage("OnClick");
        return true;
    }


    public void SendPktBuyJoker(int nIndex)
    {
        if (RPGMServer.Sender.SendPktBuyJoker(AccessToken, nIndex))
        {
            PostSendPacket(true);
        }
    }

    public bool OnPktBuyJoker(int nShopId, int nRune, int nGold, List<JokerBrief> Jokers)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        // Only the rune cost from the reply is deducted locally.
        PlayerPawn.Instance.AddRune(-nRune);
        SceneManager.Instance.RefreshGameUserInfo();

        // One joker gets a single-card popup. Several jokers get a list popup that leaves out any
        // card that failed to be created. Zero jokers only log a warning.
        if (Jokers.Count == 1)
        {
            PlayerCard card;
            card = CardManager.Instance.CreateNewSubMixCard(Global.GetJokerCardCode(Jokers[0].nType), Jokers[0].nType);

            if (card != null)
            {
                PopupScene.Instance.SetCardConfirmPopup(card, nShopId);
            }
        }
        else if (Jokers.Count > 1)
        {
            List<PlayerCard> cardlist = new List<PlayerCard>();
            for (int index = 0; index < Jokers.Count; ++index)
            {
                PlayerCard card = CardManager.Instance.CreateNewSubMixCard(Global.GetJokerCardCode(Jokers[index].nType), Jokers[index].nType);
                if (card != null)
                {
                    cardlist.Add(card);
                }
            }
            PopupScene.Instance.SetCardConfirmPopup(cardlist, nShopId);
        }
        else
        {
            Debug.LogWarning("OnPktBuyJoker Jokers count is 0, something is wrong.");
        }

        // Each joker type is added to the inventory with the count from the packet, after the
        // popups are set up.
        for (int index = 0; index < Jokers.Count; ++index)
        {
            PlayerPawn.Instance.AddJokerCard(Jokers[index].nType, Jokers[index].nCount);
        }

        PlayerPawn.Instance.UpdateOwnedSpecialCard();

        // Re-enables the shop buy button and then requests fresh shop buy briefs.
        if (SceneManager.Instance != null) SceneManager.Instance.ShopScene.SetBuyButtonEnable(true, 1.0f);

        SendPktGetShopBuyBriefs();
        return true;
    }

    // PktBuyCardPack
    public void SendPktBuyCardPack(int nShopId)
    {
        bool bSuccessRet = false;

        // The joker sale ids are routed to SendPktBuyJoker, which shows no loading popup and does
        // not disable the buy button.
        if (nShopId == (int)Common.Sales.Sale_Joker1 || nShopId == (int)Common.Sales.Sale_Joker2  ||
            nShopId == (int)Common.Sales.Sale_MixJoker ||
            nShopId == (int)Common.Sales.Sale_MixJoker_1 || nShopId == (int)Common.Sales.Sale_MixJoker_2 ||
            nShopId == (int)Common.Sales.Sale_MixJoker_3 || nShopId == (int)Common.Sales.Sale_MixJoker_4)
        {
            SendPktBuyJoker(nShopId);
            return;
        }

        // Before the tutorial is finished, only shop id 0 (pack 1) and shop id 2 (pack 2) send
        // anything. Any other id sends nothing, and bSuccessRet stays false.
        if(false == TutorialManager.Instance.IsFinishedTutorial())
        {
            if(nShopId == 0)
            {
                if(RPGMServer.Sender.SendPktTutorialBuyPack(AccessToken, 1))
                {
                    bSuccessRet = true;
                }
            }
            else if(nShopId == 2)
            {
                if(RPGMServer.Sender.SendPktTutorialBuyPack(AccessToken, 2))
                {
                    bSuccessRet = true;
                }
            }
        }
        else
        {
            if(RPGMServer.Sender.SendPktBuyCardPack(AccessToken, nShopId))
            {
                bSuccessRet = true;
            }
        }

        // The buy button is disabled and the loading popup is shown only when a request was
        // actually written.
        if(true == bSuccessRet)
        {
            PostSendPacket(true);
            if (null != SceneManager.Instance.ShopScene)
            {
                SceneManager.Instance.ShopScene.SetBuyButtonEnable(false);
            }
            SceneManager.Instance.OnLoadingPopup();
        }
    }

    public bool OnPktBuyCardPack(int nShopId, int nRune, int nGold, List<CardBrief> Cards)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog(string.Format("OnPktBuyCardPack gold:{0}", nGold));

        // Cards that fail to be created are left out, so cardList can be shorter than Cards.
        List<PlayerCard> cardList = new List<PlayerCard>();
        for (int index = 0; index < Cards.Count; ++index)
        {
            PlayerCard newPlayerCard = CardManager.Instance.CreateNewCard(Cards[index]);
            if (newPlayerCard != null)
            {
                cardList.Add(newPlayerCard);
            }
            NetLog("CreateNewCard.Count : "+ Cards[index].szCode);
        }
        // The costs are subtracted before the empty-list check, so the currency changes even when
        // no cards came back.
        PlayerPawn.Instance.AddRune(-nRune);
        PlayerPawn.Instance.AddGold(-nGold);
        SceneManager.Instance.RefreshGameUserInfo();

        // An empty card list returns early. This skips the popup, the buy button re-enable and the
        // shop brief request.
        if (Cards.Count == 0)
        {
            NetLog("CreateCards.Count == 0");
            return true;
        }
        
        if (Cards.Count == 1)
        {
            PopupScene.Instance.SetCardConfirmPopup(cardList[0], nShopId);
        } else
        {
            PopupScene.Instance.SetCardConfirmPopup(cardList, nShopId);
        }

        // The buy button is re-enabled only while the player is in the shop scene and ShopScene
        // exists.
        if ((ESCENE_STATUS.ESS_SHOP == PlayerPawn.Instance.GetCurrentScene()) && (null != SceneManager.Instance.ShopScene))
        {
            SceneManager.Instance.ShopScene.SetBuyButtonEnable(true, 1.0f);
        }

        SendPktGetShopBuyBriefs();
        return true;
    }

    // PktOpenCardPack
    public void SendPktOpenCardPack(int nShopId)
    {
        // Sends the open-pack request with the shop id. As with the other senders, PostSendPacket
        // runs only on success.
        if (RPGMServer.Sender.SendPktOpenCardPack(AccessToken, nShopId))
        {
            PostSendPacket(true);
            NetLog("SendPktBuyCardPack");
        }
    }
}
