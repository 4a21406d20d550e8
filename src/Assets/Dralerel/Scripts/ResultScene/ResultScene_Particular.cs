/*
 * Runs the result screen after a battle: it picks which team side is shown, saves the deck, sets
 * up the retry and next-floor buttons, shows the PVP rating and league outcome, and drives the
 * limited PVE floor and reward popups. The target dungeon, difficulty and floor fields come from
 * PVEManager through CopyDungeonIndex. A next-floor attempt advances the floor before the ticket
 * check, and CloseTicketPopup steps it back. mbDeckModified decides whether a retry click only
 * sends the deck update through PlayerPawn or starts the battle at once.
 */
using UnityEngine;


using stPlayerReceiveDeckData;


public partial class ResultScene : MonoBehaviour
{
	/// <summary>
	/// Dungeon, wanted and limited PVE results always select the red side. PVP labels the two
	/// checkboxes as player or enemy deck and selects the player's side by sending OnClick to its
	/// checkbox. In the blue case RedObj and BlueObj are also toggled here. Other battle types
	/// change nothing.
	/// </summary>
	public void InitSideLabel() {
		if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon || BattleScene.LastBattleType == EBattleType.Battle_Wanted || BattleScene.LastBattleType == EBattleType.Battle_LimitedPVE) {
			CurrentSelectTeam = ETEAM_SIDE.ETEAMSIDE_RED;
			transform.Find("PlayerRadioButton/RedCheckbox").gameObject.SendMessage("OnClick");
		} else if (BattleScene.LastBattleType == EBattleType.Battle_PVP) {
			string playerDeckText = RPGMLocalization.instance.Get(9, "STR_Result_Button_PlayerDeck");
			string enemyDeckText = RPGMLocalization.instance.Get(9, "STR_Result_Button_EnemyDeck");
			// The player's side decides which label reads as their own deck. For example, a player
			// on blue gets the enemy text on the red checkbox.
			bool bIsRedSide = (BattleSimulator.Instance.GetPlayerTeamSide() == ETEAM_SIDE.ETEAMSIDE_RED) ? true : false;
			if (bIsRedSide) {
				transform.Find("PlayerRadioButton/RedCheckbox/Label_sub").GetComponent<UILabel>().text = playerDeckText;
				transform.Find("PlayerRadioButton/BlueCheckbox/Label_sub").GetComponent<UILabel>().text = enemyDeckText;
				CurrentSelectTeam = ETEAM_SIDE.ETEAMSIDE_RED;
				transform.Find("PlayerRadioButton/RedCheckbox").gameObject.SendMessage("OnClick");
			} else {
				transform.Find("PlayerRadioButton/RedCheckbox/Label_sub").GetComponent<UILabel>().text = enemyDeckText;
				transform.Find("PlayerRadioButton/BlueCheckbox/Label_sub").GetComponent<UILabel>().text = playerDeckText;
				Debug.Log("InitSideLabel Blue OnClick");
				CurrentSelectTeam = ETEAM_SIDE.ETEAMSIDE_BLUE;
				transform.Find("PlayerRadioButton/BlueCheckbox").gameObject.SendMessage("OnClick");
				RedObj.SetActive(false);
				BlueObj.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// The flag is read by RestoreDeckIfModified and by the one-more and next-floor handlers.
	/// OnUpdateBattleDeck clears it.
	/// </summary>
	public void SetDeckModified(bool bSet) {
		mbDeckModified = bSet;
	}
	
	/// <summary>
	/// Reverts only when the flag is set. The flag itself is left as it is here.
	/// </summary>
	public void RestoreDeckIfModified() {
		if (mbDeckModified) {
			PlayerPawn.Instance.RevertOriginDeckInResultScene();
		}
	}
	
	public void SetLabelTime(string labelText) {
		transform.Find("Label_Time").GetComponent<UILabel>().text = labelText;
	}
	
	/// <summary>
	/// Only the first five slots of the play deck are checked. If all five are null, a warning
	/// popup of type 2 with no callback is shown. Otherwise a type 6 popup runs OnUpdateBattleDeck
	/// as its callback.
	/// </summary>
	private void OnClickSaveDeck() {
		stPlayerDeck deck = PlayerPawn.Instance.GetPlayDeck();
		bool bHasCard = false;
		for (int i=0; i<5; ++i) {
			if (deck.SlotCards[i] != null) {
				bHasCard = true;
				break;
			}
		}
		
		if (!bHasCard) {
			PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_PVP_AT_LEAST_ONE_CARD_IN_DECK", "STR_POPUP_TITL_SAVE_DECK", 2);
		} else {
			PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_SAVE_DECK", "STR_POPUP_TITL_SAVE_DECK", 6, OnUpdateBattleDeck);
		}
	}
	
	/// <summary>
	/// The flag is cleared and the origin deck saved before sending, so a later
	/// RestoreDeckIfModified will not revert the saved deck. The method then marks PVP ready, locks
	/// red slot dragging and sends battle ready. OnOneMoreClick also calls it directly for PVP,
	/// which skips the confirmation popup.
	/// </summary>
	private void OnUpdateBattleDeck() {
		SetDeckModified(false);
		PlayerPawn.Instance.SaveDeckOriginAtResultScene();
		PlayerPawn.Instance.SendUpdateBattleDeck();
		bPVPClickReady = true;
		SetEnableRedSlotDragging(false);
		NetworkManager.RPGMInterface.SendBattleReady();
		NetworkManager.RPGMInterface.PushNetworkNotice("STR_POPUP_MSG_RECEIVING_DATA");
	}
	
	void SetEnableRedSlotDragging(bool bSet) {
		bIsDraggableRedSlot = bSet;
	}
	
	private void OnClickCancel() {
		
	}
	
	/// <summary>
	/// A normal ticket run needs at least NeedNormalTicket normal tickets. For example, a need of 3
	/// with 2 held opens the buy-ticket prompt and stops. A premium run needs at least one premium
	/// ticket. Any other ticket type returns without starting.
	/// </summary>
	private void OnClickOK() {
		int		NeedTicket = NeedNormalTicket;
		int		NeedPremium = 0;
		
		if(TicketType == PopupScene.eTicketType.Normal) {
			if(PlayerPawn.Instance.MyNormalTicketCount < NeedNormalTicket) 
			{
				PopupManager.Instance.PushPopupDialogLocalized("STR_DUNGEON_MSG_ERROR_NORMALTICKET", "STR_POPUP_TITL_ALERT", 6, OnClickBuyTicket);
				return;
			}
		} else if(TicketType == PopupScene.eTicketType.Premium) {
			if(PlayerPawn.Instance.MyPremiumTicketCount <= 0) {
				PopupManager.Instance.PushPopupDialogLocalized("STR_DUNGEON_MSG_ERROR_PREMIUMTICKET", "STR_POPUP_TITL_ALERT", 2);
				return;
			}
			// A premium run costs one premium ticket in place of the normal ticket cost.
			NeedTicket = 0;
			NeedPremium = 1;
		} else {
			return;
		}

		PlayerPawn.Instance.StartFirstBattle(TargetDungeonIndex, TargetDungeonDifficulty, TargetFloorIndex, NeedTicket, NeedPremium);
	}
	
	private void OnSelectNormal() {
		TicketType = PopupScene.eTicketType.Normal;
	}
	
	private void OnSelectPremium() {
		TicketType = PopupScene.eTicketType.Premium;
	}
	
	private void OnClickBuyTicket() {
		PopupScene.Instance.OnClickBuyTicket();
	}

	
	/// <summary>
	/// Looked up by path on every access, so it reflects the current hierarchy.
	/// </summary>
	Transform NextFloorButton {
		get {
			return transform.Find("Obj_Button/Next_Button");
		}
	}
	
	Transform OneMoreButton {
		get {
			return transform.Find("Obj_Button/Onemore_Button");
		}
	}	
	
	Transform RetryButtons {
		get {
			return transform.Find("Obj_Button");
		}
	}
	
	/// <summary>
	/// Only the BoxCollider is toggled; the button object keeps its active state.
	/// </summary>
	void SetNextFloorButton( bool bSet) {
		NextFloorButton.GetComponent<BoxCollider>().enabled = bSet;
	}
	
	void SetOneMoreButton( bool bSet) {
		OneMoreButton.GetComponent<BoxCollider>().enabled = bSet;
	}
	
	/// <summary>
	/// The static value persists even when no result scene exists. SetupRetryButtons applies it
	/// later for battle types other than dungeon, wanted and limited PVE.
	/// </summary>
	public static bool OneMoreButtonShow { get; set; }
	public static void SetupOneMoreButton(bool bShow) {
		OneMoreButtonShow = bShow;
		// The button is updated at once only when a result scene is registered. Otherwise the
		// stored value alone is kept.
		if (null != SceneManager.Instance.resultScene) {
			GameObject OneMoreButton;
		
			OneMoreButton = SceneManager.Instance.resultScene.transform.Find("Obj_Button/Onemore_Button").gameObject;
			NGUITools.SetActiveSelf(OneMoreButton, bShow);
		}
	}
	
	/// <summary>
	/// The last floor is the index equal to floor count minus one. For example, with 10 floors,
	/// index 9 is the last. The target fields must already be filled by CopyDungeonIndex.
	/// </summary>
	bool IsLastTargetDungeonFloor() {
		// IsClear
		DataDungeon target		= DataDungeon.GetByID(TargetDungeonIndex);
		DataDungeonLevel level	= target.GetLevels(TargetDungeonDifficulty);
		
		if (TargetFloorIndex == level.GetFloorsCount() - 1) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// A dungeon result shows the next-floor button only when the current floor is not the last and
	/// the next floor is unlocked. A wanted result never shows it. Both enable the one-more
	/// collider and label it as try again. Other types except limited PVE take the one-more
	/// visibility from OneMoreButtonShow and label it as PVP ready. Limited PVE leaves the buttons
	/// untouched.
	/// </summary>
	public void SetupRetryButtons() {
		if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon) {
			CopyDungeonIndex();

			if(IsLastTargetDungeonFloor() == false && PlayerPawn.Instance.IsUnlockedDungeonFloor(TargetDungeonIndex, TargetDungeonDifficulty, TargetFloorIndex+1)) {
				NextFloorButton.gameObject.SetActive(true);
			} else {
				NextFloorButton.gameObject.SetActive(false);
			}
			SetOneMoreButton(true);
			
			UILabel label							= OneMoreButton.Find("Label").GetComponent<UILabel>();
			label.text								= RPGMLocalization.instance.Get(9, "STR_Result_Button_TryAgain");
			RetryButtons.gameObject.SetActive(true);
		} else if (BattleScene.LastBattleType == EBattleType.Battle_Wanted){
			CopyDungeonIndex();

			NextFloorButton.gameObject.SetActive(false);
			SetOneMoreButton(true);
	
			UILabel label							= OneMoreButton.Find("Label").GetComponent<UILabel>();
			label.text								= RPGMLocalization.instance.Get(9, "STR_Result_Button_TryAgain");
			RetryButtons.gameObject.SetActive(true);
		} else if (BattleScene.LastBattleType != EBattleType.Battle_LimitedPVE){
			RetryButtons.gameObject.SetActive(true);			
			NGUITools.SetActiveSelf(OneMoreButton.gameObject, OneMoreButtonShow);
			NGUITools.SetActiveSelf(NextFloorButton.gameObject, false);
			
			UILabel label							= OneMoreButton.Find("Label").GetComponent<UILabel>();
			label.text								= RPGMLocalization.instance.Get(0, "STR_BUTTON_PVP_READY");
		}
	}

	/// <summary>
	/// Refreshes the three target fields from PVEManager's current play dungeon.
	/// </summary>
	void CopyDungeonIndex() {
		TargetDungeonIndex = 0;
		TargetDungeonDifficulty = 0;
		TargetFloorIndex = 0;
		
		PVEManager.Instance.GetPlayDungeon(out TargetDungeonIndex, out TargetDungeonDifficulty, out TargetFloorIndex);
	}
	
	/// <summary>
	/// Returns true only when the floor has a ticket cost above zero and a PopupScene exists. In
	/// that case the ticket popup is shown and the caller stops. A cost of zero, or no PopupScene,
	/// returns false and lets the caller start the battle with zero tickets.
	/// </summary>
	bool CheckDungeonTicket() {
		DataDungeon target						= DataDungeon.GetByID(TargetDungeonIndex);
		DataDungeonLevel level					= target.GetLevels(TargetDungeonDifficulty);
		DataDungeonFloor floor					= level.GetFloors(TargetFloorIndex);

		int ticket = floor.GetTicket();
		
		Debug.Log("[" + TargetFloorIndex + "] Ticket : " + ticket);
		if (ticket > 0 && PopupScene.Instance != null) {
			string difficultyFloorString	= PVEManager.Instance.GetDungeonDifficultyFloorString(TargetDungeonIndex, TargetDungeonDifficulty, TargetFloorIndex);
			PopupScene.Instance.ShowTicketPopup(difficultyFloorString, ticket);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The one-more collider is disabled while the start request is made. It is re-enabled only if
	/// StartFirstBattle reports failure.
	/// </summary>
	void GoToDungeon() {
		if (CheckDungeonTicket()) {
			return;
		}
		
		SetOneMoreButton(false);
		if (!PlayerPawn.Instance.StartFirstBattle(TargetDungeonIndex, TargetDungeonDifficulty, TargetFloorIndex, 0, 0)) {
			SetOneMoreButton(true);
		}
	}
	
	/// <summary>
	/// Dungeon and wanted retries set BattleTryType to OneMore. If the deck was modified, they only
	/// send the deck update; otherwise they start right away. A wanted retry uses the target fields
	/// filled earlier by SetupRetryButtons.
	/// </summary>
	void OnOneMoreClick(GameObject go) {
		if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon) {
			PlayerPawn.Instance.BattleTryType = PlayerPawn.eBattleTry_Type.OneMore;
			if (mbDeckModified) {
				PlayerPawn.Instance.SendUpdateBattleDeck();
			} else {
				OnOneMoreBattleStart();
			}
		}
		else if (BattleScene.LastBattleType == EBattleType.Battle_Wanted) {
			PlayerPawn.Instance.BattleTryType = PlayerPawn.eBattleTry_Type.OneMore;
			if (mbDeckModified) {
				PlayerPawn.Instance.SendUpdateBattleDeck();
			} else {
				PlayerPawn.Instance.StartFirstBattleWanted(TargetDungeonIndex, TargetFloorIndex);
			}
		} else if (BattleScene.LastBattleType == EBattleType.Battle_PVP) {
			OnUpdateBattleDeck();
		}
	}
	
	/// <summary>
	/// A dungeon retry re-reads the target and goes through the ticket check. A wanted retry starts
	/// with the stored target fields and no ticket check.
	/// </summary>
	public void OnOneMoreBattleStart() {
		if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon) {
			CopyDungeonIndex();
			
			GoToDungeon();
		}
		else if (BattleScene.LastBattleType == EBattleType.Battle_Wanted) {
			PlayerPawn.Instance.StartFirstBattleWanted(TargetDungeonIndex, TargetFloorIndex);
		}	
	}
	
	/// <summary>
	/// BattleTryType NextFloor is what lets CloseTicketPopup know the floor was advanced.
	/// </summary>
	void OnNextFloorClick(GameObject go) {
		PlayerPawn.Instance.BattleTryType = PlayerPawn.eBattleTry_Type.NextFloor;
		if (mbDeckModified) {
			PlayerPawn.Instance.SendUpdateBattleDeck();
		} else {
			OnNextFloorBattleStart();
		}
	}
	
	/// <summary>
	/// The advanced floor is written to DungeonScene2 and PVEManager before the ticket check. For
	/// example, floor 3 becomes 4 in both stores even if the ticket popup then appears.
	/// </summary>
	public void OnNextFloorBattleStart() {
		CopyDungeonIndex();
		TargetFloorIndex++;
		DungeonScene2.SetStaticFloorIndex(TargetDungeonIndex, TargetDungeonDifficulty, TargetFloorIndex);
		PVEManager.Instance.SetPlayDungeon(TargetDungeonIndex, TargetDungeonDifficulty, TargetFloorIndex);
		
		GoToDungeon();
	}
	
	/// <summary>
	/// Only a next-floor attempt is rolled back: 4 returns to 3 in both stores, and the try type is
	/// reset. A one-more attempt never advanced the floor, so nothing changes for it.
	/// </summary>
	public void CloseTicketPopup() {
		if (PlayerPawn.Instance.BattleTryType == PlayerPawn.eBattleTry_Type.NextFloor) {
			TargetFloorIndex--;
			DungeonScene2.SetStaticFloorIndex(TargetDungeonIndex, TargetDungeonDifficulty, TargetFloorIndex);
			PVEManager.Instance.SetPlayDungeon(TargetDungeonIndex, TargetDungeonDifficulty, TargetFloorIndex);
			PlayerPawn.Instance.BattleTryType = PlayerPawn.eBattleTry_Type.None;
		}
	}
	
	/// <summary>
	/// Below 1200 gives 0, 1200 to 1499 gives 1, 1500 to 1799 gives 2, 1800 to 2099 gives 3, and
	/// 2100 or more gives 4. For example, 1500 gives 2. The result indexes the league string arrays
	/// in SetPVPResultUI.
	/// </summary>
	private static int GetLeagueTypeByRating(int rating) {
		if (rating < 1200) {
			return 0; // Apprentice
		} else if (rating < 1500) {
			return 1; // Expert
		} else if (rating < 1800) {
			return 2; // Elite
		} else if (rating < 2100) {
			return 3; // Epic
		} else {
			return 4; // Legend
		}
	}

	/// <summary>
	/// Open card overlays are closed first. The method then shows win or lose, applies the rating
	/// reward and gold, and activates the league state objects. The received flag and reward data
	/// are reset at the end, after the values were read.
	/// </summary>
	public void SetPVPResultUI()
	{
		if(SceneManager.Instance.CardBack != null && SceneManager.Instance.CardBack.gameObject.activeSelf)
			SceneManager.Instance.CardBack.OnExit();
		if(SceneManager.Instance.ReadOnlyBack != null && SceneManager.Instance.ReadOnlyBack.gameObject.activeSelf)
			SceneManager.Instance.ReadOnlyBack.OnExit();
		
		stPVPReward reward = PlayerPawn.Instance.GetPVPRewardData();

		string	label = string.Empty;

		if (PlayerPawn.Instance.bLastBattlePlayerWin)
			label = RPGMLocalization.instance.Get(0, "STR_DECK_WINS");
		else 
			label = RPGMLocalization.instance.Get(0, "STR_DECK_LOSES");
		PVPResultUIObj.transform.Find("Object/Label_Main").GetComponent<UILabel>().text = label;
		
		int ratingBefore = PlayerPawn.Instance.MyRating;
		PVPResultUIObj.transform.Find("Object/Rating/Label_Rating1").GetComponent<UILabel>().text = PlayerPawn.Instance.MyRating.ToString() + "";
		// The reward is added to the local rating here, after ratingBefore was captured. For
		// example, 1450 plus 60 gives 1510, so the league moves from 1 to 2.
		PlayerPawn.Instance.MyRating += reward.Rating;
		int ratingAfter = PlayerPawn.Instance.MyRating;
		PVPResultUIObj.transform.Find("Object/Rating/Label_Rating2").GetComponent<UILabel>().text = PlayerPawn.Instance.MyRating.ToString() + "";
		PVPResultUIObj.transform.Find("Object/Rating/Label_Rating3").GetComponent<UILabel>().text = reward.Rating.ToString();
		
		// Determine LeagueGrade
		string[] LeagueGradeResultText = 
		{ 
			"STR_LEAGUE_GRADE_APPRENTICE_RESULT", 
			"STR_LEAGUE_GRADE_EXPERT_RESULT", 
			"STR_LEAGUE_GRADE_ELITE_RESULT", 
			"STR_LEAGUE_GRADE_EPIC_RESULT", 
			"STR_LEAGUE_GRADE_LEGEND_RESULT" };
		
		
		int LeagueTypeBefore 	= GetLeagueTypeByRating(ratingBefore);
		int LeagueTypeAfter		= GetLeagueTypeByRating(ratingAfter);
		
		// The first label uses the stored MyLeagueGrade, not the league computed from
		// ratingBefore. Both indexes must stay within 0 to 4.
		PVPResultUIObj.transform.Find("Object/league/Label_league1").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, LeagueGradeResultText[PlayerPawn.Instance.MyLeagueGrade] );
		PVPResultUIObj.transform.Find("Object/league/Label_league2").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, LeagueGradeResultText[LeagueTypeAfter] );
		
		// Reward
		PlayerPawn.Instance.AddGold(reward.Gold);
		SceneManager.Instance.RefreshGameUserInfo();
		SceneManager.Instance.SetLeagueInfo();
		
		// 0 means the league is unchanged, 1 means it went up, and 2 means it went down.
		int LeagueFlag	= (LeagueTypeBefore == LeagueTypeAfter)	? 0 :
						  (LeagueTypeBefore <  LeagueTypeAfter)	? 1 : 2;
		string[] LeagueFlagText = { "00_Now", "01_Up", "02_Down" };
		string[] LeagueTypeText = { "01_Apprentice", "02_Expert", "03_Elite", "04_Epic", "05_Legend" };
		string resultText = string.Empty;
		// The Win or Lose path segment compares the player's side with WinnerSide. It does not use
		// bLastBattlePlayerWin.
		if (BattleSimulator.Instance.GetPlayerTeamSide() == SceneManager.Instance.WinnerSide) {
			resultText = "Win";
		} else {
			resultText = "Lose";
		}
		
		// The 00_Now object for the previous league is always activated, for example
		// Object/State/00_Now/Win/02_Expert. A changed league also activates the Up or Down object
		// under that previous league.
		string gameObjectPath	= string.Format("Object/State/{0}/{1}/{2}", LeagueFlagText[0], resultText, LeagueTypeText[LeagueTypeBefore]);
		PVPResultUIObj.transform.Find(gameObjectPath).gameObject.SetActive(true);
		
		if (LeagueFlag != 0) {
			gameObjectPath	= string.Format("Object/State/{0}/{1}", LeagueFlagText[LeagueFlag], LeagueTypeText[LeagueTypeBefore]);
			PVPResultUIObj.transform.Find(gameObjectPath).gameObject.SetActive(true);
		}
		
		Debug.Log ("SetPVPResultUI(): LeagueType[" + LeagueTypeBefore + "], LeagueFlag[" + LeagueFlag + "]");
		PVPResultUIObj.SetActive(true);
		
		PlayerPawn.Instance.RecvPVPResult = false;
		
		PlayerPawn.Instance.InitPVPRewardData();
	}

