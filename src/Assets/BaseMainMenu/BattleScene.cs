/*
 * Runs the battle scene's screen and keeps state that lasts across battles. The static fields hold
 * the last battle type and the winner of each PVP round, and they keep their values when the scene
 * reloads. Each time the scene is enabled, it sets the help and scene status and fills the gold,
 * rune and ticket labels. Every frame, it ends the loading screen once that is allowed, and it
 * starts the simulator once when the simulator is waiting or has ended. The close button may open
 * a popup, and confirming it aborts the battle and returns to the main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleScene : MonoBehaviour {
	 
    private static EBattleType mLastBattleType;
    private static int mPVPBattleIndex = 0;
    /// <summary>
    /// Winner of each PVP round, with three slots; these are cleared to ETEAMSIDE_NONE by
    /// ResetPVPBattleWinner.
    /// </summary>
    private static ETEAM_SIDE[] mPVPBattleWinner = new ETEAM_SIDE[3];

    public static EBattleType LastBattleType { 
        get { return mLastBattleType; }
        set { mLastBattleType = value; }
    }

    public static int PVPBattleIndex { 
        get { return mPVPBattleIndex; }
        set { mPVPBattleIndex = value; }
    }

    public static void SetPVPBattleWinner(ETEAM_SIDE team) {
        // Stores the winner in the slot given by PVPBattleIndex, so the index must be set before
        // calling.
        SetPVPBattleWinner(mPVPBattleIndex, team);
    }
    public static void SetPVPBattleWinner(int battleIndex, ETEAM_SIDE team) {
        // An index of 3 or higher is ignored here and reads back as ETEAMSIDE_NONE from
        // GetPVPBattleWinner.
        if (battleIndex < mPVPBattleWinner.Length) { mPVPBattleWinner[battleIndex] = team; }
    }
    public static ETEAM_SIDE GetPVPBattleWinner(int battleIndex) {
        return (battleIndex < mPVPBattleWinner.Length) ? mPVPBattleWinner[battleIndex] : ETEAM_SIDE.ETEAMSIDE_NONE;
    }
    public static void ResetPVPBattleWinner() {
        for (int i = 0; i < mPVPBattleWinner.Length; ++i) { mPVPBattleWinner[i] = ETEAM_SIDE.ETEAMSIDE_NONE; }
    }

	UILabel label;
	UISprite sprite;
	UISlider slider;
	public UILabel GoldLabel;
	public UILabel RuneLabel;
    public UILabel TicketLabel;
    public UILabel TicketMax;
	
	/// <summary>
	/// Set when the application quits, because Unity also calls OnDisable during shutdown, and the
	/// help-scene call is skipped then.
	/// </summary>
	private bool isShuttingDown;
	
	void OnEnable(){
		SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_BATTLE);
		PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_BATTLE);
		
		RefreshGoldRuneInfo();
	}
	
	void OnApplicationQuit(){
		isShuttingDown = true;
	}
	
	void OnDisable(){
		if (!isShuttingDown && SceneManager.Instance.HelpSceneObj)
			SceneManager.Instance.HelpSceneObj.GetComponent<HelpScene>().DisableCurrentHelpStatus();
	}
	
	
	public void RefreshGoldRuneInfo()
	{		
		if(GoldLabel){
			GoldLabel.text = 
				string.Format("{0}",  PlayerPawn.Instance.MyGold);
		}
		
		if( RuneLabel){	
			RuneLabel.text =
				string.Format("{0}", PlayerPawn.Instance.MyRune);
		}

        if (null != TicketLabel) {
            TicketLabel.text = string.Format("{0}", PlayerPawn.Instance.MyNormalTicketCount);           
        }
		if( null != TicketMax){
			// TicketMax is shown only at 100 tickets or more: a count of 99 hides it and 100 shows
			// it.
			if (100 <= PlayerPawn.Instance.MyNormalTicketCount)
				TicketMax.gameObject.SetActive(true);
			else
				TicketMax.gameObject.SetActive(false);
		} 
    }
    /// <summary>
    /// Latches after the first start, so StartSimulator runs at most once for this component.
    /// </summary>
    private bool bStartSimulator = false;
	void Awake() {
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		// Ends the loading screen each frame for as long as SceneTransition reports that it
		// should.
		if (SceneTransition.ShouldEndLoadingScene())
			SceneTransition.Instance.EndLoadingScene();

		
		//게임 실행.
		if(!bStartSimulator)
		{
			if(BattleSimulator.Instance.GetBattleStatus() == EBATTLE_STATUS.EBTLSTATUS_WAIT || 
				BattleSimulator.Instance.GetBattleStatus() == EBATTLE_STATUS.EBTLSTATUS_END)
			{
				BattleSimulator.Instance.StartSimulator();
				bStartSimulator = true;
			}
		}
	}
	
	void OnBackButtonClick() {
		Debug.Log("OnBackButtonClick");
		Application.LoadLevel("MainScene");
	}
		
	void OnBlueSlot1(){
		CardClick();
	}
	
	void OnBlueSlot2(){
		CardClick();
	}
	
	void OnBlueSlot3(){
		CardClick();
	}
	
	void OnBlueSlot4(){
		CardClick();
	}
	
	void OnBlueSlot5(){
		CardClick();
	}
	
	void CardClick() {		
		Debug.Log("CardClick");
	}
	
	public void OnTestClick9()
	{
		Debug.Log("OnTestClick9()");
	}

	public void OnSkillPopupClick(UIBattleCardSlot cardslot)
	{			
		PlayerCard data = cardslot.GetCardData();
		if(data == null){
			Debug.Log("OnSkillPopupClick() -> CardData is Empty");
			return;
		}
	}

    /// <summary>
    /// After a one-second delay, clears the simulator and recorder data. A lost dungeon closes its
    /// floor, while a wanted battle always sends its close packet. Other battle types leave
    /// ReservedMenuLocation unchanged before the move to the main menu.
    /// </summary>
    IEnumerator DoAbortBattle() {
        yield return new WaitForSeconds(1.0f);
        BattleSimulator.Instance.ClearData();
        BattleRecorder.Instance.ClearData();

        if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon && !PlayerPawn.Instance.bLastBattlePlayerWin) {
            NetworkManager.RPGMInterface.SendCloseDungeonFloor();
        }

        if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon)
            SceneManager.Instance.ReservedMenuLocation = EMainMenuLocation.MainMenu_Dungeon2;
        else if (BattleScene.LastBattleType == EBattleType.Battle_Wanted) 
        {								
            SceneManager.Instance.ReservedMenuLocation = EMainMenuLocation.MainMenu_Wanted;							
            NetworkManager.RPGMInterface.SendPktCloseWantedDungeonFloor();										
        }

        SceneTransition.Instance.GotoNextScene(ENextScene.NextScene_MainMenu);
    }

    /// <summary>
    /// Set on the first abort and never cleared, so repeated OK clicks start the coroutine only
    /// once.
    /// </summary>
    bool bAborting = false;
    void AbortBattle() {
        if (bAborting == false) 
            StartCoroutine(DoAbortBattle());
        bAborting = true;
    }

    void OnClickCloseBattleScene() {

        // Depends on the enum order: every status up to and including EBTLSTATUS_INBATTLE blocks
        // closing.
        if (BattleSimulator.Instance.GetBattleStatus() <= EBATTLE_STATUS.EBTLSTATUS_INBATTLE)
            return;

        if (mLastBattleType == EBattleType.Battle_PVP) {
            string msg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_CANNOT_EXIT_BATTLE");
            string title = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT");
            // A PVP battle cannot be left, so this popup has only a cancel button and no
            // callbacks.
            PopupManager.Instance.PushPopupDialog(msg, title, PopupData.MESSAGE_TYPE.CANCEL, null, null, -250.0f);
        }
        else if (mLastBattleType == EBattleType.Battle_LimitedPVE) {
            // A limited PVE battle ignores the close request without showing a popup.
            return;
        }
        else {
            PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_ABORT_BATTLE", "STR_POPUP_TITL_CONFIRM", PopupData.MESSAGE_TYPE.OKCANCEL,
                this.AbortBattle, null);
        }    
    }        
}
