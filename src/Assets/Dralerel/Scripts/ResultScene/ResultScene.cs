/*
 * Drives the screen shown after a battle. Start reads BattleScene.LastBattleType (Dungeon, Wanted,
 * PVP or LimitedPVE), fills the header labels and win/lose markers, builds the red and blue card
 * rows, and asks the server for rewards. Server callbacks such as TakeDungeonReward and
 * PlayLevelUpEffect then update the reward, exp and level-up visuals. The graph tabs switch
 * between deck editing (index 0), the power-point line graph (1), a single-card graph (2) and a
 * party graph (3), and the team tabs pick whose data is shown. RedCardIndex and BlueCardIndex
 * translate displayed slot positions into avatar card indices, so they must be filled before any
 * slot click or graph tab reads them. For PVP, static fields keep a countdown alive across scene
 * reloads; Update ticks it down until SetPVPBattleFinished ends the wait.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using stPlayerReceiveCardData;
using stPlayerReceiveDeckData;

using ExtensionMethods;

public partial class ResultScene : MonoBehaviour {
	/// <summary>
	/// CalcPVPBattleEndTime takes the smaller of this cap and the seconds left of
	/// PVP_SERVER_WAIT_TIME, so the countdown shown never starts above 46.
	/// </summary>
	private const float PVP_MAX_WAIT_TIME = 46; // 46 secs is a valid heuristic of the biggest error*
	// * = 3 consecutive cases in Aug 8 2014, net error max=30sec, avg=800ms
	private const float PVP_SERVER_WAIT_TIME = 60; // in seconds


	public	GameObject						GraphRendererObj;
	
	private	GraphRenderer					graphRenderer;
	/// <summary>
	/// Each inner list is one animated bar group. Update reads entries DrowIndex+j up to index 6,
	/// so every inner list must hold at least 7 sprites while the animation runs.
	/// </summary>
	private List<List<UIFilledSprite>>				StickGraphList = new List<List<UIFilledSprite>>();
	
	public	GameObject[]					RedPlayerSlotObj;
	public	GameObject[]					BluePlayerSlotObj;
	private GameObject[]					CandidateSlotObj;
	
	/// <summary>
	/// Position i holds the avatar card index (0–4) drawn in displayed blue slot i. Empty and
	/// category-91 cards are skipped, so the list can be shorter than 5. InitCardSlot appends to it
	/// without clearing it first.
	/// </summary>
	private List<int>						BlueCardIndex = new List<int>();
	/// <summary>
	/// Same mapping for the red row. InitRedBattleDeck clears and rebuilds it, and slot click
	/// handlers compare their position against its Count.
	/// </summary>
	private List<int>						RedCardIndex = new List<int>();
	/// <summary>
	/// Deck slot indices (0–4) whose level rose in UpdateExp. PlayLevelUpEffect reads this list to
	/// place upgrade effects.
	/// </summary>
	private List<int>						LevelupSlotList = new List<int>();
	
	public	UICheckbox						RedPlayerTab, BluePlayerTab;
	public	UICheckbox						GraphTab1, GraphTab2, GraphTab3, GraphTab4;
	public	UICheckbox						CategoryTab1, CategoryTab2, CategoryTab3, CategoryTab4;
	public	UICheckbox						CategoryTab5, CategoryTab6;
	
	public	GameObject						PlayerSlotRadioBtn;
	public	UICheckbox						PlayerSlotTab1, PlayerSlotTab2, PlayerSlotTab3, PlayerSlotTab4, PlayerSlotTab5;
	
	public	UIButton						NextButton;
	
	public stResultDataSticks[]				PlayerDataSticks;
	public UILabel 							DataStickLabel;
	
	public	GameObject						PartyProgressObj;
	public	GameObject						SingleProgressObj;
		
	public	Color[]							colorlist;

	public	UIPanel							BlueCardListPanel, RedCardListPanel;

	public	GameObject						BlueObj, RedObj;
	
	public	GameObject						Graph1BackObj, Graph2BackObj;
	public	GameObject						Graph3BackObj, Graph4BackObj;
	
	public	GameObject						RewardObj;
	public	GameObject						LevelUpEffectObj;
	
	public	GameObject						PVPResultUIObj;
	public	bool							IsRecvPVPResult = false;
	
	/// <summary>
	/// Bar animation state used by Update: DrowIndex is the bar currently growing, DrowTime is the
	/// seconds spent on it, and IsDrowStickGraph switches the animation on.
	/// </summary>
	private int								DrowIndex = 0;
	private float							DrowTime = 0.0f;
	private bool							IsDrowStickGraph = false;
	
	private int								TotalY = 0;
	
	private ETEAM_SIDE						CurrentSelectTeam = ETEAM_SIDE.ETEAMSIDE_RED;
	/// <summary>
	/// 0 is deck editing, 1 the power-point graph, 2 the single-card graph and 3 the party graph.
	/// Init starts on 1, and the OnGraphTap methods set it.
	/// </summary>
	private int								CurrentSelectGraphTap = 1;
	
	/// <summary>
	/// Set when the game was not launched through the front end. InitCardSlot then returns at once
	/// and leaves both card rows unfilled.
	/// </summary>
	private bool							bTestResultScene = false;
	
	public	UILabel							WinLabel;
	/// <summary>
	/// Only Init's PVP branch assigns this field. The team tab handlers rewrite it with a nickname,
	/// and only in PVP.
	/// </summary>
	private UILabel							SubLabel;
	
	private GameObject						CurrentSkillLevelupSlot = null;
	
	/// <summary>
	/// Eight entries: red player slots 0–4, then candidate subcards 0–2. A list index equals the
	/// matching deck.SlotCards index, which lets InitPlayerDeck and IsAddedDeck address both the
	/// same way.
	/// </summary>
	private	List<GameObject>				DeckSlots;
	/// <summary>
	/// True once a drag has swapped deck cards. InitRedSlot then reverts to the saved deck, and
	/// OnGraphTap1 skips saving the original again.
	/// </summary>
	private	bool							mbDeckModified;
	/// <summary>
	/// Deck slot currently highlighted during a drag; -1 means none.
	/// </summary>
	private	int 							PreDraggingOnSlot;
	
	// PVP waiting time
	// server requires one second
	// client network spends in average at most one second
	// PVP notification popup appears 45 sec after battle start
	// battle replay starts 46 sec after battle start
	static private bool 					bPVPBattleFinished = false;
	/// <summary>
	/// Real time of the PVP battle end, kept across scene instances because it is static. A value
	/// of 0 means unset, which Start treats as "ended now". OnDestroy resets it to 0.
	/// </summary>
	static private float					PVPBattleEndTime = 0.0f;
	/// <summary>
	/// Last whole second Update processed, so the countdown label is rewritten at most once per
	/// second.
	/// </summary>
	private int 							PVPElapsedTime = 0;
	/// <summary>
	/// Real time at which PVPExpectedTimeLeft was computed; Update measures elapsed seconds from
	/// here.
	/// </summary>
	static private float 					PVPElapsedBaseTime;
	/// <summary>
	/// Whole seconds left at PVPElapsedBaseTime, already capped by PVP_MAX_WAIT_TIME.
	/// </summary>
	static private int						PVPExpectedTimeLeft;
	/// <summary>
	/// Seconds shown on the countdown label, clamped at 0.
	/// </summary>
	private int 							PVPTimeLeft;
	/// <summary>
	/// While this stays false, reaching zero sends a battle-ready message and the deck tab enables
	/// slot dragging.
	/// </summary>
	private bool							bPVPClickReady = false;
	public bool								bIsDraggableRedSlot = false;
	/// <summary>
	/// Position within the displayed row, not an avatar card index. GetTeamToCardIndex converts it.
	/// </summary>
	private int								SelectPlayerIndex = 0;
	
	/// <summary>
	/// Guards OnNextButtonClick so the clear-data and exit sequence runs once.
	/// </summary>
	private	bool							IsExitScene = false;
	
	private	bool							bGotRewardItem = false;

	public	GameObject[]					OutComeObjects;
	
	private PopupScene.eTicketType			TicketType;
	private int								NeedNormalTicket;
	private int								TargetDungeonIndex;
	private int								TargetDungeonDifficulty;
	private int								TargetFloorIndex;
	
	public	GameObject						LimitedPVERewardObj;
	
	private	PlayerCard						LimitedPVEEnemyCard;
	
# region MonoBehaviour functions
	/// <summary>
	/// Caches the renderer before Start and the tab handlers use it, and sizes PlayerDataSticks to
	/// one entry per card slot.
	/// </summary>
	private void Awake() {
		PlayerDataSticks	= new stResultDataSticks[5];
		graphRenderer = GraphRendererObj.GetComponent<GraphRenderer>();
	}
	
	/// <summary>
	/// Set on application quit so OnDestroy and OnDisable skip resetting shared singletons during
	/// shutdown.
	/// </summary>
	private bool isShuttingDown = false;
	private void OnApplicationQuit(){
		isShuttingDown = true;
	}
	
	private void OnDestroy() {
		if (isShuttingDown == false) {
			// Clearing the stored end time makes the next PVP result scene start a fresh countdown
			// instead of resuming this one.
			PVPBattleEndTime = 0;
			BattleSimulator.Instance.IsPlayUpdateForce = false;
		}
	}
	
	void OnEnable()
	{
		PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_RESULT);
		// Clears the drag highlight tracking each time the screen is enabled.
		PreDraggingOnSlot = -1;
	}
	
	void OnDisable()
	{
		// Skipped during shutdown and when no help scene exists.
		if (isShuttingDown == false && SceneManager.Instance.HelpSceneObj != null) {
			SceneManager.Instance.HelpSceneObj.GetComponent<HelpScene>().DisableCurrentHelpStatus();
		}
	}
	
	// Use this for initialization
	void Start () {
		// Stops the simulator's forced play updates while the result screen is shown.
		BattleSimulator.Instance.IsPlayUpdateForce = false;
		if (!RPGMManager.Instance.WasLaunchedFrontEnd()) {
			bTestResultScene = true;
		}
		
		// Either stamps the battle end as now or resumes from the stored end time. For example,
		// with the end stored 20 s ago, 60 - 20 = 40 and min(40, 46) = 40 seconds remain.
		if (BattleScene.LastBattleType == EBattleType.Battle_PVP) {
			if (PVPBattleEndTime == 0.0f) {
				SetPVPBattleEndTime(0.0f);
			}
			else {
				CalcPVPBattleEndTime();
			}
		}
		
		// Clears the countdown label until Update first writes it.
		SetLabelTime(string.Empty);
		
		// Init must run first: it builds DeckSlots and CandidateSlotObj, which the card slot code
		// and the deck tab use.
		Init();
		InitCardSlot();
		
		// The reward request is made once, because the flag is cleared right after sending. In
		// that branch the Obj_NonClick blocker is left as it is, while the other branch
		// deactivates it.
		if (PlayerPawn.Instance.IsGetReward) {
			NetworkManager.RPGMInterface.SendRequestDungeonReward();
			PlayerPawn.Instance.IsGetReward = false;
		}
		else {
			if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon) {
				NetworkManager.RPGMInterface.SendRequestDungeonRewardOfChallenge();
			}
			// Shows the PVP result UI only when the battle has finished and the result has already
			// arrived.
			if (BattleScene.LastBattleType == EBattleType.Battle_PVP && bPVPBattleFinished && PlayerPawn.Instance.RecvPVPResult) {
				SetPVPResultUI();
			}
			gameObject.transform.Find("01_BackPannel/Obj_NonClick").gameObject.SetActive(false);
		}
	
		SetupRetryButtons();
		
		// Refreshes the shared header and user info when the basic back scene exists.
		if (SceneManager.Instance.BasicBackScene != null) {
			SceneManager.Instance.BasicBackScene.RefreshAll();
			SceneManager.Instance.RefreshGameUserInfo();
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		// Advances the graph animation in PartyTapGraph every frame, whatever tab is open.
		PartyTapGraph.Update();
		
		// Bar animation. Each second it fills the current bar of every group completely and moves
		// DrowIndex on; between ticks it sets that bar's fill to DrowTime, so the bar grows over
		// one second. For example, 0.4 s into a tick gives fillAmount 0.4. After the seventh tick
		// the animation stops and the list is cleared.
		if (IsDrowStickGraph) {
			DrowTime += Time.deltaTime;
			
			if (DrowTime > 1.0f) {
				
				for (int i=0; i<StickGraphList.Count; ++i) {
					int j=0;
					// Skips bars whose localScale.y is not positive, starting at DrowIndex. The
					// search stops at index 6, so that entry is used even when it is hidden.
					while (DrowIndex+j != 6) {
						if (StickGraphList[i][DrowIndex+j].transform.localScale.y > 0.0f)
							break;
						++j;
					}
					StickGraphList[i][DrowIndex+j].fillAmount = 1.0f;
				}
				
				DrowTime = 0.0f;
				++DrowIndex;
				
				// Seven ticks cover bar indices 0–6.
				if (DrowIndex == 7)
				{
					IsDrowStickGraph = false;
					DrowIndex = 0;
					StickGraphList.Clear();
				}
			}
			else {
				for (int i=0; i<StickGraphList.Count; ++i) {
					int j=0;
					while (DrowIndex+j != 6) {
						if (StickGraphList[i][DrowIndex+j].transform.localScale.y > 0.0f)
							break;
						++j;
					}
					// Leaves bars that are already full untouched.
					if (StickGraphList[i][DrowIndex+j].fillAmount < 1.0f)
						StickGraphList[i][DrowIndex+j].fillAmount = DrowTime;
				}
			}			
		}
		
		// PVP countdown, running every frame until the battle is marked finished. Elapsed whole
		// seconds come from real time since PVPElapsedBaseTime. For example, with 40 expected and
		// 12.7 s elapsed, t = 12 and 28 remain.
		if (BattleScene.LastBattleType == EBattleType.Battle_PVP && !bPVPBattleFinished) { // PVP Wait
			float cur = Time.realtimeSinceStartup - PVPElapsedBaseTime;
			int 	t = (int)cur;
			if (t != PVPElapsedTime) {
				int tBefore = PVPTimeLeft;
				PVPTimeLeft = PVPExpectedTimeLeft - t;
				PVPElapsedTime = t;
				if (PVPTimeLeft < 0)
					PVPTimeLeft = 0;
				// Fires only on the tick where the count changes to 0, so the ready message and
				// notice are sent once, and not at all if bPVPClickReady is set.
				if (tBefore != PVPTimeLeft && PVPTimeLeft == 0 && !bPVPClickReady) {
					NetworkManager.RPGMInterface.SendBattleReady();
					NetworkManager.RPGMInterface.PushNetworkNotice("STR_POPUP_MSG_RECEIVING_DATA");
				}
				Debug.Log ("PVP Time Left: " + PVPTimeLeft + ", elapsed: " + PVPElapsedTime);
				SetLabelTime(RPGMLocalization.instance.Get(0, "STR_MSG_REMAINTIME") + PVPTimeLeft);
			}
		}
	}
# endregion

	
	/// <summary>
	/// Static so it can be called while no result scene exists. Setting true stops Update's
	/// countdown; if the scene exists, it also hides the deck-editing tab and shows the battle-end
	/// label.
	/// </summary>
	public static void SetPVPBattleFinished(bool bSet) {
		bPVPBattleFinished = bSet;
		if (bPVPBattleFinished) {
			if (SceneManager.Instance.resultScene != null) {
				SceneManager.Instance.resultScene.DisablePVPCandidateTab();
				SceneManager.Instance.resultScene.SetLabelTime(RPGMLocalization.instance.Get(0, "STR_MSG_BATTLEEND"));
			}
		}
	}
	
	/// <summary>
	/// deltaTime is how many seconds have already passed since the battle ended, so the stored end
	/// time is backdated by that amount.
	/// </summary>
	public static void SetPVPBattleEndTime(float deltaTime) {
		PVPBattleEndTime = Time.realtimeSinceStartup - deltaTime;
		CalcPVPBattleEndTime();
	}
	
	/// <summary>
	/// Converts the stored end time into a capped whole-second budget and restarts the elapsed
	/// base. For example, 5 s after the end gives 55, capped to 46; 70 s after gives -10, clamped
	/// to 0.
	/// </summary>
	private static void CalcPVPBattleEndTime() {
		
		float t = Time.realtimeSinceStartup - PVPBattleEndTime;
		Debug.Log ("t = " + t);
		float timeLeft = PVP_SERVER_WAIT_TIME - t;
		if (timeLeft < 0)
			timeLeft = 0;
		PVPExpectedTimeLeft = (int) (Mathf.Min(timeLeft, PVP_MAX_WAIT_TIME));
		PVPElapsedBaseTime = Time.realtimeSinceStartup;
		
		Debug.Log ("PVPExpectedTimeLeft=" + PVPExpectedTimeLeft);
	}
	
	/// <summary>
	/// GraphTab1 is the deck-editing tab; once the PVP battle ends it is no longer offered.
	/// </summary>
	private 	void DisablePVPCandidateTab() {
		GraphTab1.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Resets the tab, team and animation state, wires up the deck and candidate slots, then sets
	/// the header labels and outcome markers for the battle type.
	/// </summary>
	private void Init() {
		DrowTime = 0.0f;
		DrowIndex = 0;
		IsDrowStickGraph = false;
		CurrentSelectTeam = ETEAM_SIDE.ETEAMSIDE_RED;
		CurrentSelectGraphTap = 1;
		SelectPlayerIndex = 0;
		IsExitScene = false;
		
		CandidateSlotObj = new GameObject[3];
		
		// Candidate slots are found by scene path, subcard0 to subcard2.
		for (int i=0; i<3; ++i) {
			CandidateSlotObj[i] = transform.Find("Graph1Back_GameObject/SubDeck/Panel_deck/Grid/subcard" + i).gameObject;
		}
		
		// The order of DeckSlots, the five red slots first and then the three candidates, must
		// match deck.SlotCards indices 0–7.
		DeckSlots = new List<GameObject>();
		for (int i=0; i<5; ++i) {
			DeckSlots.Add(RedPlayerSlotObj[i]);
		}
		for (int i=0; i<3; ++i) {
			DeckSlots.Add(CandidateSlotObj[i]);
		}
		
		SetDeckModified(false);
		
		InitSideLabel();
		SetEnableRedSlotDragging(false);
		
		// Sends OnClick to the second graph radio button, as a tap on it would.
		transform.Find("GraphRadioButton/Checkbox2").gameObject.SendMessage("OnClick");
		SceneManager.Instance.RefreshGameUserInfo();		
		
		// Labels.
		WinLabel = transform.Find("Label_Main").GetComponent<UILabel>();
		// Single-outcome modes: OutComeObjects[0] shows Win when red won and Lose otherwise.
		if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon || BattleScene.LastBattleType == EBattleType.Battle_Wanted) {
			NGUITools.SetActiveSelf(gameObject.transform.Find("challenge_Mode").gameObject, false);
			NGUITools.SetActiveSelf(gameObject.transform.Find("Obj_Button").gameObject, true);
			if (SceneManager.Instance.WinnerSide == ETEAM_SIDE.ETEAMSIDE_RED) {
				NGUITools.SetActiveSelf(OutComeObjects[0].transform.Find("Win").gameObject, true);
				NGUITools.SetActiveSelf(OutComeObjects[0].transform.Find("Lose").gameObject, false);
			} else {
				NGUITools.SetActiveSelf(OutComeObjects[0].transform.Find("Lose").gameObject, true);
				NGUITools.SetActiveSelf(OutComeObjects[0].transform.Find("Win").gameObject, false);

			}
			
			NGUITools.SetActiveSelf(transform.Find("Label_Sub").gameObject, true);
			// The label goes into a local here, so the SubLabel field keeps its earlier value.
			UILabel SubLabel = transform.Find("Label_Sub").GetComponent<UILabel>();
			if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon) {
				WinLabel.text = PVEManager.Instance.GetPlayDungeonName();
				SubLabel.text = PVEManager.Instance.GetPlayFloorName();
			} else {
				WinLabel.text = PVEManager.Instance.GetPlayWantedDungeonName();
				SubLabel.text = PVEManager.Instance.GetPlayWantedFloorName();
			}
		} else if (BattleScene.LastBattleType == EBattleType.Battle_PVP) {
			NGUITools.SetActiveSelf(gameObject.transform.Find("challenge_Mode").gameObject, false);
			NGUITools.SetActiveSelf(gameObject.transform.Find("Obj_Button").gameObject, true);
			WinLabel.text = Global.GetLeagueName(PlayerPawn.Instance.MyLeagueGrade, PlayerPawn.Instance.MyLeagueNumber);
			NGUITools.SetActiveSelf(transform.Find("Label_Sub").gameObject, true);
			SubLabel = transform.Find("Label_Sub").gameObject.GetComponent<UILabel>();
			SubLabel.text = PlayerPawn.Instance.MyNickName;
			
			int countPlayerWin = 0;
			int countEnemyWin = 0;
			// Up to three PVP rounds. Each decided round adds to a win count and marks
			// OutComeObjects[i] Win when the winner is the player's side, Lose otherwise. For
			// example, red, blue and an undecided round give 1–1, which does not finish the
			// battle.
			for (int i=0; i<3; ++i) {
				if (BattleScene.GetPVPBattleWinner(i) != ETEAM_SIDE.ETEAMSIDE_NONE) {
					
					if (BattleScene.GetPVPBattleWinner(i) == ETEAM_SIDE.ETEAMSIDE_RED) {
						++countPlayerWin;
					} else if (BattleScene.GetPVPBattleWinner(i) == ETEAM_SIDE.ETEAMSIDE_BLUE) {
						++countEnemyWin;
					}
					
					if (BattleScene.GetPVPBattleWinner(i) == BattleSimulator.Instance.GetPlayerTeamSide()) {
						NGUITools.SetActiveSelf(OutComeObjects[i].transform.Find("Win").gameObject, true);
					} else {
						NGUITools.SetActiveSelf(OutComeObjects[i].transform.Find("Lose").gameObject, true);
					}
				}
			}
			
			// A side with two round wins ends the match, so the countdown in Update stops.
			if (countPlayerWin == 2 || countEnemyWin == 2) {
				bPVPBattleFinished = true;
			}
		} else if (BattleScene.LastBattleType == EBattleType.Battle_LimitedPVE) {
			// Limited challenge mode. LimitedPVEScene.Floor and FailCount are static and are
			// advanced here each time Init runs on a decided result. Nothing is counted when there
			// is no red avatar.
			NGUITools.SetActiveSelf(gameObject.transform.Find("challenge_Mode").gameObject, true);
			NGUITools.SetActiveSelf(gameObject.transform.Find("Obj_Button").gameObject, false);
			
			if (BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_RED) != null) {
				if (SceneManager.Instance.WinnerSide == ETEAM_SIDE.ETEAMSIDE_RED) {
					NGUITools.SetActiveSelf(OutComeObjects[0].transform.Find("Win").gameObject, true);
					NGUITools.SetActiveSelf(OutComeObjects[0].transform.Find("Lose").gameObject, false);
	
					LimitedPVEScene.Floor++;
				}
				else if (SceneManager.Instance.WinnerSide == ETEAM_SIDE.ETEAMSIDE_BLUE) {
					NGUITools.SetActiveSelf(OutComeObjects[0].transform.Find("Lose").gameObject, true);
					NGUITools.SetActiveSelf(OutComeObjects[0].transform.Find("Win").gameObject, false);
					
					LimitedPVEScene.FailCount++;
				}
			}
			
			WinLabel.text = RPGMLocalization.instance.Get(0, "STR_DUN_NAME_CHALLENGE_LIMIT");
			
			NGUITools.SetActiveSelf(transform.Find("Label_Sub").gameObject, true);
			UILabel SubLabel = transform.Find("Label_Sub").GetComponent<UILabel>();
			SubLabel.text = PVEManager.Instance.GetLimitedPVEPlayFloorName(0);
			
			UILabel FailCountLabel = gameObject.transform.Find("challenge_Mode/Heart/Label_2").gameObject.GetComponent<UILabel>();
			// Hearts left out of three. For example, FailCount 1 shows "X2".
			FailCountLabel.text = "X" + (3 - LimitedPVEScene.FailCount);
			
			UILabel pveBtnLabel = gameObject.transform.Find("challenge_Mode/challenge_MatchButton/Label").gameObject.GetComponent<UILabel>();
			// Below three failures the button offers to view the enemy; at three it offers the
			// reward.
			if (LimitedPVEScene.FailCount < 3)
				pveBtnLabel.text = RPGMLocalization.instance.Get(0, "STR_Result_LimitedChallengeMode_Button_SeeEnemy");
			else
				pveBtnLabel.text = RPGMLocalization.instance.Get(0, "STR_Result_LimitedChallengeMode_Button_GetReward");
		}
		
		// Only dungeon results hide the score block.
		if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon) {
			NGUITools.SetActiveSelf(transform.Find("Obj_Score").gameObject, false);
		} else {
			NGUITools.SetActiveSelf(transform.Find("Obj_Score").gameObject, true);
		}
	}
	
	/// <summary>
	/// Coroutine that redraws one card slot and activates it. For a card it sets level, grade,
	/// attribute and data, and shows the LevelUp mark when skill points are above 0. It then waits
	/// for the card atlas to load, so the image appears after the other fields. A null card blanks
	/// the slot visuals but does not change any UIBattleCardSlot card data.
	/// </summary>
	private IEnumerator SetCardSlot(GameObject slotObj, PlayerCard card) {
		slotObj.SetActive(true);
		
		if (card != null) {
			// 레벨, 등급, 타입 표시.
			SceneManager.SetLevelGradeOnCard(card.GetRarity(), card.GetLevel(), slotObj, true);
			// 속성
			SceneManager.SetAttributeIconOnCard(card, slotObj, true);
			// levelup icon
			if (card.GetSkillPoint() > 0) {
				NGUITools.SetActiveSelf(slotObj.transform.Find("CardBase/LevelUp").gameObject, true);
			} else {
				NGUITools.SetActiveSelf(slotObj.transform.Find("CardBase/LevelUp").gameObject, false);
			}
			// Card Image
			if (slotObj.GetComponent<UIBattleCardSlot>() != null) {
				slotObj.GetComponent<UIBattleCardSlot>().SetCardData(card);
			}
			GameObject slotImage = slotObj.transform.Find("CardBase/Image").gameObject;
			UISprite cardSprite = slotImage.GetComponent("UISprite") as UISprite;
			// Assigning the atlas before this load finishes would pick up an atlas that is not yet
			// available.
			yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas(card.GetCode()));
			cardSprite.atlas = UITextureManager.Instance.GetCardAtlas(card.GetCode());
		} else {
			GameObject slotImage = slotObj.transform.Find("CardBase/Image").gameObject;
			UISprite cardSprite = slotImage.GetComponent("UISprite") as UISprite;
			cardSprite.atlas = null;
			cardSprite.spriteName = string.Empty;
			NGUITools.SetActiveSelf(slotObj.transform.Find("CardBase/LevelUp").gameObject, false);
			SceneManager.SetLevelGradeOnCard(-1, 0, slotObj, false);
			SceneManager.SetAttributeIconOnCard(null, slotObj, false);
		}
  } 
	
	private void InitCardSlot_Red(int slotIdx, int dataIdx, PlayerCard RedCard) {
		StartCoroutine(SetCardSlot(RedPlayerSlotObj[slotIdx], RedCard));
	}
	
	/// <summary>
	/// Blue slots also record the avatar card index, so UIBattleCardSlot knows which enemy card it
	/// stands for.
	/// </summary>
	private void InitCardSlot_Blue(int slotIdx, int dataIdx, PlayerCard BlueCard) {
		StartCoroutine(SetCardSlot(BluePlayerSlotObj[slotIdx], BlueCard));
		if (BlueCard != null) {
			UIBattleCardSlot blueSlot = BluePlayerSlotObj[slotIdx].GetComponent("UIBattleCardSlot") as UIBattleCardSlot;
			blueSlot.SetSlotIndex(dataIdx);
		}
	}
	
	
	/// <summary>
	/// Fills the red row through InitRedBattleDeck, then packs the blue avatar's non-empty,
	/// non-category-91 cards from slot 0 onward. When the player is on the blue side, each blue
	/// card is swapped for the player's owned copy by GID, and a failed lookup drops it. For
	/// example, usable cards at avatar indices 0, 2 and 3 fill slots 0–2, giving BlueCardIndex [0,
	/// 2, 3]. Blue slots past the last card are not cleared.
	/// </summary>
	private void InitCardSlot() {
		if (bTestResultScene) { // Debug를 위한 임시코드
			return;
		}
		
		int		i = 0;
		
		bool 	bIsRedSlot = true;
		// Limited challenge mode always treats the player as red; other modes check the
		// simulator's side.
		if (BattleScene.LastBattleType != EBattleType.Battle_LimitedPVE)
			bIsRedSlot = (BattleSimulator.Instance.GetPlayerTeamSide() == ETEAM_SIDE.ETEAMSIDE_RED) ? true : false;
		
		InitRedBattleDeck();
		
		// Enemy Side
		if (BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE) == null) {
			return;
		}
		
		i = 0;
		for (int j = 0; j < 5; j++) {
			PlayerCard card = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE).GetPlayerCard(j);
			if (bIsRedSlot == false && card != null) {
				card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(card.GetUniqueID());
			}
			
			if (card != null && card.GetCategory() != 91) {
				InitCardSlot_Blue(i, j, card);
				BlueCardIndex.Add(j);
				++i;
			}
		}
	}

	/// <summary>
	/// Always writes the card into the player's deck data, but redraws the slot only while the deck
	/// tab (index 0) is open.
	/// </summary>
	public void UpdateDeckSlot(int slotIdx, PlayerCard card)
	{
		if (GetGraphRadioBtnIndex() == 0) {
			StartCoroutine(SetCardSlot(DeckSlots[slotIdx], card));
		}
		PlayerPawn.Instance.UpdateCurrentDeckCard(slotIdx, card);
	}
	
	int GetGraphRadioBtnIndex()	{
		return CurrentSelectGraphTap;
	}
	
	ETEAM_SIDE GetPlayerRadioBtnIndex()	{
		return CurrentSelectTeam;
	}
	
	/// <summary>
	/// Reports whether the category tab at index 0–5 is checked; any other index gives false.
	/// </summary>
	bool GetCategoryRadioBtnIndex(int index) {
		if (index == 0 && CategoryTab1.isChecked == true)
			return true;
		if (index == 1 && CategoryTab2.isChecked == true)
			return true;
		if (index == 2 && CategoryTab3.isChecked == true)
			return true;
		if (index == 3 && CategoryTab4.isChecked == true)
			return true;
		if (index == 4 && CategoryTab5.isChecked == true)
			return true;	
		if (index == 5 && CategoryTab6.isChecked == true)
			return true;	
		return false;
	}
				
	/// <summary>
	/// True only when none of the six category tabs is checked.
	/// </summary>
	bool IsCategoryRadioBtn() {
		if (false == CategoryTab1.isChecked && 
			false == CategoryTab2.isChecked && 
			false == CategoryTab3.isChecked && 
			false == CategoryTab4.isChecked && 
			false == CategoryTab5.isChecked && 
			false == CategoryTab6.isChecked) {
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the first checked player slot tab (0–4), or -1 when none is checked.
	/// </summary>
	int GetPlayerSlotRadioBtnIndex()	{
		if (PlayerSlotTab1.isChecked == true) return 0;
		if (PlayerSlotTab2.isChecked == true) return 1;
		if (PlayerSlotTab3.isChecked == true) return 2;
		if (PlayerSlotTab4.isChecked == true) return 3;
		if (PlayerSlotTab5.isChecked == true) return 4;
		return -1;
	}
	
	/// <summary>
	/// Unchecks all five tabs first, so an index outside 0–4 leaves none checked.
	/// </summary>
	void SetPlayerSlotRadioBtn(int index)	{
		PlayerSlotTab1.isChecked = false;
		PlayerSlotTab2.isChecked = false;
		PlayerSlotTab3.isChecked = false;
		PlayerSlotTab4.isChecked = false;
		PlayerSlotTab5.isChecked = false;
		switch(index) {
		case 0: 
			PlayerSlotTab1.isChecked = true;
			break;
		case 1: 
			PlayerSlotTab2.isChecked = true;
			break;
		case 2: 
			PlayerSlotTab3.isChecked = true;
			break;
		case 3: 
			PlayerSlotTab4.isChecked = true;
			break;
		case 4: 
			PlayerSlotTab5.isChecked = true;
			break;
		}			
	}	

# region Get Data
	/// <summary>
	/// Casting count for one card in one phase. The phase arrives zero-based and the record is read
	/// one-based, hence inPhase+1. An empty card slot or a casting type outside the four listed
	/// gives 0. The team's avatar must exist.
	/// </summary>
	int GetTypeToAttackCount(ETEAM_SIDE team, int playerIndex, int inPhase, ESKILLCASTING_TYPE type) {
		PlayerCard player	= BattleSimulator.Instance.GetAvatar(team).GetPlayerCard(playerIndex);
		if (player == null)
			return 0;
		
		stPlayerBattleResult result	= BattleRecorder.Instance.GetPlayerHPOccupation(player);

		int cnt = 0;		
		switch(type) {
		case ESKILLCASTING_TYPE.ESKCASTING_NORMAL: 
			cnt	=	result.GetSkillCastingInfo(type, inPhase+1); 
			break;
		case ESKILLCASTING_TYPE.ESKCASTING_COUNTER: 
			cnt = result.GetSkillCastingInfo(type, inPhase+1);
			break;
		case ESKILLCASTING_TYPE.ESKCASTING_HELP: 
			cnt = result.GetSkillCastingInfo(type, inPhase+1);
			break;
		case ESKILLCASTING_TYPE.ESKCASTING_EXTRA: 
			cnt = result.GetSkillCastingInfo(type, inPhase+1);
			break;
		}
		
		return cnt;
	}
	
	/// <summary>
	/// Unlike GetTypeToAttackCount, inPhase here is passed straight to the record. A value of 6
	/// sums phases 1–5; for example, per-phase damage 10, 0, 5, 0, 3 gives 18. The skill-count type
	/// always yields 0.
	/// </summary>
	int GetTypeToAttrAttackDamage(ETEAM_SIDE team, int playerIndex, int inPhase, ESKILL_ATTRIBUTE attrType, EGRAPHSTICK_TYPE graphType) {
		PlayerCard player	= BattleSimulator.Instance.GetAvatar(team).GetPlayerCard(playerIndex);
		if (player == null)
			return 0;
		
		stPlayerBattleResult result	= BattleRecorder.Instance.GetPlayerHPOccupation(player);
		
		int damage = 0;
		switch (graphType) {
		case EGRAPHSTICK_TYPE.EGRAPHSTICK_DAMAGETO:
			if (inPhase == 6) {
				for (int i=1; i<6; ++i) {
					damage += result.GetDamageTo(attrType, i);
				}
			} else {
				damage = result.GetDamageTo(attrType, inPhase);
			}
			break;
		case EGRAPHSTICK_TYPE.EGRAPHSTICK_TAKEDAMAGE:
			if (inPhase == 6) {
				for (int i=1; i<6; ++i) {
					damage += result.GetTakeDamage(attrType, i);
				}
			} else {
				damage = result.GetTakeDamage(attrType, inPhase);
			}
			break;
		case EGRAPHSTICK_TYPE.EGRAPHSTICK_HEALTO:
			if (inPhase == 6) {
				for (int i=1; i<6; ++i) {
					damage += result.GetHealTo(attrType, i);
				}
			} else {
				damage = result.GetHealTo(attrType, inPhase);
			}
			break;
		case EGRAPHSTICK_TYPE.EGRAPHSTICK_SKILLCOUNT:
			break;
		}
		
		return damage;
	}
	
	/// <summary>
	/// Clears the renderer and draws one line: the chosen team's power points, with death markers
	/// from the DEADEVENT record.
	/// </summary>
	void DrowPowerPointGraphRenderer(ETEAM_SIDE team) {
		graphRenderer.ClearGraph();
		
		stPlayerBattleResult redResult;
		if (team == ETEAM_SIDE.ETEAMSIDE_RED)
			redResult = BattleRecorder.Instance.GetTeamHPOccupation("ETEAMSIDE_RED");
		else 
			redResult = BattleRecorder.Instance.GetTeamHPOccupation("ETEAMSIDE_BLUE");
		
		stPlayerBattleResult blueResult = BattleRecorder.Instance.GetTeamHPOccupation("DEADEVENT");
		
		Color color = new Color(0.88f, 0.82f, 0.7f);
		graphRenderer.AddGraphData(redResult.GetPowerPoint(), color, blueResult.GetDeadEvent());
	}

	/// <summary>
	/// Sets the bar for one phase and casting type to Count/15 and writes Count on its label. For
	/// example, 6 casts fill 0.4. The phase is zero-based, while the object names are one-based.
	/// Other casting types return 0 and leave the UI untouched.
	/// </summary>
	int SetDataCountGraphUI(ETEAM_SIDE team, int playerIndex, int phase, ESKILLCASTING_TYPE type){
		int Max		= 15;
		int Count	= 0;
		
		GameObject PhaseObj = SingleProgressObj.transform.Find("Obj_Phase" + (phase+1)).gameObject;
		
		string progressbarName = "1_Normal";
		if (type == ESKILLCASTING_TYPE.ESKCASTING_NORMAL) {
			progressbarName = "1_Normal";
		}
		else if (type == ESKILLCASTING_TYPE.ESKCASTING_COUNTER) { 
			progressbarName = "2_Counter";
		}
		else if (type == ESKILLCASTING_TYPE.ESKCASTING_HELP) { 
			progressbarName = "3_Help";
		}
		else if (type == ESKILLCASTING_TYPE.ESKCASTING_EXTRA) {
			progressbarName = "4_Extra";
		}
		else {
			return 0;
		}
		
		UIFilledSprite progressBar	= PhaseObj.transform.Find("FilledSprite_" + progressbarName).gameObject.GetComponent<UIFilledSprite>();
		Count = GetTypeToAttackCount(team, playerIndex, phase, type);
		progressBar.fillAmount		= (float)Count/(float)Max;

		UILabel	label							= PhaseObj.transform.Find("Label_" + progressbarName).gameObject.GetComponent<UILabel>();
		label.text								= string.Format("{0}", Count);
		
		return Count;
	}
#endregion
	
	// Graph Back Change
	void SetGraphBG(int index) {
		Graph1BackObj.SetActive(false);
		Graph2BackObj.SetActive(false);
		Graph3BackObj.SetActive(false);
		Graph4BackObj.SetActive(false);
		switch (index) {
		case 0:
			Graph1BackObj.SetActive(true);
			break;
		case 1:
			Graph2BackObj.SetActive(true);
			break;
		case 2:
			Graph3BackObj.SetActive(true);
			break;
		case 3:
			Graph4BackObj.SetActive(true);
			break;
		}
	}
	

	/// <summary>
	/// Deactivates the exp effects spawned under the blue effect slots, shows the red row, and
	/// redraws the open graph for red. The deck tab (0) is not redrawn. In PVP, when the player is
	/// blue and the deck tab is checked, it switches to graph tab 2, so deck editing never appears
	/// while the other side is selected.
	/// </summary>
	public 	void OnRedPlayerTabClick() {
		for (int i=1; i<6; ++i) {
			// Effect slots are named Slot01 to Slot05.
			int childCount = transform.Find("BlueBack_GameObject/Eff_Position/Slot0" + i).childCount;
			for (int j=0; j<childCount; ++j)
			{
				NGUITools.SetActiveSelf(transform.Find("BlueBack_GameObject/Eff_Position/Slot0" + i).GetChild(j).gameObject, false);
			}
		}
		
		CurrentSelectTeam = ETEAM_SIDE.ETEAMSIDE_RED;
		RedObj.SetActive(true);
		BlueObj.SetActive(false);

		switch (GetGraphRadioBtnIndex()) {
		case 0:
			break;
		case 1:
			SetGraphBG(1);
			OnGraphTap2();
			break;
		case 2:
			SetGraphBG(2);
			OnGraphTap3();
			break;
		case 3:
			SetGraphBG(3);
			OnGraphTap4();
			break;
		}
		
		if (BattleScene.LastBattleType == EBattleType.Battle_PVP) {
			if (SubLabel != null)
				SubLabel.text = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_RED).GetNickName();
			if (BattleSimulator.Instance.GetPlayerTeamSide() == ETEAM_SIDE.ETEAMSIDE_BLUE) {
				if (GraphTab1.isChecked) {
					GraphTab2.SendMessage("OnClick");
				}
			}
		}
	}
	
	/// <summary>
	/// Mirror of OnRedPlayerTabClick for blue, except that with the deck tab open the red row stays
	/// visible. Outside PVP the deck tab is always left for tab 2, because the blue side there is
	/// never the player's.
	/// </summary>
	public 	void OnBluePlayerTabClick() {
		for (int i=1; i<6; ++i) {
			int childCount = transform.Find("RedBack_GameObject/Eff_Position/Slot0" + i).childCount;
			for (int j=0; j<childCount; ++j)
			{
				NGUITools.SetActiveSelf(transform.Find("RedBack_GameObject/Eff_Position/Slot0" + i).GetChild(j).gameObject, false);
			}
		}
		
		CurrentSelectTeam = ETEAM_SIDE.ETEAMSIDE_BLUE;
		if (GetGraphRadioBtnIndex() != 0) {
			RedObj.SetActive(false);
			BlueObj.SetActive(true);
		}
		switch (GetGraphRadioBtnIndex()) {
		case 0:
			RedObj.SetActive(true);
			BlueObj.SetActive(false);
			break;
		case 1:
			SetGraphBG(1);
			OnGraphTap2();
			break;
		case 2:
			SetGraphBG(2);
			OnGraphTap3();
			break;
		case 3:
			SetGraphBG(3);
			OnGraphTap4();
			break;
		}
		
		if (BattleScene.LastBattleType == EBattleType.Battle_PVP) {
			if (SubLabel != null)
				SubLabel.text = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE).GetNickName();
			if (BattleSimulator.Instance.GetPlayerTeamSide() == ETEAM_SIDE.ETEAMSIDE_RED) {
				if (GraphTab1.isChecked) {
					GraphTab2.SendMessage("OnClick");
				}
			}
		} else if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon || BattleScene.LastBattleType == EBattleType.Battle_Wanted || BattleScene.LastBattleType == EBattleType.Battle_LimitedPVE) {
			if (GraphTab1.isChecked) {
				GraphTab2.SendMessage("OnClick");
			}
		}
		
		
	}
	
	/// <summary>
	/// Limited challenge mode always asks for confirmation through the popup callbacks. An
	/// unfinished PVP match blocks leaving with an alert. Otherwise it clears the battle data once,
	/// reserves the menu page for the battle type, tells the server the floor is closed for Dungeon
	/// and Wanted, and moves to the main menu.
	/// </summary>
	public void OnNextButtonClick() {
		if (BattleScene.LastBattleType == EBattleType.Battle_LimitedPVE) {
			PopupScene.Instance.OpenLimitedChallengeModeCancelPopup(AbandonLimitedPVEMode, PutOffLimitedPVEMode, true);
			return;
		} else {
			if(BattleScene.LastBattleType == EBattleType.Battle_PVP && bPVPBattleFinished == false) {
				string message = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_CANNOT_EXIT_BATTLE"); 
				string title = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT"); 
				PopupManager.Instance.PushPopupDialog(message, title, 2); 
				return;
			}
		}
		
		if (IsExitScene)
			return;
		IsExitScene = true;
		BattleSimulator.Instance.ClearData();
		BattleRecorder.Instance.ClearData();
		
		if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon) {
			SceneManager.Instance.ReservedMenuLocation = EMainMenuLocation.MainMenu_Dungeon2;
			PlayerPawn.Instance.BattleTryType = PlayerPawn.eBattleTry_Type.None;
			NetworkManager.RPGMInterface.SendCloseDungeonFloor();
		}
		else if (BattleScene.LastBattleType == EBattleType.Battle_Wanted) {
			SceneManager.Instance.ReservedMenuLocation = EMainMenuLocation.MainMenu_Wanted;
			PlayerPawn.Instance.BattleTryType = PlayerPawn.eBattleTry_Type.None;
			NetworkManager.RPGMInterface.SendPktCloseWantedDungeonFloor();
		}
		
		
		else if (BattleScene.LastBattleType == EBattleType.Battle_PVP) {
			SceneManager.Instance.ReservedMenuLocation = EMainMenuLocation.MainMenu_Ranking;
		}
		SceneTransition.Instance.GotoNextScene(ENextScene.NextScene_MainMenu);
	}


	/// <summary>
	/// Deck-editing tab. It hides the graphs and selection marks, draws all eight deck slots, and
	/// makes sure the player's own side tab is selected. The deck is saved as the original only
	/// before the first change, so InitRedSlot can later revert to it.
	/// </summary>
	public 	void OnGraphTap1() {
		SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_RESULTSUB);
		
		CurrentSelectGraphTap = 0;
		EnableAllSeleteSprite();
		SetGraphBG(0);
		graphRenderer.DeadSpriteEnabled();
		graphRenderer.ClearGraph();
		SingleProgressObj.SetActive(false);
		PartyProgressObj.SetActive(false);
		
		if (!mbDeckModified) {
			PlayerPawn.Instance.SaveDeckOriginAtResultScene();
		}
		
		InitPlayerDeck();
		
		if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon || BattleScene.LastBattleType == EBattleType.Battle_Wanted || BattleScene.LastBattleType == EBattleType.Battle_LimitedPVE) {
			if (BluePlayerTab.isChecked) {
				RedPlayerTab.SendMessage("OnClick");
			}
		} else if (BattleScene.LastBattleType == EBattleType.Battle_PVP) {
			if (BattleSimulator.Instance.GetPlayerTeamSide() == ETEAM_SIDE.ETEAMSIDE_RED) {
				if (BluePlayerTab.isChecked) {
					RedPlayerTab.SendMessage("OnClick");
				}
			} else if (BattleSimulator.Instance.GetPlayerTeamSide() == ETEAM_SIDE.ETEAMSIDE_BLUE) {
				if (RedPlayerTab.isChecked) {
					BluePlayerTab.SendMessage("OnClick");
				}
			}
		}
	}
	
	/// <summary>
	/// Power-point tab. When leaving the deck tab, InitRedSlot runs before CurrentSelectGraphTap
	/// changes, because its revert depends on the tab still being 0.
	/// </summary>
	public 	void OnGraphTap2() {
		if (BattleScene.LastBattleType == EBattleType.Battle_PVP) {
			SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_RESULTPVP);
		} else {
			SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_RESULTBASE);
		}
		if (CurrentSelectGraphTap == 0) {
			InitRedSlot();
		}
		CurrentSelectGraphTap = 1;
		EnableAllSeleteSprite();
		SetGraphBG(1);
		SingleProgressObj.SetActive(false);
		PartyProgressObj.SetActive(false);
		DrowPowerPointGraphRenderer(GetPlayerRadioBtnIndex());
	}
	
	/// <summary>
	/// Single-card tab. SelectPlayerIndex is reset to 0 when it falls outside the chosen team's
	/// displayed cards. With no displayed cards it stays 0 anyway.
	/// </summary>
	public 	void OnGraphTap3() {
		SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_RESULTONE);
		if (CurrentSelectGraphTap == 0) {
			InitRedSlot();
		}
		
		if (CurrentSelectTeam == ETEAM_SIDE.ETEAMSIDE_RED) {
			if (SelectPlayerIndex >= RedCardIndex.Count) {
				SelectPlayerIndex = 0;
			}
		} else if (CurrentSelectTeam == ETEAM_SIDE.ETEAMSIDE_BLUE) {
			if (SelectPlayerIndex >= BlueCardIndex.Count) {
				SelectPlayerIndex = 0;
			}
		}
		
		CurrentSelectGraphTap = 2;
		SetCardSeleteSprite();
		SetGraphBG(2);
		graphRenderer.DeadSpriteEnabled();
		graphRenderer.ClearGraph();
		PartyProgressObj.SetActive(false);
		
		// PartyTapGraph draws into SingleProgressObj for the selected displayed position.
		PartyTapGraph.DrowGraph(SingleProgressObj, GetPlayerRadioBtnIndex(), SelectPlayerIndex); 
	}
	
	/// <summary>
	/// Party tab. It marks every displayed card of the team as selected and draws the whole party;
	/// -1 means no single card.
	/// </summary>
	public 	void OnGraphTap4() {
		SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_RESULTPARTY);
		if (CurrentSelectGraphTap == 0) {
			InitRedSlot();
		}
		CurrentSelectGraphTap = 3;
		ActiveAllSeleteSprite();
		SetGraphBG(3);
		graphRenderer.DeadSpriteEnabled();
		graphRenderer.ClearGraph();
		SingleProgressObj.SetActive(false);
		PartyTapGraph.DrowGraph(PartyProgressObj, GetPlayerRadioBtnIndex(), -1);
	}
	
	/// <summary>
	/// Hover labels work only on the single-card tab. They place DataStickLabel at the mouse
	/// position shifted down by the screen height, with z set to -5.
	/// </summary>
	public void OnDataStick1Over() {
		if (GetGraphRadioBtnIndex() != 2)
			return;
		Vector3 temp = Input.mousePosition;
		temp.y -= Screen.height;
		temp.z = -5.0f;
		DataStickLabel.text = "TakeDamage";
		DataStickLabel.transform.localPosition = temp;
	}
	
	public void OnDataStick2Over()
	{
		if (GetGraphRadioBtnIndex() != 2)
			return;
		Vector3 temp = Input.mousePosition;
		temp.y -= Screen.height;
		temp.z = -5.0f;
		DataStickLabel.text = "DamageTo";
		DataStickLabel.transform.localPosition = temp;
	}
	
	public void OnDataStick3Over()
	{
		if (GetGraphRadioBtnIndex() != 2)
			return;
		Vector3 temp = Input.mousePosition;
		temp.y -= Screen.height;
		temp.z = -5.0f;
		DataStickLabel.text = "HealTo";
		DataStickLabel.transform.localPosition = temp;
	}
	
	/// <summary>
	/// Clears the hover label, again only on the single-card tab.
	/// </summary>
	public void OnDataStickOut()
	{
		if (GetGraphRadioBtnIndex() != 2)
			return;

		DataStickLabel.text = string.Empty;
	}


	/// <summary>
	/// Despite the name, this hides all five CardSeleted marks of the current team.
	/// </summary>
	void EnableAllSeleteSprite() {
		if (CurrentSelectTeam == ETEAM_SIDE.ETEAMSIDE_RED) {
			for (int i=0; i<5; ++i) {
				RedObj.transform.Find(string.Format("RedPanel/RedPlayerSlot{0}/CardSeleted", i+1)).gameObject.SetActive(false);
			}
		}
		else {
			for (int i=0; i<5; ++i) {
				BlueObj.transform.Find(string.Format("BluePanel/BluePlayerSlot{0}/CardSeleted", i+1)).gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Shows the selection mark on the first Count slots of the team, which are exactly the filled
	/// positions.
	/// </summary>
	void ActiveAllSeleteSprite() {
		EnableAllSeleteSprite();
		if (CurrentSelectTeam == ETEAM_SIDE.ETEAMSIDE_RED) {
			for (int i=0; i<RedCardIndex.Count; ++i) {
				RedObj.transform.Find(string.Format("RedPanel/RedPlayerSlot{0}/CardSeleted", i+1)).gameObject.SetActive(true);
			}
		}
		else {
			for (int i=0; i<BlueCardIndex.Count; ++i) {
				BlueObj.transform.Find(string.Format("BluePanel/BluePlayerSlot{0}/CardSeleted", i+1)).gameObject.SetActive(true);
			}
		}
	}
	
	
	/// <summary>
	/// Slot object names are 1-based, hence SelectPlayerIndex+1.
	/// </summary>
	void SetCardSeleteSprite() {
		EnableAllSeleteSprite();
		if (CurrentSelectTeam == ETEAM_SIDE.ETEAMSIDE_RED) {
			RedObj.transform.Find(string.Format("RedPanel/RedPlayerSlot{0}/CardSeleted", SelectPlayerIndex+1)).gameObject.SetActive(true);
		} else {
			BlueObj.transform.Find(string.Format("BluePanel/BluePlayerSlot{0}/CardSeleted", SelectPlayerIndex+1)).gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Any side other than red, NONE included, maps to blue as the player's side and so returns
	/// red.
	/// </summary>
	ETEAM_SIDE GetEnemyTeam() {
		return (BattleSimulator.Instance.GetPlayerTeamSide() == ETEAM_SIDE.ETEAMSIDE_RED) ? ETEAM_SIDE.ETEAMSIDE_BLUE : ETEAM_SIDE.ETEAMSIDE_RED;
	}
	
	/// <summary>
	/// Returns the avatar card index behind a displayed position, or -1 when the position is past
	/// the list or the team is neither red nor blue.
	/// </summary>
	int GetTeamToCardIndex(ETEAM_SIDE team, int index) {
		if (team == ETEAM_SIDE.ETEAMSIDE_RED) {
			if (RedCardIndex.Count <= index) {
				Debug.Log("Out of range : GetTeamToCardIndex()");
				return -1;
			}
			return RedCardIndex[index];
		}
		else if (team == ETEAM_SIDE.ETEAMSIDE_BLUE) {
			if (BlueCardIndex.Count <= index) {
				Debug.Log("Out of range : GetTeamToCardIndex()");
				return -1;
			}
			return BlueCardIndex[index];
		}
		return -1;
	}
	
	/// <summary>
	/// On the player's own team, card details open only for a position that maps to a card. For the
	/// other team, the call passes true as the second argument.
	/// </summary>
	void SetCardBack(PlayerCard card, int index) {

		if (BattleSimulator.Instance.GetPlayerTeamSide() == CurrentSelectTeam) {
			if (GetTeamToCardIndex(CurrentSelectTeam, index) != -1) {
				SceneManager.Instance.OnCardClick(card, false, false);
			}
		} else {
			SceneManager.Instance.OnCardClick(card, true, false);
		}
	}

	/// <summary>
	/// Ignored when fewer cards are shown than this position. On the single-card tab, clicking an
	/// unselected card selects it and redraws. Clicking the selected card, or clicking on any other
	/// tab, opens the card: directly in limited challenge mode, through SetCardBack in normal mode,
	/// and not at all in other modes.
	/// </summary>
	public void OnRedPlayerSlot1()	{
		if (RedCardIndex.Count < 1)
			return;
		
		if (GetGraphRadioBtnIndex() == 2) {
			if (SelectPlayerIndex != 0) {
				SelectPlayerIndex = 0;
				OnGraphTap3();
				return;
			}
		}
		
		
		if(SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE) {
			SceneManager.Instance.OnCardClick(RedPlayerSlotObj[0].GetComponent<UIBattleCardSlot>().GetCardData(), false, false);
		}
		else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal) {
			SetCardBack(RedPlayerSlotObj[0].GetComponent<UIBattleCardSlot>().GetCardData(), 0);
		}
	}
	
	/// <summary>
	/// Same flow as OnRedPlayerSlot1 for position 1.
	/// </summary>
	public void OnRedPlayerSlot2()	{
		if (RedCardIndex.Count < 2)
			return;
		
		if (GetGraphRadioBtnIndex() == 2) {
			if (SelectPlayerIndex != 1) {
				SelectPlayerIndex = 1;
				OnGraphTap3();
				return;
			}
		}
		
		if(SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE) {
			SceneManager.Instance.OnCardClick(RedPlayerSlotObj[1].GetComponent<UIBattleCardSlot>().GetCardData(), false, false);
		}
		else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal) {
			SetCardBack(RedPlayerSlotObj[1].GetComponent<UIBattleCardSlot>().GetCardData(), 1);
		}
	}
	/// <summary>
	/// Same flow as OnRedPlayerSlot1 for position 2.
	/// </summary>
	public void OnRedPlayerSlot3()	{
		if (RedCardIndex.Count < 3)
			return;
		
		if (GetGraphRadioBtnIndex() == 2) {
			if (SelectPlayerIndex != 2) {
				SelectPlayerIndex = 2;
				OnGraphTap3();
				return;
			}
		}
		
		if(SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE) {
			SceneManager.Instance.OnCardClick(RedPlayerSlotObj[2].GetComponent<UIBattleCardSlot>().GetCardData(), false, false);
		}
		else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal) {
			SetCardBack(RedPlayerSlotObj[2].GetComponent<UIBattleCardSlot>().GetCardData(), 2);
		}
	}
	/// <summary>
	/// Same flow as OnRedPlayerSlot1 for position 3.
	/// </summary>
	public void OnRedPlayerSlot4()	{
		if (RedCardIndex.Count < 4)
			return;
		
		if (GetGraphRadioBtnIndex() == 2) {
			if (SelectPlayerIndex != 3) {
				SelectPlayerIndex = 3;
				OnGraphTap3();
				return;
			}
		}
		
		if(SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE) {
			SceneManager.Instance.OnCardClick(RedPlayerSlotObj[3].GetComponent<UIBattleCardSlot>().GetCardData(), false, false);
		}
		else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal) {
			SetCardBack(RedPlayerSlotObj[3].GetComponent<UIBattleCardSlot>().GetCardData(), 3);
		}
	}
	
	/// <summary>
	/// Same flow as OnRedPlayerSlot1 for position 4.
	/// </summary>
	public void OnRedPlayerSlot5()	{
		if (RedCardIndex.Count < 5)
			return;
		
		if (GetGraphRadioBtnIndex() == 2) {
			if (SelectPlayerIndex != 4) {
				SelectPlayerIndex = 4;
				OnGraphTap3();
				return;
			}
		}
		
		if(SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE) {
			SceneManager.Instance.OnCardClick(RedPlayerSlotObj[4].GetComponent<UIBattleCardSlot>().GetCardData(), false, false);
		}
		else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal) {
			SetCardBack(RedPlayerSlotObj[4].GetComponent<UIBattleCardSlot>().GetCardData(), 4);
		}	
	}
	
	/// <summary>
	/// Same flow for the blue row. In limited challenge mode it opens the card with true as the
	/// second argument.
	/// </summary>
	public void OnBluePlayerSlot1()	{
		if (BlueCardIndex.Count < 1)
			return;

		if (GetGraphRadioBtnIndex() == 2) {
			if (SelectPlayerIndex != 0) {
				SelectPlayerIndex = 0;
				OnGraphTap3();
				return;
			}
		}

		if(SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE) {
			SceneManager.Instance.OnCardClick(BluePlayerSlotObj[0].GetComponent<UIBattleCardSlot>().GetCardData(), true, false);
		}
		else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal) {
			SetCardBack(BluePlayerSlotObj[0].GetComponent<UIBattleCardSlot>().GetCardData(), 0);
		}
	}
	public void OnBluePlayerSlot2()	{
		if (BlueCardIndex.Count < 2)
			return;
		
		if (GetGraphRadioBtnIndex() == 2) {
			if (SelectPlayerIndex != 1) {
				SelectPlayerIndex = 1;
				OnGraphTap3();
				return;
			}
		}
		
		if(SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE) {
			SceneManager.Instance.OnCardClick(BluePlayerSlotObj[1].GetComponent<UIBattleCardSlot>().GetCardData(), true, false);
		}
		else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal) {
			SetCardBack(BluePlayerSlotObj[1].GetComponent<UIBattleCardSlot>().GetCardData(), 1);
		}
			
	}
	public void OnBluePlayerSlot3()	{
		if (BlueCardIndex.Count < 3)
			return;
		
		if (GetGraphRadioBtnIndex() == 2) {
			if (SelectPlayerIndex != 2) {
				SelectPlayerIndex = 2;
				OnGraphTap3();
				return;
			}
		}

		if(SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE) {
			SceneManager.Instance.OnCardClick(BluePlayerSlotObj[2].GetComponent<UIBattleCardSlot>().GetCardData(), true, false);
		}
		else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal) {
			SetCardBack(BluePlayerSlotObj[2].GetComponent<UIBattleCardSlot>().GetCardData(), 2);
		}
	}
	public void OnBluePlayerSlot4()	{
		if (BlueCardIndex.Count < 4)
			return;
		
		if (GetGraphRadioBtnIndex() == 2) {
			if (SelectPlayerIndex != 3) {
				SelectPlayerIndex = 3;
				OnGraphTap3();
				return;
			}
		}
		
		if(SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE) {
			SceneManager.Instance.OnCardClick(BluePlayerSlotObj[3].GetComponent<UIBattleCardSlot>().GetCardData(), true, false);
		}
		else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal) {
			SetCardBack(BluePlayerSlotObj[3].GetComponent<UIBattleCardSlot>().GetCardData(), 3);
		}
	}
	public void OnBluePlayerSlot5()	{
		if (BlueCardIndex.Count < 5)
			return;
		
		if (GetGraphRadioBtnIndex() == 2) {
			if (SelectPlayerIndex != 4) {
				SelectPlayerIndex = 4;
				OnGraphTap3();
				return;
			}
		}
		
		if(SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE) {
			SceneManager.Instance.OnCardClick(BluePlayerSlotObj[4].GetComponent<UIBattleCardSlot>().GetCardData(), true, false);
		}
		else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal) {
			SetCardBack(BluePlayerSlotObj[4].GetComponent<UIBattleCardSlot>().GetCardData(), 4);
		}
	}	

	

	/// <summary>
	/// Blue boxes act only on the single-card tab and select the player slot tab for their position
	/// unless it is already selected.
	/// </summary>
	public void OnBlueBox1() {
		if (GetGraphRadioBtnIndex() != 2)
			return;
		if (GetPlayerSlotRadioBtnIndex() == 0)
			return;
		SetPlayerSlotRadioBtn(0);
	}
	
	public void OnBlueBox2() {
		if (GetGraphRadioBtnIndex() != 2)
			return;
		if (GetPlayerSlotRadioBtnIndex() == 1)
			return;
		SetPlayerSlotRadioBtn(1);
	}
	
	public void OnBlueBox3() {
		if (GetGraphRadioBtnIndex() != 2)
			return;
		if (GetPlayerSlotRadioBtnIndex() == 2)
			return;
		SetPlayerSlotRadioBtn(2);
	}
	
	public void OnBlueBox4() {
		if (GetGraphRadioBtnIndex() != 2)
			return;
		if (GetPlayerSlotRadioBtnIndex() == 3)
			return;
		SetPlayerSlotRadioBtn(3);
	}
	
	public void OnBlueBox5() {
		if (GetGraphRadioBtnIndex() != 2)
			return;
		if (GetPlayerSlotRadioBtnIndex() == 4)
			return;
		SetPlayerSlotRadioBtn(4);
	}

	/// <summary>
	/// Opens details for the deck card behind a clicked sub slot. Only StaticIndex values 1 to 7
	/// are read, and empty deck entries are ignored.
	/// </summary>
	public 	void OnSubSlotClick(GameObject obj) {
		stPlayerDeck deck = PlayerPawn.Instance.GetPlayDeck();
		
		int index = obj.GetComponent<RPGMDragDropItem>().StaticIndex;
		if ((0 < index) && (index < 8))
		{
			PlayerCard playerCard = deck.SlotCards[index];
			if(playerCard != null)
			{
				SceneManager.Instance.OnCardClick(playerCard, false, false);
			}
		}
	}
	
	/// <summary>
	/// Rebinds the six category tab fields to the checkboxes under obj. Each new checkbox first
	/// copies the checked state of the old one, so the selection carries over; reading the old
	/// state after reassignment would copy the new box onto itself.
	/// </summary>
	private	void SetCategoryButton(GameObject obj) {
		GameObject temp = obj.transform.Find("CategoryCheckbox1").gameObject;
		UICheckbox Check = temp.GetComponent<UICheckbox>();
		Check.isChecked = CategoryTab1.isChecked;		
		CategoryTab1 = Check;
		
		temp = obj.transform.Find("CategoryCheckbox2").gameObject;
		Check = temp.GetComponent<UICheckbox>();
		Check.isChecked = CategoryTab2.isChecked;		
		CategoryTab2 = Check;

		temp = obj.transform.Find("CategoryCheckbox3").gameObject;
		Check = temp.GetComponent<UICheckbox>();
		Check.isChecked = CategoryTab3.isChecked;		
		CategoryTab3 = Check;

		temp = obj.transform.Find("CategoryCheckbox4").gameObject;
		Check = temp.GetComponent<UICheckbox>();
		Check.isChecked = CategoryTab4.isChecked;		
		CategoryTab4 = Check;

		temp = obj.transform.Find("CategoryCheckbox5").gameObject;
		Check = temp.GetComponent<UICheckbox>();
		Check.isChecked = CategoryTab5.isChecked;		
		CategoryTab5 = Check;
				
		temp = obj.transform.Find("CategoryCheckbox6").gameObject;
		Check = temp.GetComponent<UICheckbox>();
		Check.isChecked = CategoryTab6.isChecked;		
		CategoryTab6 = Check;
	}
	
	/// <summary>
	/// Shows the reward item when RewardObj exists. When tickets were earned, it also shows the
	/// first-kill ticket popup with shop item 6's texture and logs the dungeon, difficulty and
	/// floor reached. The dungeon-clear request is sent in every case.
	/// </summary>
	public void TakeDungeonReward(int gold, int itemIndex, int itemParameter, int normalTicket) {
		Debug.Log ("RewardItem : " + itemIndex + " Gold" + gold);
		if (RewardObj != null) {
			RewardItem Reward = RewardObj.GetComponent("RewardItem") as RewardItem;
			Reward.SetDungeonReward(gold, itemIndex, itemParameter);
			RewardObj.SetActive(true);
		}
		
		if (normalTicket > 0) {
			DataShopItem obj = DataShopItem.GetByID(6);
			if (obj != null) {
				string title = RPGMLocalization.instance.Get(0, "STR_REWARD_TITLE_FIRSTKILL"); 
				string message = RPGMLocalization.instance.Get(0, "STR_REWARD_TEXT_FIRSTKILL"); 
				PopupScene.Instance.SetTicketPopup(title, message, normalTicket, obj.GetTexture());
			}
			
			int index = 0;
			int difficulty = 0;
			int floor = 0;
			PVEManager.Instance.GetPlayDungeon(out index, out difficulty, out floor);
			AnalyticsEventHelper.LogAchievedLevel(index, difficulty, floor);
		}

		NetworkManager.RPGMInterface.SendRequestDungeonClear();
	}
	
	/// <summary>
	/// Without tickets nothing is shown. With tickets, the ticket popup is followed by the defeat
	/// tooltip.
	/// </summary>
	public void TakeDungeonRewardOfChallenge(int normalTicket) {
		if (normalTicket > 0) {
			DataShopItem obj = DataShopItem.GetByID(6);
			if (obj != null) {
				string title = RPGMLocalization.instance.Get(0, "STR_REWARD_TITLE_DUNGEONFAIL"); 
				string message = RPGMLocalization.instance.Get(0, "STR_REWARD_TEXT_DUNGEONFAIL"); 
				PopupScene.Instance.SetTicketPopup(title, message, normalTicket, obj.GetTexture());
			}
			
			PopupScene.Instance.OpenDefeatTooltip(PVEManager.Instance.GetDungeonDefeatTooltipTitle(), PVEManager.Instance.GetDungeonDefeatTooltipMessage());
		}		
	}
	
	/// <summary>
	/// Marks the reward as received, rebuilds the red row and applies exp, which fills
	/// LevelupSlotList. It then maps deck indices to displayed positions by counting non-empty deck
	/// slots. For example, deck [A, null, B, C, null] maps to [0, -1, 1, 2, -1], so a level-up at
	/// deck 3 lights Upgrade3 and redraws slot 2. Only the red side gets the effect and plays the
	/// level-up sound, once.
	/// </summary>
	public void PlayLevelUpEffect() {
		bGotRewardItem = true;
		
		InitRedBattleDeck();
		UpdateExp();
		
		ETEAM_SIDE SideIdx = BattleSimulator.Instance.GetPlayerTeamSide();
		
		stPlayerDeck deck = PlayerPawn.Instance.GetPlayDeck();
		
		
		
		int[] playerMap = new int[5];
		
		int num = 0;
		for (int i=0; i<5; ++i) {
			if (deck.SlotCards[i] == null) {
				playerMap[i] = -1;
			} else {
				playerMap[i] = num++;
			}
		}
		
		bool bFirst = false;
		for (int j=0; j<LevelupSlotList.Count; ++j) {
			int index = LevelupSlotList[j];
			int slotIdx = playerMap[index];

			Debug.Log ("Update Red slot at " + index);
			PlayerCard	card = deck.SlotCards[index];
			
			if (SideIdx == ETEAM_SIDE.ETEAMSIDE_RED) {
				LevelUpEffectObj.gameObject.transform.Find(string.Format("Upgrade{0}", slotIdx+1)).gameObject.SetActive(true);
				
				InitCardSlot_Red(slotIdx, index, card);
				
				bFirst = true;
			} else if (SideIdx == ETEAM_SIDE.ETEAMSIDE_BLUE) {
				InitCardSlot_Blue(slotIdx, index, card);
			}
			
		}
		if (bFirst) {
			SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_LEVEL_UP);
		}
		
		TryToShowReviewPopup();
	}
	
	public	bool	DidGetRewardItem {
		get { return bGotRewardItem; }
	}
	
	
	/// <summary>
	/// Returns without touching LevelupSlotList when the server list is empty. Otherwise it matches
	/// each non-empty deck card to the server briefs by GID, raises level and skill points when the
	/// server level is higher, and spawns an exp effect on the matching displayed slot.
	/// </summary>
	public void UpdateExp() {
		List<Protocol.CardBrief> cardList = PlayerPawn.Instance.GetLevelUpSoltList();
		if (cardList.Count == 0)
			return;
		
		stPlayerDeck deck = PlayerPawn.Instance.GetPlayDeck();
		LevelupSlotList.Clear();
		GameObject effectPrefabX1 = transform.Find("RedBack_GameObject/Eff/EXP_X1").gameObject;
		GameObject effectPrefabX2 = transform.Find("RedBack_GameObject/Eff/EXP_X2").gameObject;
		GameObject effectPrefabX4 = transform.Find("RedBack_GameObject/Eff/EXP_X4").gameObject;
		
		string effectSlotObjPath = "RedBack_GameObject/Eff_Position/Slot0";
		int i = 0;
		int slotIndex = 0;
		// slotIndex counts non-empty deck slots, giving the displayed position for deck slot i.
		for (i = 0; i < 5; i++) {
			PlayerCard playerCard = deck.SlotCards[i];
			if (playerCard != null) {
				for (int j = 0; j < cardList.Count; j++) {
					if (cardList[j].nGid == playerCard.GetBrief().UniqueID) {
						if (cardList[j].nLevel > playerCard.GetLevel()) {
							// Level and skill points are only ever raised here.
							playerCard.SetLevel(cardList[j].nLevel);
							playerCard.SetSkillPoint(cardList[j].nSkillPoint);
							LevelupSlotList.Add(i);
						}
						
						int diff = 0;
						PlayerCard slotCard = null;
						// In PVP with the player on blue, both the slot lookup and the effect path
						// switch to the blue row, and the path stays blue for later cards.
						if (BattleScene.LastBattleType == EBattleType.Battle_PVP) {
							if (BattleSimulator.Instance.GetPlayerTeamSide() == ETEAM_SIDE.ETEAMSIDE_BLUE) {
								slotCard = BluePlayerSlotObj[slotIndex].GetComponent<UIBattleCardSlot> ().GetCardData ();
								effectSlotObjPath = "BlueBack_GameObject/Eff_Position/Slot0";
							} else {							
								slotCard = RedPlayerSlotObj[slotIndex].GetComponent<UIBattleCardSlot> ().GetCardData ();
							}
						} else {
							slotCard = RedPlayerSlotObj[slotIndex].GetComponent<UIBattleCardSlot> ().GetCardData ();
						}
						
						// The effect appears only when the displayed slot holds the same card; the
						// gain is the server exp minus the exp that slot showed.
						if( slotCard != null && slotCard.GetUniqueID() == playerCard.GetBrief().UniqueID) {
							diff = cardList[j].nExp - slotCard.GetExp();
							slotCard.SetExp(cardList[j].nExp);
							
							GameObject effectObj = null;
							// Card boost plus the player's x2 item uses the X4 effect with the
							// gain split over four labels; either one alone uses X2 with two
							// labels; neither uses X1. For example, a gain of 200 with both shows
							// four "+EXP 50" labels.
							if (slotCard.IsExpBoost() && PlayerPawn.Instance.MyExpX2ExpiryDate > 0) {
								effectObj = NGUITools.AddChild(transform.Find(effectSlotObjPath + "" + (slotIndex+1)).gameObject, effectPrefabX4);

								UILabel exp;
								exp = effectObj.transform.Find("position00/position(Clone)/Label_EXP").gameObject.GetComponent<UILabel>();
								exp.text = "+EXP " + diff / 4;
								exp = effectObj.transform.Find("position01/Active/position(Clone)/Label_EXP").gameObject.GetComponent<UILabel>();
								exp.text = "+EXP " + diff / 4;
								exp = effectObj.transform.Find("position02/Active/position(Clone)/Label_EXP").gameObject.GetComponent<UILabel>();
								exp.text = "+EXP " + diff / 4;
								exp = effectObj.transform.Find("position03/Active/position(Clone)/Label_EXP").gameObject.GetComponent<UILabel>();
								exp.text = "+EXP " + diff / 4;
							}
							else if (slotCard.IsExpBoost() || 0 < PlayerPawn.Instance.MyExpX2ExpiryDate) { // || 자신이 아이템 사용중일 경우.
								effectObj = NGUITools.AddChild(transform.Find(effectSlotObjPath + "" + (slotIndex + 1)).gameObject, effectPrefabX2);
								UILabel exp;
								exp = effectObj.transform.Find("position00/position(Clone)/Label_EXP").gameObject.GetComponent<UILabel>();
								exp.text = "+EXP " + diff / 2;
								exp = effectObj.transform.Find("position01/Active/position(Clone)/Label_EXP").gameObject.GetComponent<UILabel>();
								exp.text = "+EXP " + diff / 2;
								
							}
							else {
								effectObj = NGUITools.AddChild(transform.Find(effectSlotObjPath + "" + (slotIndex + 1)).gameObject, effectPrefabX1);
								UILabel exp = effectObj.transform.Find("position00/position(Clone)/Label_EXP").gameObject.GetComponent<UILabel>();
								exp.text = "+EXP " + diff;
							}
							
							if (effectObj != null)
								NGUITools.SetActiveSelf(effectObj, true);
						}	
						
						// The deck card's exp is updated even when no effect was shown.
						playerCard.SetExp(cardList[j].nExp);
						
						Debug.Log ("AddExp : [GID]" + cardList[j].nGid + " [ADDEXP]" + cardList[j].nExp);
						
						break;
					}
				}
				// Advances for every non-empty deck card, matched or not, keeping slotIndex
				// aligned with the displayed row.
				slotIndex++;
			}
		}
		cardList.Clear();
	}
		
	
	public void OnRewardClick() {
		PlayLevelUpEffect();
	}
	
	/// <summary>
	/// Matches cards by reference through RedCardIndex and toggles the LevelUp mark on the
	/// displayed slot.
	/// </summary>
	public void RefreshSkillPoint(PlayerCard inCard, bool bActive) {
		// SkillPoint 가 갱신 될 때 mark를 갱신 해준다.
		
		stPlayerDeck deck = PlayerPawn.Instance.GetPlayDeck();
		
		for (int i=0; i<RedCardIndex.Count; ++i) {
			if (deck.SlotCards[RedCardIndex[i]] == inCard) {
				NGUITools.SetActiveSelf(RedPlayerSlotObj[i].transform.Find("CardBase/LevelUp").gameObject, bActive);
			}
		}		
	}
	
	/// <summary>
	/// Empties matching entries among deck slots 0–4 and hides any red slot showing that card.
	/// Remaining slots keep their positions.
	/// </summary>
	public	void RemoveSlot(long gid) {
		stPlayerDeck deck = PlayerPawn.Instance.GetPlayDeck();
		
		for (int i=0; i<5; ++i) {
			PlayerCard playerCard = deck.SlotCards[i];
			if (playerCard != null) {
				if (playerCard.GetUniqueID() == gid) {
					deck.SlotCards[i] = null;
				}
			}
			
			PlayerCard slotCard = RedPlayerSlotObj[i].GetComponent<UIBattleCardSlot>().GetCardData();
			if (slotCard != null && slotCard.GetUniqueID() == gid) {
				RedPlayerSlotObj[i].SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// Replaces the deck card with the player's owned copy for that GID and redraws it. j counts
	/// earlier non-empty deck slots, so it is the card's displayed position.
	/// </summary>
	public	void UpgradeSlot(long gid) {
		stPlayerDeck deck = PlayerPawn.Instance.GetPlayDeck();

		int i=0;
		int j=0;
		for (; i<5; ++i) {
			PlayerCard playerCard = deck.SlotCards[i];
			if (playerCard != null) {
				if (playerCard.GetUniqueID() == gid) {
					PlayerCard newCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(gid);
					deck.SlotCards[i] = newCard;
					InitCardSlot_Red(j, i, newCard);
					break;
				}
				++j;
			}
		}
	}
	
	
	/// <summary>
	/// Reverts to the saved deck when leaving a modified deck tab, then rebuilds the red row, shows
	/// the selected team's row and turns dragging off.
	/// </summary>
	void InitRedSlot() {
		if (CurrentSelectGraphTap == 0 && mbDeckModified) {
			PlayerPawn.Instance.RevertOriginDeckInResultScene();
		}
		
		InitRedBattleDeck();
		if (GetPlayerRadioBtnIndex() == ETEAM_SIDE.ETEAMSIDE_RED) {
			RedObj.SetActive(true);
			BlueObj.SetActive(false);
		}
		else {
			RedObj.SetActive(false);
			BlueObj.SetActive(true);
		}
		
		SetEnableRedSlotDragging(false);
	}
	
	
	/**
	 * 견습생 카드 표시하는 부분 지우기
	 */
	void InitRedBattleDeck() {
		
		// 우리 팀 카드가 레드팀이라고 가정.
		
		bool bIsRedSlot = true;
		// Rebuilds the red row and RedCardIndex. Limited challenge mode reads the player's deck
		// and skips empty entries without using up a position; other modes read the red avatar and
		// use GID 0 for empty cards. Owned cards are looked up only when the player is red,
		// otherwise the slot shows empty. For example, deck [A, null, B] fills slots 0 and 1 with
		// RedCardIndex [0, 2] and clears slots 2–4.
		if (BattleScene.LastBattleType != EBattleType.Battle_LimitedPVE)
			bIsRedSlot = (BattleSimulator.Instance.GetPlayerTeamSide() == ETEAM_SIDE.ETEAMSIDE_RED) ? true : false;
		
		int i = 0;
		RedCardIndex.Clear();
		
		long gid = 0;

		for (int j = 0; j < 5; j++) {
			if (BattleScene.LastBattleType == EBattleType.Battle_LimitedPVE) {
				stPlayerDeck deck = PlayerPawn.Instance.GetPlayDeck();
				if (deck.SlotCards[j] == null)
					continue;
				gid = deck.SlotCards[j].GetUniqueID(); 
			} else {
				PlayerCard avatarCard = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_RED).GetPlayerCard(j);
				if (avatarCard != null) { 
					gid = avatarCard.GetUniqueID();
				} else { 
					gid = 0;
				}
			}
			
			PlayerCard card = null;
			if (bIsRedSlot) {	
				card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(gid); // 0 reutrn null
			}
			
			// 견습생 카드는 일반 카드리스트에 표시하지 않음
			if (card != null && card.GetCategory() == 91) {
				continue;
			}
			
			InitCardSlot_Red(i, j, card);
			++i;
			RedCardIndex.Add(j);
		}
		// Clears the displayed positions left over after the last card.
		for (; i < 5; ++i) {
			InitCardSlot_Red(i, i, null);
		}
	}
	
	/// <summary>
	/// Draws all eight deck entries into DeckSlots, shows the red row, and enables dragging unless
	/// bPVPClickReady is set.
	/// </summary>
	void InitPlayerDeck() {
		stPlayerDeck deck = PlayerPawn.Instance.GetPlayDeck();
		
		for (int i=0; i<8; ++i) {
			PlayerCard card	= deck.SlotCards[i];
			StartCoroutine(SetCardSlot(DeckSlots[i], card));
		}
		
		RedObj.SetActive(true);
		BlueObj.SetActive(false);
		
		if (!bPVPClickReady) {
			SetEnableRedSlotDragging(true);
		}
	}



	/// <summary>
	/// Casts a ray from the first camera through the screen point, with its origin moved 100 units
	/// backward along the ray. Returns the first DeckSlots index whose collider bounds it crosses,
	/// or -1 when there is none.
	/// </summary>
	public int FindDeckIndex(Vector3 TestPos)
	{
		Camera Cam = Camera.allCameras[0];
		Ray TouchRay = Cam.ScreenPointToRay(TestPos);
		TouchRay.origin += TouchRay.direction * -100.0f;
		
		for(int i=0; i< DeckSlots.Count; i ++)
		{
			if(DeckSlots[i].transform.collider.bounds.IntersectRay(TouchRay))
			{		
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Drop handler. It clears the drag highlight, then swaps the dragged slot's card with the card
	/// under the pointer through UpdateDeckSlot and marks the deck modified. An empty source or no
	/// target returns false. An empty target leaves the source slot empty after the swap.
	/// </summary>
	public bool IsAddedDeck(GameObject inObject)
	{
		if (PreDraggingOnSlot >= 0)
		{
			NGUITools.SetActive(DeckSlots[PreDraggingOnSlot].transform.Find("OnSelect/SelectOff").gameObject, true);
			PreDraggingOnSlot = -1;
		}		

		Vector3 inputPos = Input.mousePosition;
	
		RPGMDragDropItem dragItem = inObject.gameObject.GetComponent<RPGMDragDropItem>();
		int startIndex = dragItem.StaticIndex;
	
		int targetIndex = FindDeckIndex(inputPos);
	
		Debug.Log("Target index = " + targetIndex);
	
		if((startIndex != -1) && (targetIndex != -1))
		{
			stPlayerDeck deck = PlayerPawn.Instance.GetPlayDeck();
			
			PlayerCard card = deck.SlotCards[startIndex];
			PlayerCard targetCard = deck.SlotCards[targetIndex];
			
			if(card != null)
			{
				UpdateDeckSlot(targetIndex, card);
				UpdateDeckSlot(startIndex, targetCard);
				SetDeckModified(true);
				
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Called while dragging. It acts only when the slot under the pointer changes: it turns the
	/// new slot's SelectON on, turns the previous slot's SelectOff on, and records the new index
	/// (-1 off all slots).
	/// </summary>
	public void DraggingCardOnSlot()
	{
		Vector3 inputPos = Input.mousePosition;
	
		int targetIndex = FindDeckIndex(inputPos);
		if (PreDraggingOnSlot != targetIndex)
		{
			
			if (targetIndex >= 0)
			{
				NGUITools.SetActive(DeckSlots[targetIndex].transform.Find("OnSelect/SelectON").gameObject, true);
				
				if (PreDraggingOnSlot >= 0)
				{
					NGUITools.SetActive(DeckSlots[PreDraggingOnSlot].transform.Find("OnSelect/SelectOff").gameObject, true);
				}				
			}
			else
			{
				if (PreDraggingOnSlot >= 0)
				{
					NGUITools.SetActive(DeckSlots[PreDraggingOnSlot].transform.Find("OnSelect/SelectOff").gameObject, true);
				}				
			}
			
			PreDraggingOnSlot = targetIndex;
		}
	}
}