	public bool	bShowReviewPopup	= false;
	/// <summary>
	/// The review popup is shown only when the public flag is set.
	/// </summary>
	private void TryToShowReviewPopup(){ 
		if(bShowReviewPopup){ 
			PopupManager.Instance.ShowReviewPopup();
		}
	}
	
	private void AbandonLimitedPVEMode() {
		NetworkManager.RPGMInterface.SendPktLimitedPvEGiveUp();
	}
	
	/// <summary>
	/// The mode is reset and the menu location reserved before the transition, so the main menu is
	/// told to open at the challenge lobby.
	/// </summary>
	private void PutOffLimitedPVEMode() {
		SceneManager.Instance.SetGameModeType(EGameMode_Type.GameMode_Normal);
		PlayerPawn.Instance.ClearLimitedModeCardInfo();
		
		SceneManager.Instance.ReservedMenuLocation = EMainMenuLocation.MainMenu_ChallengeModeLobby;
		SceneTransition.Instance.GotoNextScene(ENextScene.NextScene_MainMenu);
	}
	
	/// <summary>
	/// At three or more failures, the mode reward is requested. Otherwise the deck is sent before
	/// asking to open the next floor. Three matches the life count shown in ShowLimitedPVEFloor.
	/// </summary>
	void OnClickLimitedPVEShowfloor() {
		if (LimitedPVEScene.FailCount >= 3) {
			NetworkManager.RPGMInterface.SendPktLimitedPvEGetModeReward();
		} else {
			PlayerPawn.Instance.SendUpdateBattleDeck();
			NetworkManager.RPGMInterface.SendPktLimitedPvEOpenDungeonFloor();
		}
	}
	
