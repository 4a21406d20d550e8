/*
 * Sends client requests to the game server and applies its replies for league rankings, quest
 * progress, automatic PVP matching and battle playback, card decks, tutorial state, friends,
 * options and event coupons. Most Send methods pass the AccessToken to RPGMServer.Sender and call
 * PostSendPacket when the send succeeds, and the matching OnPkt handlers usually call
 * PostReceivePacket before writing into PlayerPawn, the managers and whichever scene is loaded. In
 * PVP, a completed match prepares battle 0, and OnPktBroadCastBattleState or OnPktGetBattleBrief
 * moves through the prepared, start and result states. A battle start requests record data in
 * chunks, and the last chunk ends the stream and asks for the battle card deck. Quest books are
 * fetched one at a time from the QuestBookIndexToRequest queue, which advances on a reply or an
 * error and refreshes the menu quest status once it is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;
using SimpleDataProvider;
using NetworkCore;

//-----------------------------------
// NetAPI
//-----------------------------------
public partial class RPGMNetworkInterface : BaseNetworkInterface
{
	//
	// 리그 게임유저 정보 - 유저 최초 리그 정보 요청
	//
	public bool OnPktRequestGameUserLeague(GameUserLeagueBrief Brief)
	{
		// Closes the wait for this reply before any scene state changes, as the other reply
		// handlers here do.
		PostReceivePacket();

		RankingScene.SetActiveMatchingServer(true);

		NetLog(string.Format("OnPktRequestGameUserLeague league id:{0}, rating:{1}", Brief.nLeagueId, Brief.nRating));

		// nLeagueType is stored as the grade and nLeagueId as the league number; the display name
		// below is built from both.
		PlayerPawn.Instance.MyRating = Brief.nRating;
		PlayerPawn.Instance.MyLeagueGrade = Brief.nLeagueType;
		PlayerPawn.Instance.MyLeagueNumber = Brief.nLeagueId;
		//0927 이후에 리그전 쌍방 도전 기능 만드는 경우 사용되도 리그2전 3전의 개념이 없어서 그냥 0으로 세팅. 
		PlayerPawn.Instance.MyLeagueFlag = 0;
		var LeagueName = Global.GetLeagueName(Brief.nLeagueType, Brief.nLeagueId); 

		SceneManager.Instance.SetLeagueInfo();

		// With no ranking scene loaded, the league data is only stored and no UI or popup work is
		// done.
		if (null != SceneManager.Instance.RankingScene)
		{
            // On the ranking screen the league users are requested next, and
            // OnPktRequestLeagueUsers closes the loading popup; on other screens the popup is
            // closed here.
            if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_RANKING)
            {
				SceneManager.Instance.RankingScene.SetLeagueName(LeagueName);
				SendPktRequestLeagueUsers();
				SceneManager.Instance.RankingScene.SetPVPFlag();
            }
            else
            {
				PostProcessRequestRankingScene();
            }
		}

		return true;
	}

	private void OnPktError_RequestGameUserLeague(short nErrorCode)
	{
		// Errors for both ranking requests share the same scene error handling.
		ProcessRakingSceneError();
	}

	//
	// 리그 유저 정보
	//
	public void SendPktRequestLeagueUsers()
	{
		// When the send fails, the loading popup is closed here instead of in
		// OnPktRequestLeagueUsers.
		if (RPGMServer.Sender.SendPktRequestLeagueUsers(AccessToken))
		{
			PostSendPacket();
			NetLog("SendPktRequestLeagueUsers = true");
			return;
		}
		NetLog("SendPktRequestLeagueUsers = false");
		PostProcessRequestRankingScene();
	}

	void PostProcessRequestRankingScene()
	{
		// Shared by the league-user reply, the league-user send failure and the non-ranking-screen
		// branch to dismiss the loading popup.
		SceneManager.Instance.OffLoadingPopup();
	}

	public bool OnPktRequestLeagueUsers(List<LeagueUserBrief> Briefs)
	{
		PostReceivePacket();

        PostProcessRequestRankingScene();

		RankingScene.SetActiveMatchingServer(true);

		NetLog(string.Format("OnPktRequestLeagueUsers Count:{0}", Briefs.Count));
		// The list is cleared before it is filled, so a repeated reply replaces the previous
		// players instead of appending to them.
		PVPManager.Instance.ClearPlayerList();
		for (int i = 0; i < Briefs.Count; i++)
		{
			stPVP_Player PlayerBrief = new stPVP_Player();
			PlayerBrief.NickName = Briefs[i].szNickName;
			PlayerBrief.Rating = Briefs[i].nRating;
			PlayerBrief.GameId = Briefs[i].nGameId;
			PlayerBrief.win = Briefs[i].nWin;
			// The server's nDefeat field becomes the player's lose count.
			PlayerBrief.lose = Briefs[i].nDefeat;
			PVPManager.Instance.AddLeagueUser(PlayerBrief);
		}

		if (null != SceneManager.Instance.RankingScene)
		{
			// The ranking list UI is rebuilt once, after every brief has been added.
			SceneManager.Instance.RankingScene.SetRankPlayerList();
		}

        return true;
	}

	private void OnPktError_RequestLeagueUsers(short nErrorCode)
	{
		ProcessRakingSceneError();
	}

	//
	// 퀘스트 리스트
	//
	public void SendReqestQuestList(int bookIndex)
	{
		// A failed send logs nothing and does not advance the quest book queue; only
		// OnPktRequestQuestList or OnPktError_QuestList call RequestNextQuestList.
		if (RPGMServer.Sender.SendPktRequestQuestList(AccessToken, bookIndex))
		{
			PostSendPacket();
			NetLog("SendReqestQuestList() bookIndex=" + bookIndex);
		}
	}

	public bool OnPktRequestQuestList(int nBookId, int nState, List<QuestBrief> Briefs)
	{
		PostReceivePacket();

		foreach (var Brief in Briefs)
		{
			// A nonzero nReward marks the reward as taken, for example 0 gives false and 1 gives
			// true.
			PlayerPawn.Instance.GetSavedData().SetQuestData(Brief.nId, Brief.nValue, Brief.nReward == 0 ? false : true);
		}

		// Book state 2 means cleared with its reward taken, 1 means cleared with the reward
		// pending, 0 means not cleared; any other value leaves the book flags unchanged.
		if (nState == 2)
		{
			PlayerPawn.Instance.GetSavedData().SetQuestBookGotReward(nBookId, true);
			PlayerPawn.Instance.GetSavedData().SetQuestBookClear(nBookId, true);
		}
		else if (nState == 1)
		{
			PlayerPawn.Instance.GetSavedData().SetQuestBookGotReward(nBookId, false);
			PlayerPawn.Instance.GetSavedData().SetQuestBookClear(nBookId, true);
		}
		else if (nState == 0)
		{
			PlayerPawn.Instance.GetSavedData().SetQuestBookGotReward(nBookId, false);
			PlayerPawn.Instance.GetSavedData().SetQuestBookClear(nBookId, false);
		}

		// Each reply requests the next queued book, so books are fetched strictly one after
		// another.
		RequestNextQuestList();

		return true;
	}

	private void OnPktError_QuestList(short nErrorCode)
	{
		// An error still advances the queue, so one failing book does not stop the remaining
		// requests.
		RequestNextQuestList();
	}

	//
	// 자동 랭크 매칭
	//
	public void SendAutoMatching()
	{
		// The ranking scene switches to Searching only after a successful send; OnPktAutoMatching
		// only logs and changes no state.
		if ( RPGMServer.Sender.SendPktAutoMatching(AccessToken) )
		{
			PostSendPacket();

			NetLog("SendAutoMatching()");

			if ( null != SceneManager.Instance.RankingScene )
			{
				SceneManager.Instance.RankingScene.SetMatchingState(EAutoMatchingState.Searching);
				SceneManager.Instance.RankingScene.ActiveQueOnEffect();
			}


		}
	}

	public bool OnPktAutoMatching()
	{
		PostReceivePacket();

		NetLog("OnPktAutoMatching()");

		return true;
	}

	//
	// 매칭 취소
	//
	public void SendCancelMatching()
	{
		if (RPGMServer.Sender.SendPktCancelMatching(AccessToken))
		{
			PostSendPacket();

			NetLog("SendCancelMatching()");

        }
    }

    public bool OnPktCancelMatching()
	{
		PostReceivePacket();

		NetLog("OnPktCancelMatching()");

		// Both this reply and OnPktError_CancelMatching reset the matching state to None.
		if ( null != SceneManager.Instance.RankingScene )
		{
			SceneManager.Instance.RankingScene.SetMatchingState(EAutoMatchingState.None);
		}

		return true;
	}

	private void OnPktError_CancelMatching(short nErrorCode)
	{
		if (null != SceneManager.Instance.RankingScene)
		{
			SceneManager.Instance.RankingScene.SetMatchingState(EAutoMatchingState.None);
		}
	}

	//
	// 전투 레디
	//
	public bool SendBattleReady()
	{
		// Called from OnPktBroadCastBattleState when battle 0 enters the prepared state.
		NetLog("SendBattleReady()");
		RPGMServer.Sender.SendPktBattleReady(AccessToken);
		return true;
	}

	//
	// 자동 매칭 완료
	//
	public bool OnPktAutoMatchingComplete(Int64 nMatchId)
	{
		PostReceivePacket();

		NetLog(string.Format("OnPktAutoMatchingComplete() matchid: {0}", nMatchId));

		// Clears the connection popup and sets the ranking menu as the place to return to after
		// the battle.
		PopupManager.Instance.ClearPopup();		// 연결 팝업 제거...
		SceneManager.Instance.LastMenuLocation = EMainMenuLocation.MainMenu_Ranking;

		// Battle 0 is prepared here; later battles are prepared by ProcessPVPBattleStart or
		// OnPktGetBattleBrief.
		PreparePVPBattle(0);

	

		if ( null != SceneManager.Instance.RankingScene )
		{
			SceneManager.Instance.RankingScene.SetMatchingState(EAutoMatchingState.MatchingComplete);
		}

		return true;
	}

	//
	// 매칭 상태 업데이트
	//
	public bool OnPktUpdateMatchingState(Int32 nState, Int32 nWaiting)
	{
		NetLog(string.Format("OnPktUpdateMatchingState state:{0} waiting:{1}", nState, nWaiting));
		return true;
	}

	//
	// 전투 레디 응답
	//
	public bool OnPktNotifyBattleReady(Int32 nGameId)
	{
		NetLog(string.Format("OnPktNotifyBattleReady gameid:{0}", nGameId));
		return true;
	}

	//
	// 전투덱 변경
	//
	public bool SendUpdateBattleCardDeck(Int32 DeckId, string DeckName, Int32 DeckType, Int32 Disposition, List<Int64> cardGIDs)
	{
		var Brief = new CardDeckBrief();
		// The brief holds the caller's cardGIDs list itself, and the same list is read again for
		// the log below.
		Brief.nDeckId = DeckId;
		Brief.nGid = cardGIDs;
		Brief.szDeckName = DeckName;
		Brief.nDeckType = DeckType;
		Brief.nDisposition = Disposition;

		if (RPGMServer.Sender.SendPktUpdateBattleCardDeck(AccessToken, Brief))
		{
			PostSendPacket();

			// Every id is followed by ", ", so ids 11 and 12 log as "cardGIDs=11, 12, ".
			string msgCardGIDs = String.Format("SendUpdateBattleCardDeck deckId={0}, name={1}, cardGIDs=", DeckId, DeckName);
			for (int i = 0; i < cardGIDs.Count; i++)
			{
				msgCardGIDs = msgCardGIDs + cardGIDs[i] + ", ";
			}

			NetLog(msgCardGIDs);
		}

		return true;
	}

	public bool OnPktUpdateBattleCardDeck()
	{
		PostReceivePacket();
		// A confirmed update stores the current deck as the origin, and
		// OnPktError_UpdateBattleCardDeck reverts to that origin on failure.
		PlayerPawn.Instance.SaveDeckOriginAtResultScene();
		NetLog(string.Format("OnPktUpdateBattleCardDeck"));
		return true;
	}

	private void OnPktError_UpdateBattleCardDeck(short nErrorCode)
	{
		PlayerPawn.Instance.RevertOriginDeckInResultScene();
	}

	//
	// 던전덱 변경
	//
	public bool SendPktUpdateDungeonCardDeck(Int32 DeckId, string DeckName, Int32 DeckType, Int32 Disposition, List<Int64> cardGIDs)
	{
		var Brief = new CardDeckBrief();
		Brief.nDeckId = DeckId;
		Brief.nGid = cardGIDs;
		Brief.szDeckName = DeckName;
		Brief.nDeckType = DeckType;
		Brief.nDisposition = Disposition;

		if (RPGMServer.Sender.SendPktUpdateDungeonCardDeck(AccessToken, Brief))
		{
			PostSendPacket();

            string msgCardGIDs = String.Format("SendPktUpdateDungeonCardDeck deckId={0}, name={1}, cardGIDs=", DeckId, DeckName);
            for (int i = 0; i < cardGIDs.Count; i++)
            {
                msgCardGIDs = msgCardGIDs + cardGIDs[i] + ", ";
            }

            NetLog(msgCardGIDs);
		}

		return true;
	}

	public bool OnPktUpdateDungeonCardDeck()
	{
		PostReceivePacket();

		NetLog(string.Format("OnPktUpdateDungeonCardDeck"));
		// The dungeon deck reply uses the same origin snapshot as the battle deck reply.
		PlayerPawn.Instance.SaveDeckOriginAtResultScene();
		return true;
	}

	//
	// 전투 상황 브로드캐스팅
	//
	public bool OnPktBroadCastBattleState(Int32 nBattleIdx, Int32 nState, Int32 nDeltaTime)
	{
		// nState follows the labels used in OnPktGetBattleBrief: 0 prepared, 1 battle start, 2
		// battle end, 3 match result.
		NetLog(string.Format("OnPktBroadCastBattleState index:{0}, state:{1} time:{2}", nBattleIdx, nState, nDeltaTime));

		if (nState == 0)
		{
			// The one-more button is enabled while a battle is prepared and disabled when it
			// starts.
			ResultScene.SetupOneMoreButton(true);
			// For battle 0 the record stream is opened, the receiving notice is shown and
			// BattleReady is sent; for a later battle, index 1 or 2, the end time is reset to 0
			// instead.
			if (nBattleIdx == 0)
			{
				BattleSimulator.Instance.BeginReadRecordStreamData(true);

				PopupManager.Instance.ClearPopup();
				NetworkManager.RPGMInterface.PushNetworkNotice("STR_POPUP_MSG_RECEIVING_DATA");
				SendBattleReady();
			}

			if (nBattleIdx > 0)		// 3차 배틀중 1차 배틀이 끝난 시점 
			{	
				ResultScene.SetPVPBattleEndTime(0);
			}				
		}
		else if (nState == 1)
		{
			ResultScene.SetupOneMoreButton(false);	//  PVP배틀을 여기서 플레이되길래 여기에서 OneMore Button 비활성화 처리 함. 
			ProcessPVPBattleStart(nBattleIdx, nDeltaTime);
		}
		else if (nState == 2)
		{
			//end 
		}
		else if (nState == 3)
		{
			// The match is marked finished, and SendGetBattleResult also sends BattleOut.
			ResultScene.SetPVPBattleFinished(true);
			SendGetBattleResult();
		}

		return true;
	}

	void ProcessPVPBattleStart(int nBattleIdx, int nDeltaTime)
    {
		if ( SceneManager.Instance.RankingScene != null )
		{
			SceneManager.Instance.RankingScene.SetMatchingState(EAutoMatchingState.MatchingComplete);
		}


		// A start is skipped when the battle scene is already showing that battle index: with
		// PVPBattleIndex 1 loaded, nBattleIdx 1 is logged as a duplicate, while nBattleIdx 2
		// proceeds.
		if (SceneManager.Instance.GetCurrentRPGMScene() != ERPGMUnityScene.RPGM_Battle
			|| BattleScene.PVPBattleIndex != nBattleIdx)
		{
			// Order: reset the simulator status, push the receiving notice that OnPktGetRecordData
			// pops, prepare the battle, point the simulator at the battle scene with the delta
			// time, then request its records.
			BattleSimulator.Instance.SetBattleStatus(EBATTLE_STATUS.EBTLSTATUS_NONE);
			NetworkManager.RPGMInterface.PushNetworkNotice("STR_POPUP_MSG_RECEIVING_DATA");
			PreparePVPBattle(nBattleIdx);

			BattleSimulator.Instance.SetTargetScene(EBattleSimulatorTargetScene.BST_BattleScene, nDeltaTime);
			SendGetRecordData(nBattleIdx);
		}
		else
		{
			NetLogError("#############################################");
			NetLogError(String.Format("서버에서 중복된 BattleStart가 수신됨. currentBattle={0}, nBattleIdx={1}", BattleScene.PVPBattleIndex, nBattleIdx));
			NetLogError("#############################################");
		}
	}

	//
	// 전투 레코드
	//
	public bool SendGetRecordData(Int32 battleIndex)
	{
		if (RPGMServer.Sender.SendPktGetRecordData(AccessToken, battleIndex))
		{
			PostSendPacket();

			NetLog(string.Format("SendGetRecordData battleIndex:{0}", battleIndex));
		}

		return true;
	}

	public bool OnPktGetRecordData(PacketReadStream stream)
	{
		// Runs for every chunk, popping one receiving notice per chunk received.
		NetworkManager.RPGMInterface.PopNetworkNotice();

		// The chunk is read in its wire order: a record count and a has-next flag, then for each
		// record a float delta time, an int record and a string; reading in any other order
		// misreads the stream.
		Int32 nLength = 0;
		stream.Read(out nLength);
		Int32 nHasNext = 0;
		stream.Read(out nHasNext);

		NetLog(string.Format("OnPktGeRecordData Length:{0} Next:{1}", nLength, nHasNext));

		for (int i = 0; i < nLength; i++)
		{
			Single deltaTime = 0f;
			stream.Read(out deltaTime);
			Int32 record = 0;
			stream.Read(out record);
			string data = null;
			stream.Read(out data);

			// Each record is rebuilt as one space-separated line, for example delta 1.5, record 3
			// and data "x" give "1.5 3 x".
			String line = String.Format("{0} {1} {2}", deltaTime, record, data);

			BattleSimulator.Instance.ReadRecordStreamData(line);
		}

		// Resetting the timeout on each chunk keeps a multi-chunk stream from timing out while
		// more data is pending.
		PostReceivePacket_ResetTimeOut();

		// The stream ends only on a non-empty chunk whose has-next flag is 0: length 12 with flag
		// 0 finishes, while length 0 with flag 0 leaves the stream open.
		if (nLength > 0 && nHasNext == 0)
		{
            // Finishing turns off the simulation flag, closes the record stream, pops the notice,
            // completes the receive, removes the dungeon timeout and then requests the battle card
            // deck.
            CheatManager.Instance.bSimulationGame = false;
			BattleSimulator.Instance.EndReadRecordStreamData();

            PopNetworkNotice();
			PostReceivePacket();
			RemoveTimeOutDelegate(OnTimeOutDungeon);
			SendGetBattleCardDeck();
		}

		return true;
	}

	//
	// 전투 상황 읽기
	//
	public bool SendGetBattleBrief()
	{
		if (RPGMServer.Sender.SendPktGetBattleBrief(AccessToken))
		{
			PostSendPacket();

			NetLog(string.Format("!================! SendGetBattleBrief"));
		}

		return true;
	}

	public bool OnPktGetBattleBrief(Int32 nBattleIdx, Int32 nState, Int32 nDeltaTime, Int32 nRedUserId, Int32 nBlueUserId, Int32 nWinner1, Int32 nWinner2, Int32 nWinner3)
	{
		PostReceivePacket();

		NetLog(string.Format("!================! OnPktGetBattleBrief"));

		// 자신의 팀은 무조건 RED
		ETEAM_SIDE nTeam1;
		ETEAM_SIDE nTeam2;
		// The local user's side is taken from the red user id, and nTeam1 is always the local
		// side, whichever colour it is.
		if (nRedUserId == PlayerPawn.Instance.MyUserId)
		{
			nTeam1 = ETEAM_SIDE.ETEAMSIDE_RED;
			nTeam2 = ETEAM_SIDE.ETEAMSIDE_BLUE;
		}
		else
		{
			nTeam1 = ETEAM_SIDE.ETEAMSIDE_BLUE;
			nTeam2 = ETEAM_SIDE.ETEAMSIDE_RED;
		}

		BattleScene.ResetPVPBattleWinner();
		// Winners are set only for battles up to the current index and at most three; with
		// nBattleIdx 1, battles 0 and 1 are set and battle 2 stays reset.
		for (int i = 0; i <= nBattleIdx && i < 3; i++)
		{
			int nBattleWinner = 0;
			if (i == 0)
			{
				nBattleWinner = nWinner1;
			}
			else if (i == 1)
			{
				nBattleWinner = nWinner2;
			}
			else if (i == 2)
			{
				nBattleWinner = nWinner3;
			}

			// Any winner id other than the local user, including 0, is recorded as a win for the
			// opposing side.
			if (nBattleWinner == PlayerPawn.Instance.MyUserId)
			{
				BattleScene.SetPVPBattleWinner(i, nTeam1);
			}
			else
			{
				BattleScene.SetPVPBattleWinner(i, nTeam2);
			}
		}

		String strState = string.Empty;
		switch (nState)
		{
			case 0:
				{
					// 전투 준비 상태

					strState = "BattlePrepared";

					// Prepared state for battle n greater than 0 replays battle n-1 into the
					// result scene: it prepares the previous battle, sets the result scene as
					// target, stores nDeltaTime as the end time and requests that battle's
					// records.
					if (nBattleIdx > 0)
					{
						int nBefBattleIdx = nBattleIdx - 1;

						PreparePVPBattle(nBefBattleIdx);

						NetworkManager.RPGMInterface.PushNetworkNotice("STR_POPUP_MSG_RECEIVING_DATA");
						BattleSimulator.Instance.SetTargetScene(EBattleSimulatorTargetScene.BST_ResultScene, 10000);
						ResultScene.SetPVPBattleEndTime(nDeltaTime);
						SendGetRecordData(nBefBattleIdx);
					}
					break;
				}
			case 1:
				{
					// 전투 시작
					strState = "BattleStart";

					ProcessPVPBattleStart(nBattleIdx, nDeltaTime);
					break;
				}
			case 2:
				{
					// 전투 종료
					strState = "BattleEnd";
					break;
				}
			case 3:
				{
					// 경기 종료
					strState = "BattleResult";
					ResultScene.SetPVPBattleFinished(true);
					SendGetBattleResult();
					break;
				}
		}

		NetLog(string.Format("OnPktGetBattleBrief battle={0}, state={1}, deltaT={2}, RedUser={3}, BlueUser={4}, winner1={5}, winner={6}, winner3={7}"
			, nBattleIdx, strState, nDeltaTime, nRedUserId, nBlueUserId, nWinner1, nWinner2, nWinner3));

		return true;
	}

	void OnPktError_GetBattleBrief()
	{
		NetLogError("OnPktError_GetBattleBrief");
	}

	public bool SendGetBattleCardDeck()
	{
		NetLog(string.Format("SendGetBattleCardDeck"));

		// DontSaveDeckId is called on the deck select scene, if loaded, before the battle deck is
		// requested.
		if( SceneManager.Instance.DeckSelectScene != null )
            SceneManager.Instance.DeckSelectScene.DontSaveDeckId();
		RPGMServer.Sender.SendPktGetBattleCardDeck(AccessToken);
		return true;
	}

	public bool OnPktGetBattleCardDeck(CardDeckBrief CardDeck)
	{
		NetLog(string.Format("OnPktGetBattleCardDeck deck={0}", CardDeck.nDeckId));

        // A deck id of 0 is ignored, which leaves CurrentDeckId unchanged.
        if (CardDeck.nDeckId != 0)
        {
            PlayerPawn.Instance.CurrentDeckId = CardDeck.nDeckId;
        }

		return true;
	}

	public bool OnPktBattleOut()
	{
		return true;
	}

	public bool OnPktUpdateBattleReward(Int32 nLeagueType, Int32 nRating, Int32 nExp)
	{
		NetLog(string.Format("OnPktUpdateBattleReward rating:{0}, exp:{1}", nRating, nExp));
		stPVPReward PVPReward = new stPVPReward();
		PVPReward.LeagueType = nLeagueType;
		PVPReward.LeagueFlag = 0;
		// Ratings above 2500 are clamped to 2500, so 2731 is stored as 2500 and 2400 stays 2400.
		if (nRating > 2500)
			PVPReward.Rating = 2500;
		else
			PVPReward.Rating = nRating;
		PVPReward.Exp = nExp;
		PlayerPawn.Instance.SetPVPRewardData(PVPReward);
		// The result flag is set before the result scene, if loaded, rebuilds its PVP UI.
		PlayerPawn.Instance.RecvPVPResult = true;
		if( SceneManager.Instance.resultScene )
			SceneManager.Instance.resultScene.SetPVPResultUI();
		return true;
	}

	public bool SendPktGetTutorialState()
	{
		// Unlike most senders here, PostSendPacket is called before the send and whether or not
		// the send succeeds.
		PostSendPacket();
		RPGMServer.Sender.SendPktGetTutorialState(AccessToken);
		NetLog("SendPktGetTutorialState()");

        return true;
	}

	public bool OnPktGetTutorialState(string szState)
    {
		PostReceivePacket();
        TutorialManager.Instance.SetServerTutorialStep(szState);
        NetLog("OnPktGetTutorialState, state=" + szState);

        return true;
	}

	public bool SendPktUpdateTutorialState(string newTutorialState)
	{
		PostSendPacket();

		RPGMServer.Sender.SendPktUpdateTutorialState(AccessToken, newTutorialState);
		NetLog("SendPktUpdateTutorialState, state="+ newTutorialState);
		return true;
	}

	public  bool OnPktUpdateTutorialState()
	{
		PostReceivePacket();
        
        NetLog("OnPktUpdateTutorialState()");
		return true;
	}

	//튜토리얼 CrystalPack
	public bool OnPktTutorialBuyPack(Int32 nType, Int32 nGold, List<CardBrief> Cards)
	{
		PostReceivePacket();
		SceneManager.Instance.OffLoadingPopup();
		NetLog(string.Format("OnPktTutorialBuyPack gold:{0}", nGold));

		List<PlayerCard> newPlayerCards = new List<PlayerCard>();
		for(int i = 0; i < Cards.Count; i++ )
		{
			// CreateNewCard can return null; such cards are left out of the popup list but still
			// logged.
			PlayerCard newPlayerCard = CardManager.Instance.CreateNewCard(Cards[i]);
			if(newPlayerCard != null)
				newPlayerCards.Add(newPlayerCard);
			NetLog("CreateNewCard.Count : "+Cards[i].szCode);
		}
        	
		// The server-reported cost is deducted locally, so nGold 300 lowers gold by 300.
		PlayerPawn.Instance.AddGold(-nGold);
		SceneManager.Instance.RefreshGameUserInfo();

		
		// Zero cards returns before the shop buy button is re-enabled; one card opens the
		// single-card popup, and more open the list popup with the pack type.
		if(Cards.Count==0)
		{
			NetLog("CreateCards.Count == 0");
			return true;
		}
		else if(Cards.Count == 1)
		{
			PopupScene.Instance.SetCardConfirmPopup(newPlayerCards[0], 0);
			TutorialManager.Instance.RaiseFlag("FLAG_BUY_TUTORIAL_SINGLE_PACK");
		}
		else
		{
			PopupScene.Instance.SetCardConfirmPopup(newPlayerCards, nType);
			TutorialManager.Instance.RaiseFlag("FLAG_BUY_TUTORIAL_SILVER_PACK");
		}
	
		
		if(SceneManager.Instance != null)
		{
			SceneManager.Instance.ShopScene.SetBuyButtonEnable(true, 1.0f);
		}
		
		return true;
	}

	//
	// 친구목록 요청
	//
	public bool SendRequestFriendList()
	{
		NetLog(string.Format("SendRequestFriendList"));
		if( RPGMServer.Sender.SendPktRequestFriendList(AccessToken) )
		{
			PostSendPacket();
            SceneManager.Instance.OnLoadingPopup();
		}
		return true;
	}

	public bool OnPktRequestFriendList(List<GameUserBrief> Briefs)
	{
		NetLog(string.Format("OnPktRequestFriendList count: {0}", Briefs.Count));
		PostReceivePacket();

		// An empty list skips the friend manager, the scene and the chat server request, but the
		// loading popup is still closed.
		if(Briefs.Count>0)
		{
			FriendManager.Instance.AddFriendList(Briefs);

			if (null != SceneManager.Instance.FriendScene)
			{
				SceneManager.Instance.FriendScene.SetFriendList();
			}
			else
			{
				NetLog("SceneManager.Instance.FriendScene is Null");

			}

			// The friends' game ids are sent to the chat server to request their user state.
			List<int> gameids = new List<int>();
			for(int i =0 ; i<Briefs.Count ; i++ )
			{
				gameids.Add(Briefs[i].nGameId);
			}

			if(gameids.Count>0)
			{
				NetworkManager.Instance.ChatServer.SendUserSateReq(gameids);
			}
		}
		SceneManager.Instance.OffLoadingPopup();
		return true;
	}

	//
	// 친구 추가
	//
	public bool SendAddFriend(string szNickName)
	{
		NetLog(string.Format("SendAddFriend"));
		if( RPGMServer.Sender.SendPktAddFriend(AccessToken, szNickName) )
		{
			PostSendPacket();
            SceneManager.Instance.OnLoadingPopup();
		}
		return true;
	}

	public bool OnPktAddFriend(GameUserBrief Brief)
	{
		NetLog(string.Format("OnPktAddFriend nick: {0}", Brief.szNickName));
		PostReceivePacket();

		FriendManager.Instance.AddFriend(Brief);

		NetworkManager.Instance.ChatServer.SendUserSateReq(Brief.nGameId);

		stFriend_Player Friend = FriendManager.Instance.GetFriend(Brief.nGameId);
        // A friend with a GameId above 0 is treated as found by the manager before the scene is
        // updated.
        if (Friend.GameId > 0)
        {
	        if (null != SceneManager.Instance.FriendScene)
	        {
				SceneManager.Instance.FriendScene.SetFriend(Friend);
	        }
	        else
	        {
		        NetLog("SceneManager.Instance.FriendScene is Null");
	        }
        }
        SceneManager.Instance.OffLoadingPopup();
		return true;
	}

	public bool SendGetBattleResult()
	{
		NetLog(string.Format("SendGetBattleResult"));
		// The result request and BattleOut are sent together, without checking either send.
		RPGMServer.Sender.SendPktGetBattleResult(AccessToken);
		RPGMServer.Sender.SendPktBattleOut(AccessToken);
		return true;
	}

	public bool OnPktGetBattleResult(Int32 nWinner)
	{
		NetLog(string.Format("OnPktGetBattleResult winner:{0}", nWinner));
		return true;
	}

	//
	// 퀘스트 리스트
	//
	public void RequestAllQuestList()
	{
		QuestBookIndexToRequest.Clear();

		// Book index 0 is skipped, so with four books in the data the queue holds 1, 2 and 3.
		for (int i = 0; i < DataQuestBook.GetDataCount(); i++)
		{
			if (i == 0)
				continue;

			QuestBookIndexToRequest.Add(i);
		}

		RequestNextQuestList();
	}

	void RequestNextQuestList()
	{
		if (QuestBookIndexToRequest.Count > 0)
		{
			// Books are taken from the front of the queue, so requests go out in ascending index
			// order.
			var nTargetBook = QuestBookIndexToRequest[0];
			QuestBookIndexToRequest.RemoveAt(0);
				SendReqestQuestList(nTargetBook);
		}
		else
		{
			// Runs once the queue is empty, either after the last reply or when there was nothing
			// to request.
			SceneManager.Instance.RefreshMenuQuestStatus();
		}
	}

	//
	// 퀘스트 현황 알림
	//
	public bool OnPktQuestNotice(QuestBrief Brief)
	{
		NetLog(string.Format("OnPktQuestNotice id:{0}", Brief.nId));
		// Uses the same nReward-to-flag conversion as OnPktRequestQuestList.
		PlayerPawn.Instance.GetSavedData().SetQuestData(Brief.nId, Brief.nValue, Brief.nReward == 0 ? false : true);
		return true;
	}

	//
	// 퀘스트 완료 알림
	//
	public bool OnPktQuestClear(Int32 nQuestId)
	{
		NetLog(string.Format("OnPktQuestClear questid:{0}", nQuestId));
		SceneManager.Instance.RefreshGameUserInfo();

		PopupManager.Instance.PushQuestPopup(nQuestId);
		return true;
	}

	//
	// 퀘스트 보상 받기 요청
	//
	public void SendGetQuestReward(int questIndex)
	{
		if ( RPGMServer.Sender.SendPktGetQuestReward(AccessToken, questIndex) )
		{
			PostSendPacket();
			NetLog("SendGetQuestReward questid: " + questIndex);
		}
	}

	public bool OnPktGetQuestReward(Int32 nQuestId, Int32 nGold, Int32 nRune)
	{
		NetLog(string.Format("OnPktGetQuestReward questid:{0} gold:{1} rune:{2}", nQuestId, nGold, nRune));
		PostReceivePacket();

		PlayerPawn.Instance.AddGold(nGold);
		PlayerPawn.Instance.AddRune(nRune);
		SceneManager.Instance.RefreshGameUserInfo();

		// The quest is marked as rewarded in saved data even when the quest scene is not loaded.
		PlayerPawn.Instance.GetSavedData().SetQuestGotReward(nQuestId, true); 
		if (null != SceneManager.Instance.questScene)
		{
			SceneManager.Instance.questScene.SetClearQuest(nQuestId, true);
			SceneManager.Instance.questScene.SetRewardButtonQuest(nQuestId, false, true);
			SceneManager.Instance.questScene.PlayRewardEffect(nQuestId, false);
            SceneManager.Instance.RefreshMenuQuestStatus();
        }

		return true;
	}

	public void SendGetQuestBookReward(int bookId)
	{
		if (RPGMServer.Sender.SendPktGetQuestBookReward(AccessToken, bookId))
		{
			PostSendPacket();
			NetLog("SendGetQuestReward bookId: " + bookId);
		}
	}

	public bool OnPktGetQuestBookReward(Int32 nBookId, Int32 nRune)
	{
		NetLog(string.Format("OnPktGetQuestBookReward bookid:{0} rune:{1}", nBookId, nRune));
		PostReceivePacket();

		PlayerPawn.Instance.AddRune(nRune);
		SceneManager.Instance.RefreshGameUserInfo();

        PlayerPawn.Instance.GetSavedData().SetQuestBookGotReward(nBookId, true);
		if (null != SceneManager.Instance.questScene)
		{
			SceneManager.Instance.questScene.SetRewardButtonBook(nBookId, false, true);
			SceneManager.Instance.questScene.PlayRewardEffect(nBookId, true);
			SceneManager.Instance.RefreshMenuQuestStatus();
        }
        
		return true;
	}

	//
	// 시스템 메시지
	//
	public bool OnPktSystemMessage(String szMessage)
	{
		ClearNetworkNotice();
		// Pending network notices are cleared before the modal system popup is pushed.
		PopupManager.Instance.PushPopupDialog(szMessage, Global.GetPopupTitle("STR_POPUP_TITL_SYSTEM"), (int)ECommonPopupType.MODAL_OK, -250f);
		return true;
	}

	//
	// 환경 설정 상태 요청
	//
	public void SendRequestConfig()
	{
		if ( RPGMServer.Sender.SendPktRequestConfig(AccessToken) )
		{
			PostSendPacket();
			NetLog("SendRequestConfig()");
		}
	}

	public bool OnPktRequestConfig( ConfigBrief Brief )
	{
		NetLog("OnPktRequestConfig() : " 
			+ "[MainTheme]" + Brief.bMainTheme
			+ " [EffectAudio]" + Brief.bEffectAudio
			+ " [Chatting]" + Brief.nChatting
			+ " [Challenge]" + Brief.nChallenge);
		PostReceivePacket();

		PlayerPawn.Instance.OPT_MainTheme = Brief.bMainTheme;
		PlayerPawn.Instance.OPT_EffectAudio = Brief.bEffectAudio;
        // Chat and challenge options arrive as ints and are cast to EINVITE_OPTION;
        // SendUpdateConfig casts them back.
        PlayerPawn.Instance.OPT_Chatting = (EINVITE_OPTION)Brief.nChatting;
        PlayerPawn.Instance.OPT_Challenge = (EINVITE_OPTION)Brief.nChallenge;

		// 가끔 게임이 끝난 후 결과화면에서 서버로부터 이 신호가 한번 나온다
		SceneManager.Instance.OnPlayMainThemeStatic();

		return true;
	}

	//
	// 환경 설정 변경
	//
	public void SendUpdateConfig()
	{
       	ConfigBrief Brief = new ConfigBrief();

		Brief.bMainTheme = PlayerPawn.Instance.OPT_MainTheme;
		Brief.bEffectAudio = PlayerPawn.Instance.OPT_EffectAudio;
		Brief.nChatting = (Int32)PlayerPawn.Instance.OPT_Chatting;
        Brief.nChallenge = (Int32)PlayerPawn.Instance.OPT_Challenge;
		NetLog("SendUpdateConfig() : " 
			+ "[MainTheme]" + PlayerPawn.Instance.OPT_MainTheme
			+ " [EffectAudio]" + PlayerPawn.Instance.OPT_EffectAudio
			+ " [Chatting]" + PlayerPawn.Instance.OPT_Chatting
			+ " [Challenge]" + PlayerPawn.Instance.OPT_Challenge);
		if ( RPGMServer.Sender.SendPktUpdateConfig(AccessToken, Brief) )
		{
			PostSendPacket();
			NetLog("SendUpdateConfig()");
        }
    }

    public bool OnPktUpdateConfig()
	{
		NetLog("OnPktUpdateConfig()");
		PostReceivePacket();
		return true;
	}

	//event 시스템 
	public void SendPktEventUseCoupon(string CouponID)
	{
		if( RPGMServer.Sender.SendPktEventUseCoupon( AccessToken, CouponID ) )
		{
			PostSendPacket();
			NetLog("SendPktEventUseCoupon : "+CouponID);
		}
	}

	public bool OnPktEventUseCoupon(Int32 nCouponType, Int32 nRetCode, Int32 nGold, Int32 nRune, Int32 nPremiumTicket, List<CardPackBrief> CardPacks)
	{
		NetLog(String.Format( "OnPktEventUseCoupon type:{0}, retcode:{1}, gold:{2}, rune:{3}, premiumTicket:{4}", nCouponType, nRetCode, nGold, nRune, nPremiumTicket));
		PostReceivePacket();
		

		// Return code 0 applies the rewards; codes 6, 7 and 8 show localized alert popups; any
		// other code shows nothing.
		if (nRetCode == 0)
		{
			PlayerPawn.Instance.AddGold(nGold);
			PlayerPawn.Instance.AddRune(nRune);
			PlayerPawn.Instance.MyPremiumTicketCount += nPremiumTicket;
			SceneManager.Instance.RefreshGameUserInfo();

			//카드팩 보상 데이터 처리 
			foreach( CardPackBrief cardPack in CardPacks )
			{
				// Card packs are credited before the owned special cards are updated.
				PlayerPawn.Instance.AddCardPack( cardPack.nShopId, cardPack.nCount );	
			}
			PlayerPawn.Instance.UpdateOwnedSpecialCard();

			//보상 팝업 출력 
			if(PopupScene.Instance != null )
			{
				// Only positive currency amounts get a reward entry, while every card pack in the
				// list gets one.
				if(nGold > 0 )
					PopupScene.Instance.AddEventReward(EventRewardData.EventRewardType.Gold, nGold );
				if(nRune > 0 )
					PopupScene.Instance.AddEventReward(EventRewardData.EventRewardType.Rune, nRune );
				if( nPremiumTicket > 0)
					PopupScene.Instance.AddEventReward(EventRewardData.EventRewardType.PremiumTicket, nPremiumTicket );
				foreach( CardPackBrief cardPack in CardPacks )
				{
					PopupScene.Instance.AddEventReward(EventRewardData.EventRewardType.CardPack, cardPack.nCount, cardPack.nShopId );
				}

				PopupScene.Instance.OpenEventReward(PopupScene.eRewardPopupType.EventReward);
			}

		

		}

		if (nRetCode == 6)
		PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_EVENT_USED_NUMBER", "STR_POPUP_TITL_ALERT", (int)ECommonPopupType.MODAL_OK);
		else if (nRetCode == 7)
		PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_EVENT_USED_TYPE", "STR_POPUP_TITL_ALERT", (int)ECommonPopupType.MODAL_OK);
		else if (nRetCode == 8)
			PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_EVENT_INVALID_NUMBER", "STR_POPUP_TITL_ALERT", (int)ECommonPopupType.MODAL_OK);

		return true;
	}

	//review event
	public void SendPktEventReview()
	{
		if( RPGMServer.Sender.SendPktEventReview(AccessToken) )
		{
			PostSendPacket();
			NetLog("SendPktEventReview");
		}
	}


}
