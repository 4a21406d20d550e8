/*
 * Runs the arena ranking screen. On enable it enters the arena, requests league data, switches to
 * the PVP theme and clears the static matching-server flag. SetRankPlayerList sorts the players,
 * builds one card per player and records the local player's index. The next Update uses that index
 * to reset the grid and scroll it. Auto-matching requests must pass dungeon progress, the server
 * flag, the current matching state and a deck check. SetMatchingState decides whether Update ticks
 * the on-screen timer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RankingScene : MonoBehaviour
{
	/// <summary>
	/// Path to the draggable ladder panel. MoveGridToOrigin and DoAutoScroll look it up on every
	/// call, and "/Grid" is appended to reach the centering component.
	/// </summary>
	private const string RANK_GRID_PANEL_NAME = "Ranking01/Panel_ladder Rank";

	/// <summary>
	/// Card template found in Awake and cloned by RankingListItemBox once per ranked player.
	/// </summary>
	private GameObject PlayerPrefab;
	private GameObject LeagueUserListObj;
	
	public Script_ListItemBox RankingListItemBox;
	
	private int SelectedFloor;
	/// <summary>
	/// Only Searching makes Update advance the timer and lets OnCancelMatching send a cancel. Only
	/// None lets OnAutoMatching send a request.
	/// </summary>
	private EAutoMatchingState MatchingState;
	/// <summary>
	/// Static so SetActiveMatchingServer needs no instance. OnEnable resets it to false, so
	/// matching stays refused until something sets it true after entering.
	/// </summary>
	private static bool bActiveMatchingServer;

	private GameObject LeagueFlagEffectObj;
	
	public UILabel AutoMatchingTimerLabel;
	private float AutoMatchingTimer;

	/// <summary>
	/// Set by SetRankPlayerList and consumed by the next Update, so the scroll runs once after the
	/// grid has been rebuilt and repositioned.
	/// </summary>
	private bool bNeedAutoScroll = false;
	/// <summary>
	/// Keeps its previous value when the local player is absent from the list.
	/// </summary>
	private int MyRankItemIndex = 0;

	/// <summary>
	/// Set in OnApplicationQuit so OnDisable skips music and effect changes during shutdown.
	/// OnLeaveArena still runs either way.
	/// </summary>
	private bool isShuttingDown = false;

	private void OnEnable()
	{
		NetworkManager.Instance.OnEnterArena();
		
		bNeedAutoScroll = false;
		SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_LEAGUE);
		PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_RANKING);
		SetActiveMatchingServer(false);

		NetworkManager.RPGMInterface.SendPktRequestGameUserLeague();
		SceneManager.Instance.LastMenuLocation = EMainMenuLocation.MainMenu_Ranking;
		SceneManager.Instance.RefreshGameUserInfo();

		SceneManager.Instance.OnPlayPVPTheme();
	}

	private void OnApplicationQuit()
	{
		isShuttingDown = true;
	}

	private void OnDisable()
	{
		if (!isShuttingDown)
		{
			SceneManager.Instance.OnPlayMainThemeStatic();

			if (LeagueFlagEffectObj)
			{
				LeagueFlagEffectObj.SetActive(false);
			}
		}

		NetworkManager.Instance.OnLeaveArena();
	}

	private void Start()
	{	
	}

	private void Awake()
	{
		MatchingState = EAutoMatchingState.None;
		
		// Both children must exist, otherwise .gameObject is read from a null Find result and
		// throws.
		PlayerPrefab = base.gameObject.transform.Find("Rank Card").gameObject;
		LeagueUserListObj = base.gameObject.transform.Find("Ranking01").gameObject;
	}

	private void Update()
	{
		if (MatchingState == EAutoMatchingState.Searching)
		{
			AutoMatchingTimer += Time.deltaTime;
			// Cast truncates, so 4.9 seconds shows as 4.
			int iTimer = (int)AutoMatchingTimer;

			AutoMatchingTimerLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_LEAGUE_AUTOMATCHING_TIMER"), iTimer.ToString());
		}

		// 리스트 처리가 끝났을 때
		if (bNeedAutoScroll)
		{
			MoveGridToOrigin();

			// Negated item count for DoAutoScroll. For example, index 5 gives -5, which becomes
			// -1150 on x at 230 per card. Index 0 skips scrolling because MoveGridToOrigin already
			// placed the grid.
			var moveAmount = -(MyRankItemIndex); // -MyRankItemIndex
			Debug.Log("### moveAmount=" + moveAmount);

			if (moveAmount != 0)
				StartCoroutine(DoAutoScroll(moveAmount, 0f, 0f));

			bNeedAutoScroll = false;
		}
	}

	public void SetLeagueName(string league)
	{
		LeagueUserListObj.transform.Find("Label_SubName").gameObject.GetComponent<UILabel>().text = league;
	}

	/// <summary>
	/// Sort order for List.Sort, with negative meaning a ranks first. Higher Rating wins, then a
	/// lower lose/win ratio, then more wins, then a lower GameId. For example, a with 10 wins and 5
	/// losses (0.5) and b with 3 wins and 0 losses (0) returns 1, so b ranks first. It returns 0
	/// only when all four keys match.
	/// </summary>
	int ComparePlayerList(stPVP_Player a, stPVP_Player b)
	{		
		if (a.Rating < b.Rating)
		{
			return 1;
		}
		else if (a.Rating > b.Rating)
		{
			return -1;
		}


		// (패배 수/승리 수) 비율로 정렬한다.
		float asinceHoodRatio = 0.0f;
        // Avoids dividing by zero wins. Any losses with no wins gives float.MaxValue, placing the
        // player below every finite ratio. A 0–0 record gives 0 and ties with an unbeaten player.
        if (a.win > 0)
            asinceHoodRatio = (float)a.lose / (float)a.win;
        else
            asinceHoodRatio = (a.lose > 0) ? float.MaxValue : 0;

		float bsinceHoodRatio = 0.0f;
        if (b.win > 0)         
            bsinceHoodRatio = (float)b.lose / (float)b.win;
        else
            bsinceHoodRatio = (b.lose > 0) ? float.MaxValue : 0;


        if (asinceHoodRatio < bsinceHoodRatio)
        {
            return -1;
        }
        else if (asinceHoodRatio > bsinceHoodRatio)
        {
            return 1;
        }


		// 승리 수 정렬
		if (a.win < b.win)
		{
			return 1;
		}
		else if (a.win > b.win)
		{
			return -1;
		}



		// 유저 ID를 비교한다.
        if (a.GameId > b.GameId)
        {
            return 1;
        }
        else if (a.GameId < b.GameId)
        {
            return -1;
        }

		return 0;
    }
	
	public void SetRankPlayerList()
	{		
		bNeedAutoScroll = true;
		RankingListItemBox.RemoveAllGridItem();
		
		List<stPVP_Player> PlayerList = PVPManager.Instance.GetPlayerList();
		// After sorting, index i is the displayed rank minus one.
		PlayerList.Sort(ComparePlayerList);

		for (int i = 0; i < PlayerList.Count; ++i)
		{
			GameObject GridItem = RankingListItemBox.AddCardToGrid(PlayerPrefab);
            
			// 레이팅
			UILabel InputLabel = null;
			InputLabel = GridItem.transform.Find("Label_Rating").gameObject.GetComponent<UILabel>();
			InputLabel.text = string.Format("{0}", PlayerList[i].Rating);
	
			// 닉네임
			InputLabel = GridItem.transform.Find("Label_User_ID").gameObject.GetComponent<UILabel>();
			InputLabel.text = PlayerList[i].NickName;

			// 승리수
			InputLabel = GridItem.transform.Find("Label_Win").gameObject.GetComponent<UILabel>();
			InputLabel.text = string.Format("{0}{1}", PlayerList[i].win, RPGMLocalization.instance.Get(0, "STR_DECK_WIN"));

			// 패배수
			InputLabel = GridItem.transform.Find("Label_Lose").gameObject.GetComponent<UILabel>();
			InputLabel.text = string.Format("{0}{1}", PlayerList[i].lose, RPGMLocalization.instance.Get(0, "STR_DECK_LOSE"));
			
			// 내 정보
			if (PlayerPawn.Instance.MyUserId == PlayerList[i].GameId)
			{
				GridItem.transform.Find("CardBack_My").gameObject.SetActive(true);
				GridItem.transform.Find("CardBack_Enemy").gameObject.SetActive(false);
				
				//my index
				MyRankItemIndex = i;
				
				Debug.Log("## MyNickName = " + PlayerList[i].NickName);

				InputLabel = GridItem.transform.Find("Label_User_ID").gameObject.GetComponent<UILabel>();
				InputLabel.text = PlayerPawn.Instance.MyNickName;
				
			}
			else
			{
				GridItem.transform.Find("CardBack_My").gameObject.SetActive(false);
				GridItem.transform.Find("CardBack_Enemy").gameObject.SetActive(true);
			}

			// 1~3 등
			if (i < 3)
			{
				GameObject RankImgObj = GridItem.transform.Find("In_Top3").gameObject.transform.Find("On").gameObject;
				RankImgObj.SetActive(true);
				GridItem.transform.Find("In_Top3").gameObject.transform.Find("Off").gameObject.SetActive(false);

				for (int data = 0; data < 3; data++)
				{
					RankImgObj.transform.Find(string.Format("Rinbon0{0}", data + 1)).gameObject.SetActive(false);
				}

				RankImgObj.transform.Find(string.Format("Rinbon0{0}", i + 1)).gameObject.SetActive(true);
			}
			else
			{
				// Rank four and below show the number i+1 on the "Off" variant.
				GameObject RankImgObj2 = GridItem.transform.Find("In_Top3").gameObject.transform.Find("Off").gameObject;
				RankImgObj2.transform.Find("Label_Rank").gameObject.GetComponent<UILabel>().text = string.Format("{0}", i + 1);
				RankImgObj2.SetActive(true);
				GridItem.transform.Find("In_Top3").gameObject.transform.Find("On").gameObject.SetActive(false);
			}
		}

		RankingListItemBox.Reposition();
	}

	public void SetMatchingState(EAutoMatchingState state)
	{
		MatchingState = state;
		
		// Any state other than Searching clears the label and resets the timer, so the next search
		// counts from zero.
		if (state != EAutoMatchingState.Searching)
		{
			AutoMatchingTimerLabel.text = string.Empty;
			AutoMatchingTimer = 0f;
		}
	}
	
	private void OnAutoMatching()
	{
		// Checks run in order: dungeon progress, then server availability, then matching state.
		// Each failure shows a popup and stops.
		if (!PlayerPawn.Instance.IsClearDungeonFloor(0, 1, 19))
		{
			string sText = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_CANNOT_ENTER_LEAGUE");
			string strAlert = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT");
			PopupManager.Instance.PushPopupDialog(sText, strAlert, PopupData.BTN_TYPE.BT_OK, null, null, -250f);
			return;
		}

		if (bActiveMatchingServer == false)
		{
			PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_PVPSERVER_MAINTENANCE", "STR_POPUP_TITL_ALERT", PopupData.BTN_TYPE.BT_OK, null, null);
			return;
		}
		
		// Requests are sent only from None, so a press while matching does nothing. The current
		// deck is sent before the auto-match request.
		if (MatchingState == EAutoMatchingState.None)
		{
			if (false == PlayerPawn.Instance.GetPlayDeck().IsAbleToPVPBattle())
			{
				string sText = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_PVPBATTLE_ERROR_CHECK_DECK");
				string strAlert = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ERROR");
				PopupManager.Instance.PushPopupDialog(sText, strAlert, PopupData.BTN_TYPE.BT_OK, null, null, -250f);
				return;
			}

			NetworkManager.RPGMInterface.SendSetCurrentPlayerDeck(PlayerPawn.Instance.CurrentDeckId);
        	NetworkManager.RPGMInterface.SendAutoMatching();
		}
	}
	
	public void OnCancelMatching()
	{
		if (MatchingState == EAutoMatchingState.Searching)
		{
			NetworkManager.RPGMInterface.SendCancelMatching();
		}
	}
	
	public static void SetActiveMatchingServer(bool bSet)
	{
		Debug.Log("matching server = " + bSet);
		bActiveMatchingServer = bSet;
	}

	public void SetPVPFlag()
	{
		// MyLeagueGrade indexes this five-entry array. The found object is kept so OnDisable can
		// hide it.
		string[] strSpecialFlag = { "01_Apprentice", "02_Expert", "03_Elite", "04_Epic", "05_Legend" };
		
		LeagueFlagEffectObj = base.gameObject.transform.Find(string.Format("State/00_Now/{0}", strSpecialFlag[PlayerPawn.Instance.MyLeagueGrade])).gameObject;
		if(LeagueFlagEffectObj != null)
			LeagueFlagEffectObj.SetActive(true);
	}

	public void ActiveQueOnEffect()
	{
		base.gameObject.transform.Find("Ranking01/TG_QueOn").gameObject.SetActive(true);
	}
		
	/// <summary>
	/// Moves the panel by the offset from its current local position to a fixed home position, then
	/// recenters the grid.
	/// </summary>
	private void MoveGridToOrigin()
	{
	  Vector3 delta = new Vector3(640.0005f, -266f, 0) - base.transform.Find(RANK_GRID_PANEL_NAME).localPosition;

	  base.transform.Find(RANK_GRID_PANEL_NAME).GetComponent<UIDraggablePanel>().MoveRelative(delta);
	  base.transform.Find("Ranking01/Panel_ladder Rank/Grid").GetComponent<UICenterOnChild>().Recenter();
	}

	/// <summary>
	/// Converts an item count to a pixel offset and moves the panel. SpringPanel is disabled
	/// meanwhile so it does not pull the panel back, then re-enabled before recentering.
	/// </summary>
	private IEnumerator DoAutoScroll(float moveAmount, float waitT, float tweenT)
	{
		float itemDeltaX = 0;
		String PanelName = RANK_GRID_PANEL_NAME;
		
		itemDeltaX = 230f;
		
		if(waitT > 0f)
			yield return new WaitForSeconds(waitT);
			
		SpringPanel spring = null;
		spring = base.transform.Find(PanelName).GetComponent<SpringPanel>();
		if (spring != null)
		{
			spring.enabled = false;
		}
		
		float fDir = 1f;
		// For example, moveAmount -3 gives -690, so fDir becomes -1 and deltaX becomes 690.
		float deltaX = itemDeltaX * moveAmount;
		if(deltaX < 0)
		{
			fDir = -1f;
		}
		deltaX = Mathf.Abs(deltaX);
		
		float current = deltaX;
		// With tweenT above zero, each frame moves deltaX * deltaTime / tweenT until the remaining
		// distance reaches zero or below. Update passes 0, which takes the single-step branch
		// below.
		if(tweenT > 0f)
		{
			while(current > 0)
			{
				yield return new WaitForEndOfFrame();
				float t = deltaX * Time.deltaTime / tweenT;
                 	
				current -= t;
			
				Vector3 delta = new Vector3(t * fDir, 0, 0);
	               
				base.transform.Find(PanelName).GetComponent<UIDraggablePanel>().MoveRelative(delta);
			}
		}
		else
		{
			Vector3 delta = new Vector3(deltaX * fDir, 0, 0);
            base.transform.Find(PanelName).GetComponent<UIDraggablePanel>().MoveRelative(delta);
		}

		if (spring != null)
		{
			spring.enabled = true;
		}

		base.transform.Find(PanelName+"/Grid").GetComponent<UICenterOnChild>().Recenter();
	}
}