	public void ShowLimitedPVEFloor(PlayerCard inCard) {
		UISprite EnemyCardPortrait = gameObject.transform.Find("challenge_Mode/Obj_Popup/Sprite_Item").gameObject.GetComponent<UISprite>();
		// The atlas is assigned when the coroutine's callback runs, which may be after the popup
		// is already visible.
		StartCoroutine(UITextureManager.Instance.LoadAndGetCardAtlas(inCard.GetCode(), (CardAtlas) => { EnemyCardPortrait.atlas = CardAtlas; }));
		
		UILabel EnemyRankLabel = gameObject.transform.Find("challenge_Mode/Obj_Popup/CardBase/Obj_Level/Label_Level_01Bronze").gameObject.GetComponent<UILabel>();
		// Prepending an empty string turns the level into label text.
		EnemyRankLabel.text = "" + inCard.GetLevel();
		
		UISprite EnemyRandomesSkillIcon = gameObject.transform.Find("challenge_Mode/Obj_Popup/CardBase/Obj_Attribute/Sprite_RandomSkill").gameObject.GetComponent<UISprite>();
		// Skill slot 5 supplies the random skill icon.
		SkillData data = inCard.GetSkillData(5);
		EnemyRandomesSkillIcon.spriteName = Global.GetSkillSpriteName(data, true);
		
		UILabel EnemyFloorLabel = gameObject.transform.Find("challenge_Mode/Obj_Popup/floor/Label1").gameObject.GetComponent<UILabel>();
		// The zero-based floor is shown plus one. For example, Floor 0 displays as 1.
		EnemyFloorLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_Result_LimitedChallengeMode_Text_FloorNumber"), LimitedPVEScene.Floor+1);

		UILabel EnemyLifeLabel = gameObject.transform.Find("challenge_Mode/Obj_Popup/heart/Label_1").gameObject.GetComponent<UILabel>();
		// Remaining lives are 3 minus FailCount. For example, one failure shows 2.
		EnemyLifeLabel.text = "" + (3 - LimitedPVEScene.FailCount);
		
		// The card is kept so OnClickLimitedPVEEnemy can open it later.
		LimitedPVEEnemyCard = inCard;
		
		NGUITools.SetActiveSelf(gameObject.transform.Find("challenge_Mode/Obj_Popup").gameObject, true);
	}
	
	void OnClickStartLimitedPVE() {
		NetworkManager.RPGMInterface.SendPktLimitedPvEDungeonBattle();
	}
	
	public void SetLimitedPVERewardGold(int inGold) {
		UILabel FloorLabel = LimitedPVERewardObj.transform.Find("Label/Label1").gameObject.GetComponent<UILabel>();
		// The end floor here shows Floor without the plus one used in ShowLimitedPVEFloor.
		FloorLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_Result_LimitedChallengeMode_Text_EndFloor"), LimitedPVEScene.Floor);
		
		UILabel RewardGoldLabel = LimitedPVERewardObj.transform.Find("Label/Label3").gameObject.GetComponent<UILabel>();
		RewardGoldLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_Result_LimitedChallengeMode_Text_NormalReward"), 50, LimitedPVEScene.Floor, inGold);
	}
	
	public void ShowLimitedPVEReward() {
		NGUITools.SetActiveSelf(LimitedPVERewardObj, true);
	}
	
	/// <summary>
	/// A zero-based position maps to one-based object names. For example, position 2 finds
	/// CardPark/Sprite03 and CardPark/number_03/Label1.
	/// </summary>
	public void SetLimitedPVERewardPack(int inPosition, int inType, int inCount) {
		UISprite packSprite = LimitedPVERewardObj.transform.Find("CardPark/Sprite0" + (inPosition+1)).GetComponent<UISprite>();
		stShop_ItemData item = ShopManager.Instance.GetCardDataByShopId(inType);
		packSprite.atlas = UITextureManager.Instance.GetShopItemAtlas(item.SpriteName);
		packSprite.spriteName = item.SpriteName;


		UILabel packCount = LimitedPVERewardObj.transform.Find("CardPark/number_0" + (inPosition+1) + "/Label1").GetComponent<UILabel>();
		packCount.text = "X " + inCount;
		
		NGUITools.SetActiveSelf(LimitedPVERewardObj.transform.Find("CardPark/Sprite0" + (inPosition+1)).gameObject, true);
		NGUITools.SetActiveSelf(LimitedPVERewardObj.transform.Find("CardPark/number_0" + (inPosition+1) + "/Label1").gameObject, true);
	}
	
	public void ClearLimitedPVERewardPack() {
		// Hides the four pack slots, positions 0 to 3, that SetLimitedPVERewardPack can fill.
		for (int i=0; i<4; ++i) {
			NGUITools.SetActiveSelf(LimitedPVERewardObj.transform.Find("CardPark/Sprite0" + (i+1)).gameObject, false);
			NGUITools.SetActiveSelf(LimitedPVERewardObj.transform.Find("CardPark/number_0" + (i+1) + "/Label1").gameObject, false);
		}
	}
	
	/// <summary>
	/// The local mode and limited info are cleared before the close packet is sent.
	/// </summary>
	private void OnClickLeaveLimitedPVE() {
		SceneManager.Instance.SetGameModeType(EGameMode_Type.GameMode_Normal);
		PlayerPawn.Instance.ClearLimitedModeInfo();
		NetworkManager.RPGMInterface.SendPktLimitedPvECloseMode();
	}
	
	private void OnClickLimitedPVEEnemy() {
		SceneManager.Instance.OnCardClickLimitedPVE(LimitedPVEEnemyCard);
	}
}
