/*
 * Keeps one persistent SceneManager component that outlives scene loads and links game code to the
 * current scene's SceneInstance. Most properties and methods reach through the SceneInstance
 * registered with SetSceneInstance; the accessors return null and the setters do nothing while
 * none is registered. Menu navigation works by finding named children under "Triggers" and either
 * sending them OnClick or activating them, at once or after a coroutine delay. A stack of menu
 * locations lets PopMenuLocation walk back to earlier screens. The class also loads audio clips
 * from asset bundles or Resources and plays them on the scene's theme and effect sources according
 * to the player's options, and fills main-menu labels, card badges and popups from PlayerPawn
 * data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneManager : MonoBehaviour
{
    /// <summary>
    /// Cached singleton reference. Instance fills it on first use, and OnApplicationQuit clears it.
    /// </summary>
    private static SceneManager _instance = null;
    /// <summary>
    /// Side that won the last battle. Only the WinnerSide property reads or writes it.
    /// </summary>
    private ETEAM_SIDE WinTeam;
    private int DailyBonusTicketCount = 0;
    private int DailyJokerType = 0;
    private int DailyJokerCount = 0;
    /// <summary>
    /// Reward type and count for the day at rewardIndex, captured by SetOneDayEventPopup while it
    /// fills the bonus rows.
    /// </summary>
    private int OneDayBonusType = 0;
    private int OneDayBonusCount = 0;

    /// <summary>
    /// These clips start null and are filled by LoadingAudioFiles. The play methods test a clip for
    /// null before using it, so a clip that did not load is skipped instead of played.
    /// </summary>
    private AudioClip ACMainTheme = null;
    private AudioClip ACShopTheme = null;
    private AudioClip ACPVETheme = null;
    private AudioClip ACPVPTheme = null;
    private AudioClip ACAttrTrue = null;
    private AudioClip ACAttrFire = null;
    private AudioClip ACAttrCold = null;
    private AudioClip ACAttrHoly = null;
    private AudioClip ACAttrDark = null;
    private AudioClip ACAttrArcane = null;
    private AudioClip ACAttrNature = null;
    private AudioClip ACCharacteristic = null;
    private AudioClip ACCardScroll = null;
    private AudioClip ACCardStatUp = null;
    private AudioClip ACEquipItem = null;
    private AudioClip ACSkillUp = null;
    private AudioClip ACGetCard1 = null;
    private AudioClip ACGetCard2 = null;
    private AudioClip ACGetCard3 = null;
    private AudioClip ACGetCard4 = null;
    private AudioClip ACCardPopUp = null;
    private AudioClip ACGetRune = null;
    private AudioClip ACLevelUp = null;
    private AudioClip ACWin = null;
    private AudioClip ACLose = null;
    private AudioClip ACBattleTheme1x = null;
    private AudioClip ACBattleTheme2x = null;
    private AudioClip ACBattleStart = null;

    // 음원 로딩
    public bool bLoadAudioComplete = false;

    /// <summary>
    /// Stack of menu locations to return to. PushMenuLocation appends to the end, PopMenuLocation
    /// removes and reopens the last entry, and ClearMenuLocation empties it.
    /// </summary>
    private List<EMainMenuLocation> mMenuLocationStack = new List<EMainMenuLocation>();
    /// <summary>
    /// Menu to open after control returns to the main menu. ProcessReservedMenuLocation acts on it
    /// once and then resets it to MainMenu_None.
    /// </summary>
    private EMainMenuLocation mReservedMenuLocation;
    /// <summary>
    /// PopMenuLocation resets this to MainMenu_None when the stack is empty.
    /// </summary>
    private EMainMenuLocation mLastMenuLocation;

    /// <summary>
    /// Per-scene object that holds the camera, scene components, UI labels, panels and audio
    /// sources. Nearly every accessor and method here goes through it, so it must be registered
    /// with SetSceneInstance before most calls.
    /// </summary>
    private SceneInstance mSceneInstance = null;
    /// <summary>
    /// Realtime of the last Escape press that opened the exit popup. It starts at 0, which Update
    /// uses as the reference for the first press.
    /// </summary>
    private float EscapeBtnTimer = 0.0f;

    public static int NoticeDelayMonth = 0;
    public static int NoticeDelayDay = 0;

    /// <summary>
    /// Screen size, captured once in Awake. This class does not refresh it later.
    /// </summary>
    public static float GameScreenWidth;
    public static float GameScreenHeight;

    /// <summary>
    /// Static, so the mode is shared by every reference to the class. Start, AbandonChallengeMode
    /// and PutOffChallengeMode reset it to GameMode_Normal.
    /// </summary>
    private static EGameMode_Type mGameModeType;

    /// <summary>
    /// Each scene accessor below forwards to the SceneInstance member of the same name, or returns
    /// null while no SceneInstance is set. Callers therefore get null both before registration and
    /// when the current scene lacks that component.
    /// </summary>
    public Camera ViewCamera
    {
        get { return (mSceneInstance != null) ? mSceneInstance.ViewCamera : null; }
    }

    public DeckEditScene DeckScene
    {
        get { return (mSceneInstance != null) ? mSceneInstance.DeckScene : null; }
    }

    public DeckSelectScene DeckSelectScene
    {
        get { return (mSceneInstance != null) ? mSceneInstance.DeckSelectScene : null; }
    }

    public ShopScene ShopScene
    {
        get { return (mSceneInstance != null) ? mSceneInstance.ShopScene : null; }
    }

    public DungeonScene1 DungeonScene1
    {
        get { return (mSceneInstance != null) ? mSceneInstance.DungeonScene1: null; }
    }

    public DungeonScene2 DungeonScene2
    {
        get { return (mSceneInstance != null) ? mSceneInstance.DungeonScene2 : null; }
    }

    public RankingScene RankingScene
    {
        get { return (mSceneInstance != null) ? mSceneInstance.RankingScene : null; }
    }

    public QuestScene questScene
    {
        get { return (mSceneInstance != null) ? mSceneInstance.questScene : null; }
    }

    public ResultScene resultScene
    {
        get { return (mSceneInstance != null) ? mSceneInstance.resultScene : null; }
    }

    public BattleScene battleScene
    {
        get { return (mSceneInstance != null) ? mSceneInstance.battleScene : null; }
    }

    public FriendScene FriendScene
    {
        get { return (mSceneInstance != null) ? mSceneInstance.FriendScene : null; }
    }

    public BasicBack BasicBackScene
    {
        get { return (mSceneInstance != null) ? mSceneInstance.BasicBackScene : null; }
    }

    public LimitedPVEScene LimitedPVEScene
    {
        get { return (mSceneInstance != null) ? mSceneInstance.LimitedPVEScene : null; }
    }
	
    /// <summary>
    /// Currency and ticket labels that SetGold, SetRune and RefreshGameUserInfo write to.
    /// </summary>
    public UILabel GoldLabel
    {
        get { return (mSceneInstance != null) ? mSceneInstance.GoldLabel : null; }
    }

    public UILabel RuneLabel
    {
        get { return (mSceneInstance != null) ? mSceneInstance.RuneLabel : null; }
    }

    public UILabel TicketLabel
    {
        get { return (mSceneInstance != null) ? mSceneInstance.TicketLabel : null; }
    }

    public UILabel TicketMax
    {
        get { return (mSceneInstance != null) ? mSceneInstance.TicketMax : null; }
    }

	/// <summary>
	/// The three card detail panels are cached on the SceneInstance. OnCardClick finds a panel by
	/// tag when the cache is empty and stores it back through these setters, which discard the
	/// value while no SceneInstance is set.
	/// </summary>
	public CardBackPanel CardBack
	{
		get { return (mSceneInstance != null) ? mSceneInstance.CardBack : null; }
		set 
		{
			if(mSceneInstance != null)
				mSceneInstance.CardBack = value;
		}
	}
	
	public CardBackPanel JokerBack
	{
		get { return (mSceneInstance != null) ? mSceneInstance.JokerBack : null; }
		set 
		{
			if(mSceneInstance != null)
				mSceneInstance.JokerBack = value;
		}
	}
	
	public CardBackPanel ReadOnlyBack
	{
		get { return (mSceneInstance != null) ? mSceneInstance.ReadOnlyBack : null; }
		set 
		{
			if(mSceneInstance != null)
				mSceneInstance.ReadOnlyBack = value;
		}
	}

    /// <summary>
    /// Parent of the card effect children that PlayCardEffect turns on by name.
    /// </summary>
    public GameObject CardEffectObj
    {
        get { return (mSceneInstance != null) ? mSceneInstance.CardEffectObj : null; }
    }

    /// <summary>
    /// Loading spinner root that OnLoadingPopup activates and OffLoadingPopup hides through its
    /// 00_DisableAll child.
    /// </summary>
    public GameObject LoadingPopupObj
    {
        get { return (mSceneInstance != null) ? mSceneInstance.LoadingPopupObj : null; }
    }

    /// <summary>
    /// Lazy lookup. On first access it searches the scene for the ChattingScene tag, takes the
    /// Anchor/Window child and caches it on the SceneInstance through the setter, so later reads
    /// skip the search.
    /// </summary>
    public GameObject ChattingSceneObj
    {
        get
        {
            if (mSceneInstance != null)
            {
                if (mSceneInstance.ChattingSceneObj == null)
                {
                    ChattingSceneObj = GameObject.FindWithTag("ChattingScene").transform.Find("Anchor/Window").gameObject;
                }
                return mSceneInstance.ChattingSceneObj;
            }
            return null;
        }
        set
        {
            if (mSceneInstance != null)
                mSceneInstance.ChattingSceneObj = value;
        }

    }

    /// <summary>
    /// Same lazy pattern as ChattingSceneObj, but it caches the tagged HelpScene object itself.
    /// </summary>
    public GameObject HelpSceneObj
    {
        get
        {
            if (mSceneInstance != null)
            {
                if (mSceneInstance.HelpSceneObj == null)
                {
                    HelpSceneObj = GameObject.FindWithTag("HelpScene").gameObject;
                }
                return mSceneInstance.HelpSceneObj;
            }
            return null;
        }
        set
        {
            if (mSceneInstance != null)
                mSceneInstance.HelpSceneObj = value;
        }
    }

	/// <summary>
	/// Top bar object used by SetMainUserInfo, SetLeagueInfo, SetLastDungeonInfo and
	/// SetPlayDeckImage, each of which returns early when it is null.
	/// </summary>
	public GameObject MainTopUIObj
	{
		get { return (mSceneInstance != null) ? mSceneInstance.MainTopUIObj : null; }
	}

    public ETEAM_SIDE WinnerSide
    {
        get
        {
            return WinTeam;
        }
        set
        {
            WinTeam = value;
        }
    }

    /// <summary>
    /// Callers set this before returning to the main menu; ProcessReservedMenuLocation reads it.
    /// </summary>
    public EMainMenuLocation ReservedMenuLocation
    {
        get 
        { 
            return mReservedMenuLocation; 
        }
        set
        {
            mReservedMenuLocation = value;
        }
    }

    /// <summary>
    /// Last visited menu. PopMenuLocation clears it when there is nothing left to go back to.
    /// </summary>
    public EMainMenuLocation LastMenuLocation
    {
        get
        {
            return mLastMenuLocation;
        }
        set
        {
            mLastMenuLocation = value;
        }
    }

    /// <summary>
    /// Read-only static view of the mode written by SetGameModeType.
    /// </summary>
    public static EGameMode_Type GameModeType
    {
        get { return mGameModeType; }
    }

	/// <summary>
	/// Returns the cached instance. If the cache is empty, it looks for an existing SceneManager in
	/// the loaded scenes, and if none exists it creates a GameObject named SceneManager with the
	/// component attached. The search and creation run only while the cache is null.
	/// </summary>
	public static SceneManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(SceneManager)) as SceneManager;
				if (_instance == null)
				{
					_instance = new GameObject("SceneManager", typeof(SceneManager)).GetComponent<SceneManager>();
				}
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Method form of Instance that returns the same object.
	/// </summary>
	public static SceneManager GetInstance()
	{
		return Instance;
	}	
	
	/// <summary>
	/// Drops the static reference when the application quits, so the field no longer points at this
	/// component.
	/// </summary>
	void OnApplicationQuit ()
	{
		_instance = null;
	}
	
	/// <summary>
	/// Keeps this object alive across scene loads and records the screen width and height at
	/// startup.
	/// </summary>
	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		GameScreenWidth = Screen.width;
		GameScreenHeight = Screen.height;
	}

    // Use this for initialization
    void Start()
    {
        // Normal mode is set once, when this component starts.
        mGameModeType = EGameMode_Type.GameMode_Normal;
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Back handling runs only on Android, where the hardware back key arrives as
        // KeyCode.Escape.
        if (Application.platform == RuntimePlatform.Android)
        {
            // A press more than 2 seconds after the last popup opens the exit popup and restarts
            // the window; a press within 2 seconds quits. Example: a press at 10.0 s opens the
            // popup, a press at 11.5 s quits, and a press at 12.5 s would open the popup again.
            // Because the timer starts at 0, a press in the first 2 seconds after startup quits at
            // once.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // 한 번 더 누르면 종료하기
                if (Time.realtimeSinceStartup - EscapeBtnTimer > 2.0f)
                {
                    PopupScene.Instance.OpenBackToExitPopup();
                    EscapeBtnTimer = Time.realtimeSinceStartup;
                }
                else
                {
                    Application.Quit();
                }
            }
        }
	}

    /// <summary>
    /// Opens the menu reserved in mReservedMenuLocation and then clears the reservation so it runs
    /// only once. For the Dungeon2 and Wanted entries it first pushes Dungeon1 on the location
    /// stack, so a later PopMenuLocation returns there. It then sets the dungeon type and opens
    /// Dungeon2 through its trigger.
    /// </summary>
    public void ProcessReservedMenuLocation()
    {
        if (mReservedMenuLocation != EMainMenuLocation.MainMenu_None)
        {
            switch (mReservedMenuLocation)
            {
                case EMainMenuLocation.MainMenu_Dungeon2:
                    // A win in the last battle advances the static floor index before the dungeon
                    // screen reopens. A loss keeps the same floor.
                    if (PlayerPawn.Instance.bLastBattlePlayerWin == true)
                    {
                        global::DungeonScene2.AdvanceStaticFloorIndex();
                    }
                    PushMenuLocation(EMainMenuLocation.MainMenu_Dungeon1, EMainMenuLocation.MainMenu_Dungeon2);
                    // The dungeon type is set before the Dungeon2 trigger fires: EDT_MONSTER here
                    // and EDT_WANTED in the Wanted case, while both open the same Dungeon2
                    // trigger.
                    DungeonScene1.DungeonType = EDUNGEON_TYPE.EDT_MONSTER;
                    TriggerMenu_Dungeon2();
                    break;
                case EMainMenuLocation.MainMenu_Quest:
                    TriggerMenu_Quest();
                    break;
                case EMainMenuLocation.MainMenu_Ranking:
                    TriggerMenu_Ranking();
                    break;
                case EMainMenuLocation.MainMenu_Wanted:
                    PushMenuLocation(EMainMenuLocation.MainMenu_Dungeon1, EMainMenuLocation.MainMenu_Dungeon2);
                    DungeonScene1.DungeonType = EDUNGEON_TYPE.EDT_WANTED;
                    TriggerMenu_Dungeon2();
                    break;
                case EMainMenuLocation.MainMenu_ChallengeModeLobby:
                    TriggerMenu_ChallengeMode();
                    break;
                case EMainMenuLocation.MainMenu_Shop:
                    TriggerMenu_Shop();
                    break;
            }
            // Cleared after every switch, including values with no case, so an unhandled
            // reservation is dropped rather than retried.
            mReservedMenuLocation = EMainMenuLocation.MainMenu_None;
        }
    }

	/// <summary>
	/// Registers the current scene's object. Every scene accessor and most methods read it from
	/// here on.
	/// </summary>
	public void SetSceneInstance(SceneInstance sceneInst)
    {
		mSceneInstance = sceneInst;
	}

    public SceneInstance GetSceneInstance()
    {
        return mSceneInstance;
    }

    /// <summary>
    /// Infers the current screen from which scene components exist, checking DeckScene, then
    /// resultScene, then battleScene. If several exist, the first match wins; if none exist, or no
    /// SceneInstance is set, the result is RPGM_Unknown.
    /// </summary>
    public ERPGMUnityScene GetCurrentRPGMScene()
    {
        if(DeckScene != null)
        {
            return ERPGMUnityScene.RPGM_MainMenu;
        }
        else if(resultScene != null)
        {
            return ERPGMUnityScene.RPGM_Result;
        }
        else if(battleScene != null)
        {
            return ERPGMUnityScene.RPGM_Battle;
        }
        return ERPGMUnityScene.RPGM_Unknown;
    }

    public void SetGameModeType(EGameMode_Type inType)
    {
        mGameModeType = inType;
    }

    public EGameMode_Type GetGameModeType()
    {
        return mGameModeType;
    }

    /// <summary>
    /// Each trigger helper finds a named child under Triggers on the SceneInstance and either sends
    /// it OnClick or activates its GameObject. A missing child is ignored, but mSceneInstance
    /// itself must be set.
    /// </summary>
    private void TriggerMenu_Dungeon1()
    {
        if (mSceneInstance.transform.Find("Triggers/Trigger_Dungeon1") != null)
        {
            // SendMessage calls OnClick on the components of that object that define it, as if the
            // trigger had been clicked.
            mSceneInstance.transform.Find("Triggers/Trigger_Dungeon1").SendMessage("OnClick");
        }
    }
    public void TriggerMenu_Dungeon2()
    {
        if (mSceneInstance.transform.Find("Triggers/Trigger_Dungeon2") != null)
        {
            mSceneInstance.transform.Find("Triggers/Trigger_Dungeon2").SendMessage("OnClick");
        }
    }
    private void TriggerMenu_Ranking()
    {
        if (mSceneInstance.transform.Find("Triggers/Trigger_Ranking") != null)
        {
            // The Ranking, Shop, Quest and ChallengeMode triggers are opened by activating the
            // object instead of sending OnClick.
            mSceneInstance.transform.Find("Triggers/Trigger_Ranking").gameObject.SetActive(true);
        }
    }
    public void TriggerMenu_Shop()
    {
        if (mSceneInstance.transform.Find("Triggers/Trigger_Shop") != null)
        {
            mSceneInstance.transform.Find("Triggers/Trigger_Shop").gameObject.SetActive(true);
        }
    }
    public void TriggerMenu_Quest()
    {
        if (mSceneInstance.transform.Find("Triggers/Trigger_Quest") != null)
        {
            mSceneInstance.transform.Find("Triggers/Trigger_Quest").gameObject.SetActive(true);
        }
    }
    public void TriggerMenu_ChallengeMode()
    {
        Transform tr = mSceneInstance.transform.Find("Triggers/Trigger_ChallengeMode");
        if(null != tr)
        {
            tr.gameObject.SetActive(true);
        }
    }

    public void TriggerMenu_Close()
    {
        if (mSceneInstance.transform.Find("Triggers/Trigger_CloseMenu") != null)
        {
            mSceneInstance.transform.Find("Triggers/Trigger_CloseMenu").SendMessage("OnClick");
        }
    }

    public void TriggerMenu_Off_MainPanel()
    {
        Transform tr = mSceneInstance.transform.Find("Triggers/Trigger_Off_MainPanel");
        if(null != tr)
        {
            tr.gameObject.SetActive(true);
        }
    }

    public void TriggerMenu_Enter_Dungeon()
    {
        Transform tr = mSceneInstance.transform.Find("Triggers/Trigger_Enter_Dungeon");
        if(null != tr)
        {
            tr.gameObject.SetActive(true);
        }
    }

    public void TriggerMenu_Enter_Wanted()
    {
        Transform tr = mSceneInstance.transform.Find("Triggers/Trigger_Enter_Wanted");
        if(null != tr)
        {
            tr.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Each delayed variant waits the given seconds on this component's coroutine and then calls
    /// the immediate version. Unity stops the coroutine if this object is deactivated or destroyed
    /// first.
    /// </summary>
    private IEnumerator TriggerMenu_Dungeon1_Delayed(float delay)
    {
        yield return new WaitForSeconds(delay);
        TriggerMenu_Dungeon1();
    }

    /// <summary>
    /// Public overload with a delay; the overload without arguments stays private.
    /// </summary>
    public void TriggerMenu_Dungeon1(float delay)
    {
        StartCoroutine(TriggerMenu_Dungeon1_Delayed(delay));
    }


    private IEnumerator TriggerMenu_Dungeon2_Delayed(float delay)
    {
        yield return new WaitForSeconds(delay);
        TriggerMenu_Dungeon2();
    }

    public void TriggerMenu_Dungeon2(float delay)
    {
        StartCoroutine(TriggerMenu_Dungeon2_Delayed(delay));
    }

    private IEnumerator TriggerMenu_Quest_Delayed(float delay)
    {
        yield return new WaitForSeconds(delay);
        TriggerMenu_Quest();
    }

    public void TriggerMenu_Quest(float delay)
    {
        StartCoroutine(TriggerMenu_Quest_Delayed(delay));
    }

    private IEnumerator TriggerMenu_ChallengeMode_Delayed(float delay)
    {
        yield return new WaitForSeconds(delay);
        TriggerMenu_ChallengeMode();
    }

    public void TriggerMenu_ChallengeMode(float delay)
    {
        StartCoroutine(TriggerMenu_ChallengeMode_Delayed(delay));
    }

    private IEnumerator TriggerMenu_Ranking_Delayed(float delay)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("TriggerMenu_Ranking_Delayed");
        TriggerMenu_Ranking();
    }

    public void TriggerMenu_Ranking(float delay)
    {
        StartCoroutine(TriggerMenu_Ranking_Delayed(delay));
    }

    private IEnumerator TriggerMenu_Shop_Delayed(float delay)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("TriggerMenu_Shop_Delayed");
        TriggerMenu_Shop();
    }

    public void TriggerMenu_Shop(float delay)
    {
        StartCoroutine(TriggerMenu_Shop_Delayed(delay));
    }

    private IEnumerator TriggerMenu_Enter_Dungeon_Delayed(float delay)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("TriggerMenu_Enter_Dungeon_Delayed");
        TriggerMenu_Enter_Dungeon();
    }

    public void TriggerMenu_Enter_Dungeon(float delay)
    {
        StartCoroutine(TriggerMenu_Enter_Dungeon_Delayed(delay));
    }

    private IEnumerator TriggerMenu_Enter_Wanted_Delayed(float delay)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("TriggerMenu_Enter_Wanted_Delayed");
        TriggerMenu_Enter_Wanted();
    }

    public void TriggerMenu_Enter_Wanted(float delay)
    {
        StartCoroutine(TriggerMenu_Enter_Wanted_Delayed(delay));
    }

    /// <summary>
    /// Unlike the other delayed helpers, this coroutine is returned to the caller, who must start
    /// it. After the delay it activates ControllTower/Off_MainPanel under the BasicBack scene.
    /// </summary>
    public IEnumerator Close_BasicBack_Delayed(float delay)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("TriggerMenu_Close_Delayed");
        mSceneInstance.BasicBackScene.transform.Find("ControllTower/Off_MainPanel").gameObject.SetActive(true);
    }

    /// <summary>
    /// Only current is stored, so PopMenuLocation later reopens current; next appears only in the
    /// log line.
    /// </summary>
    public void PushMenuLocation(EMainMenuLocation current, EMainMenuLocation next)
    {
        Debug.Log ("PushMenuLocation: " + current + ", next: " + next);
        mMenuLocationStack.Add(current);
    }

    /// <summary>
    /// Removes the most recently pushed location and reopens it after a short delay. An empty stack
    /// means there is nothing to go back to, so the player is marked as back on the main menu.
    /// </summary>
    public void PopMenuLocation()
    {
        if (mMenuLocationStack.Count > 0)
        {
            int index = mMenuLocationStack.Count - 1;
            EMainMenuLocation next = mMenuLocationStack[index];
            mMenuLocationStack.RemoveAt(index);

            switch (next)
            {
                case EMainMenuLocation.MainMenu_Dungeon1:
                    {
                        // Each reopen case activates DelayControll/ClickDelay_30 and then fires
                        // the matching trigger 0.15 seconds later through its delayed coroutine.
                        Instance.GetSceneInstance().transform.Find("DelayControll/ClickDelay_30").gameObject.SetActive(true); 
                        StartCoroutine(TriggerMenu_Dungeon1_Delayed(0.15f));
                    }
                    break;
                case EMainMenuLocation.MainMenu_Dungeon2:
                    {
                        Instance.GetSceneInstance().transform.Find("DelayControll/ClickDelay_30").gameObject.SetActive(true); 
                        StartCoroutine(TriggerMenu_Dungeon2_Delayed(0.15f));
                    }
                    break;
                case EMainMenuLocation.MainMenu_Ranking:
                    {
                        Instance.GetSceneInstance().transform.Find("DelayControll/ClickDelay_30").gameObject.SetActive(true); 
                        StartCoroutine(TriggerMenu_Ranking_Delayed(0.15f));
                    }
                    break;
                case EMainMenuLocation.MainMenu_Quest:
                    {
                        Instance.GetSceneInstance().transform.Find("DelayControll/ClickDelay_30").gameObject.SetActive(true); 
                        StartCoroutine(TriggerMenu_Quest_Delayed(0.15f));
                    }
                    break;
                // Popping the challenge lobby does not reopen it directly. It opens a popup whose
                // two callbacks are AbandonChallengeMode and PutOffChallengeMode.
                case EMainMenuLocation.MainMenu_ChallengeModeLobby:
                    {
                        PopupScene.Instance.OpenLimitedChallengeModeCancelPopup(AbandonChallengeMode, PutOffChallengeMode, false);
                    }
                    break;
            }
        }
        else
        {
            // With the stack empty, the last location is cleared and both PlayerPawn's scene and
            // the help status are switched to the main menu.
            Instance.LastMenuLocation = EMainMenuLocation.MainMenu_None;
            PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_MAINMENU);
            Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_MAIN);
        }
    }

    /// <summary>
    /// Both challenge-mode exits activate the click delay, reopen the challenge trigger after 0.15
    /// seconds, return to normal mode and clear the limited-mode cards. Abandoning also pushes a
    /// receiving-data notice and sends the give-up packet to the server.
    /// </summary>
    void AbandonChallengeMode()
    {
        GetSceneInstance().transform.Find("DelayControll/ClickDelay_30").gameObject.SetActive(true);
        StartCoroutine(TriggerMenu_ChallengeMode_Delayed(0.15f));
        NetworkManager.RPGMInterface.PushNetworkNotice("STR_POPUP_MSG_RECEIVING_DATA");
        NetworkManager.RPGMInterface.SendPktLimitedPvEGiveUp();
        SetGameModeType(EGameMode_Type.GameMode_Normal);
        PlayerPawn.Instance.ClearLimitedModeCardInfo();
    }

    /// <summary>
    /// Leaves limited mode locally only; no packet is sent, unlike AbandonChallengeMode.
    /// </summary>
    void PutOffChallengeMode()
    {
        GetSceneInstance().transform.Find("DelayControll/ClickDelay_30").gameObject.SetActive(true);
        StartCoroutine(TriggerMenu_ChallengeMode_Delayed(0.15f));
        SetGameModeType(EGameMode_Type.GameMode_Normal);
        PlayerPawn.Instance.ClearLimitedModeCardInfo();
    }

    // 메뉴뎁스 리셋
    public void ClearMenuLocation()
    {
        mMenuLocationStack.Clear();
    }

    /// <summary>
    /// Writes the value as plain digits with no separators, so 1234567 shows as "1234567".
    /// GoldLabel must exist here, whereas RefreshGameUserInfo checks for null.
    /// </summary>
    public void SetGold(long gold)
    {
        GoldLabel.text = string.Format("{0}", gold);
    }

    public void SetRune(long rune)
    {
        RuneLabel.text = string.Format("{0}", rune);
    }
	
	/// <summary>
	/// Copies gold, rune and normal ticket counts from PlayerPawn into whichever labels exist in
	/// the current scene. During battle it also lets the battle scene refresh its own gold and rune
	/// display.
	/// </summary>
	public void RefreshGameUserInfo()
	{
        if(GoldLabel != null)
        {
		    GoldLabel.text = PlayerPawn.Instance.MyGold.ToString();
        }

        if(RuneLabel != null)
        {
		    RuneLabel.text = PlayerPawn.Instance.MyRune.ToString();
        }

        if(null != TicketLabel)
        {
            TicketLabel.text = PlayerPawn.Instance.MyNormalTicketCount.ToString();
        }

        if(null != TicketMax)
        {
            // TicketMax is shown when the count is 100 or more. For example, 99 hides it, while
            // 100 and 150 show it.
            if (100 <= PlayerPawn.Instance.MyNormalTicketCount)
            {
                TicketMax.gameObject.SetActive(true);
            }
            else
            {
                TicketMax.gameObject.SetActive(false);
            }
        }

        // battleScene is tested as a Unity object, so a destroyed battle scene counts as absent
        // and is not refreshed.
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_BATTLE &&
            battleScene)
        {
            battleScene.RefreshGoldRuneInfo();
        }
	}
	
	/// <summary>
	/// Opens one of three card detail panels: the joker panel for sub cards, and otherwise the
	/// editable or the read-only panel. Each panel is found by tag on first use and cached through
	/// the property setters. isExpUp matters only for the editable panel, where it calls
	/// OnExpUpgrade instead of OnEnabled.
	/// </summary>
	public void OnCardClick(PlayerCard card, bool isReadOnly, bool isExpUp = false)
	{
		Debug.Log("DeckEdit OnCardClick()");
		
		// A null card opens nothing.
		if(card == null)
			return;
		
		// Sub cards always open the joker panel, whatever isReadOnly and isExpUp are, and the
		// method returns there.
		if (Global.IsSubCard(card.GetCode()))
		{
			// The tag lookup runs only while the cache is empty. GetComponent by string name
			// returns a Component, which the as cast turns into null if it is not a CardBackPanel.
			if(JokerBack == null)
				JokerBack = GameObject.FindWithTag("CardBackJokerObj").transform.Find("BaseCardBack/CardBack/CardPopup/CardBackPanel").GetComponent("CardBackPanel") as CardBackPanel;
			if (JokerBack != null)
			{
				JokerBack.OnEnabled(card);
			}
			return;
		}
		else
		{
			if (isReadOnly == false)
			{
				if(CardBack == null)
					CardBack = GameObject.FindWithTag("CardBackObj").transform.Find("BaseCardBack/CardBack/CardPopup/CardBackPanel").GetComponent("CardBackPanel") as CardBackPanel;
				if (CardBack != null)
				{
					if (isExpUp == true)
                    {
						CardBack.OnExpUpgrade(card);
                    }
					else
                    {
						CardBack.OnEnabled(card);
                    }
				}
			}
			else
			{
				if(ReadOnlyBack == null)
					ReadOnlyBack = GameObject.FindWithTag("CardBackReadOnlyObj").transform.Find("BaseCardBack/CardBack/CardPopup/CardBackPanel").GetComponent("CardBackPanel") as CardBackPanel;
				if (ReadOnlyBack != null)
				{
					ReadOnlyBack.OnEnabled(card);
				}
			}
		}
	}

    /// <summary>
    /// Makes the same panel choice for limited PvE, except that non-sub cards always open the
    /// read-only panel, so no card can be edited from here.
    /// </summary>
    public void OnCardClickLimitedPVE(PlayerCard inCard)
    {
        Debug.Log("OnCardClickLimitedPVE");

        if (Global.IsSubCard(inCard.GetCode()))
        {
            if (JokerBack == null)
                JokerBack = GameObject.FindWithTag("CardBackJokerObj").transform.Find("BaseCardBack/CardBack/CardPopup/CardBackPanel").GetComponent("CardBackPanel") as CardBackPanel;
            if (JokerBack != null)
            {
                JokerBack.OnEnabled(inCard);
            }
        }
        else
        {
            if (ReadOnlyBack == null)
                ReadOnlyBack = GameObject.FindWithTag("CardBackReadOnlyObj").transform.Find("BaseCardBack/CardBack/CardPopup/CardBackPanel").GetComponent("CardBackPanel") as CardBackPanel;
            if (ReadOnlyBack != null)
            {
                ReadOnlyBack.OnEnabled(inCard);
            }
        }
    }

    /// <summary>
    /// Resolves the id to an owned card through PlayerPawn and forwards to the card overload with
    /// the same flags.
    /// </summary>
    public void OnCardClick(long gid, bool isReadOnly, bool isExpUp = false)
	{
		Debug.Log("DeckEdit OnCardClick()");
		
		PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(gid);
        OnCardClick(card, isReadOnly, isExpUp);
	}

	/// <summary>
	/// Turns on the child effect under CardEffectObj that matches the type. Then, for any type
	/// other than ECETYPE_NONE, it passes the type to the RPGMUpGradeItem found by the UpGradeGroup
	/// tag. Types without a case here still reach that script.
	/// </summary>
	public void PlayCardEffect(ECARDEFFECT_TYPE type)
	{
		switch( type )
		{
			case ECARDEFFECT_TYPE.ECETYPE_STAT1:
				{
                    CardEffectObj.gameObject.transform.Find("Card_Stat1").gameObject.SetActive(true);
				}
				break;
			case ECARDEFFECT_TYPE.ECETYPE_STAT2:
				{
                    CardEffectObj.gameObject.transform.Find("Card_Stat2").gameObject.SetActive(true);
				}
				break;
			case ECARDEFFECT_TYPE.ECETYPE_STAT3:
				{
                    CardEffectObj.gameObject.transform.Find("Card_Stat3").gameObject.SetActive(true);
				}
				break;
			case ECARDEFFECT_TYPE.ECETYPE_RSKILL:
				{
                    CardEffectObj.gameObject.transform.Find("Card_RSkill").gameObject.SetActive(true);
				}
				break;
			case ECARDEFFECT_TYPE.ECETYPE_UPGRADE:
				{
                    CardEffectObj.gameObject.transform.Find("Card_Upgrade").gameObject.SetActive(true);
				}
				break;
		}

		if( type != ECARDEFFECT_TYPE.ECETYPE_NONE )
		{
			RPGMUpGradeItem script = GameObject.FindWithTag("UpGradeGroup").GetComponent("RPGMUpGradeItem") as RPGMUpGradeItem;
			// Unity object test, so the call is skipped when the component is missing.
			if( script )
			{
				script.OnUpgradeEffect(type);
			}
		}
	}

	/// <summary>
	/// Makes sure the chat window reference exists, then turns on its control_Big/on child.
	/// </summary>
	public void OnActiveChattingScene()
	{
		if( ChattingSceneObj == null)
            ChattingSceneObj = GameObject.FindWithTag("ChattingScene").transform.Find("Anchor/Window").gameObject;
        if (ChattingSceneObj != null)
            ChattingSceneObj.transform.Find("control_Big/on").gameObject.SetActive(true);
	}

    /// <summary>
    /// Hides all five rarity level labels, then shows the one for inRarity 0 to 4 with inLevel as
    /// its text, active or not according to bActive. Example: rarity 2, level 7 and true shows
    /// Label_Level_03Gold reading 7. A rarity of 5, or -1 for either value, leaves all five hidden.
    /// </summary>
    public static void SetLevelGradeOnCard(int inRarity, int inLevel, GameObject inObject, bool bActive)
    {
        GameObject levelLabelObj = null;

        inObject.transform.Find("CardBase/Obj_Level/Label_Level_01Bronze").gameObject.SetActive(false);
        inObject.transform.Find("CardBase/Obj_Level/Label_Level_02Silver").gameObject.SetActive(false);
        inObject.transform.Find("CardBase/Obj_Level/Label_Level_03Gold").gameObject.SetActive(false);
        inObject.transform.Find("CardBase/Obj_Level/Label_Level_04Epic").gameObject.SetActive(false);
        inObject.transform.Find("CardBase/Obj_Level/Label_Level_05Legend").gameObject.SetActive(false);

        //-1 이면 꺼버려
        if (inRarity == -1 || inLevel == -1)
        {
            return;
        }

        if (inRarity == 0)
        {
            levelLabelObj = inObject.transform.Find("CardBase/Obj_Level/Label_Level_01Bronze").gameObject;
        }
        else if (inRarity == 1)
        {
            levelLabelObj = inObject.transform.Find("CardBase/Obj_Level/Label_Level_02Silver").gameObject;
        }
        else if (inRarity == 2)
        {
            levelLabelObj = inObject.transform.Find("CardBase/Obj_Level/Label_Level_03Gold").gameObject;
        }
        else if (inRarity == 3)
        {
            levelLabelObj = inObject.transform.Find("CardBase/Obj_Level/Label_Level_04Epic").gameObject;
        }
        else if (inRarity == 4)
        {
            levelLabelObj = inObject.transform.Find("CardBase/Obj_Level/Label_Level_05Legend").gameObject;
        }

        if (levelLabelObj != null)
        {
            UILabel levelText = levelLabelObj.GetComponent<UILabel>();
            if (levelText != null)
            {
                levelText.text = inLevel.ToString();
                // NGUITools.SetActiveSelf sets only this object's own active flag.
                NGUITools.SetActiveSelf(levelLabelObj, bActive);
            }
        }
    }


	
    //속성 아이콘 셋팅
    public static void SetAttributeIconOnCard(PlayerCard card, GameObject inObject, bool bActive)
	{
		// Shows the icon for the card's skill in slot 5, using the sprite name from Global. The
		// icon is hidden when there is no card, when bActive is false, or when that slot has no
		// skill. If the icon object is missing, an error is logged instead.
		Transform attributeTrans = inObject.transform.Find("CardBase/Obj_Attribute/Sprite_RandomSkill");

		if( attributeTrans != null )
		{
			GameObject tagLabel = attributeTrans.gameObject;

            if (card != null && bActive == true)
            {
                SkillData r_skWill = card.GetSkillData(5);
                if (r_skWill != null)
                {
                    tagLabel.GetComponent<UISprite>().spriteName = Global.GetSkillSpriteName(r_skWill, true);
                    tagLabel.SetActive(true);
                }
                else
                {
                    tagLabel.SetActive(false);
                }
            }
            else
            {
                tagLabel.SetActive(false);
            }
		}
		else
		{
			Debug.LogError("SetAttributeIconOnCard: attributeTrans not found");
		}
	}

    public void SetCardConfirmPopup(PlayerCard card, int shopIndex)
    {
        

    }

    public void SetCardPackConfirmPopup(List<PlayerCard> cardlist, int shopIndex)
    {
       
    }

    // 로딩스피너 온
    public void OnLoadingPopup()
    {
		// Shows the loading popup and logs whether the object was there.
		if (LoadingPopupObj != null) 
        {
			LoadingPopupObj.SetActive (true);
			Debug.Log("OnLoadingPopup true");
		} 
        else 
        {
			Debug.Log("OnLoadingPopup false");
		}
    }

    // 로딩스피너 오프
    public void OffLoadingPopup()
    {
		// Hiding works by activating the 00_DisableAll child, not by deactivating LoadingPopupObj
		// itself.
		if (LoadingPopupObj != null) 
        {
            LoadingPopupObj.transform.Find("00_DisableAll").gameObject.SetActive(true);
			Debug.Log("OffLoadingPopup true");
		} 
        else 
        {
			Debug.Log("OffLoadingPopup false");
		}

    }

    public void ShowLoadingIcon()
    {
        return;
    }

    public void HideLoadingIcon()
    {
        return;
    }

    /// <summary>
    /// Coroutine that fills every clip field. When AssetBundleManager uses bundles, it loads three
    /// bundles in sequence; otherwise it loads synchronously from Resources under Audio/Theme,
    /// Audio/Battle and Audio/Common. bLoadAudioComplete stays false during the load and turns true
    /// at the end of either path. Callers should yield on this coroutine, or check the flag, before
    /// playing sounds.
    /// </summary>
    public IEnumerator LoadingAudioFiles()
    {
        bLoadAudioComplete = false;

        if (AssetBundleManager.Instance.IsUseAssetBundle() == true)
        {
            // Each yield waits for that bundle's coroutine to finish, so its callback has assigned
            // the clips before the next bundle starts. A name missing from a bundle leaves its
            // field null.
            yield return StartCoroutine(AssetBundleManager.Instance.LoadAssetBundle("Sound_Theme", delegate(AssetBundleInfo.File file)
            {
                AssetBundle bundle = file.GetAssetBundle();

                ACMainTheme =  bundle.Load("MainTheme", typeof(AudioClip)) as AudioClip;
                ACShopTheme =  bundle.Load("Shop", typeof(AudioClip)) as AudioClip;
                ACPVETheme =  bundle.Load("PVE", typeof(AudioClip)) as AudioClip;
                ACPVPTheme = bundle.Load("PVP", typeof(AudioClip)) as AudioClip;
                // The theme bundle's file is unloaded with false right after its four clips are
                // taken.
                file.Unload(false);
            }
            ));

            yield return StartCoroutine(AssetBundleManager.Instance.LoadAssetBundle("Sound_Battle", delegate(AssetBundleInfo.File file)
            {
                AssetBundle bundle = file.GetAssetBundle();

                ACWin = bundle.Load("Win", typeof(AudioClip)) as AudioClip;
                ACLose = bundle.Load("Lose", typeof(AudioClip)) as AudioClip;
                ACBattleTheme1x = bundle.Load("Battle_1x", typeof(AudioClip)) as AudioClip;
                ACBattleTheme2x = bundle.Load("Battle_2x", typeof(AudioClip)) as AudioClip;
                ACBattleStart = bundle.Load("BattleStart", typeof(AudioClip)) as AudioClip;
                ACAttrTrue = bundle.Load("AttrTrue", typeof(AudioClip)) as AudioClip;
                ACAttrFire = bundle.Load("AttrFire", typeof(AudioClip)) as AudioClip;
                ACAttrCold = bundle.Load("AttrCold", typeof(AudioClip)) as AudioClip;
                ACAttrHoly = bundle.Load("AttrHoly", typeof(AudioClip)) as AudioClip;
                ACAttrDark = bundle.Load("AttrDark", typeof(AudioClip)) as AudioClip;
                ACAttrArcane = bundle.Load("AttrArcane", typeof(AudioClip)) as AudioClip;
                ACAttrNature = bundle.Load("AttrNature", typeof(AudioClip)) as AudioClip;
                ACCharacteristic = bundle.Load("ACCharacteristic", typeof(AudioClip)) as AudioClip;
                
            }
            ));

            yield return StartCoroutine(AssetBundleManager.Instance.LoadAssetBundle("Sound_Common", delegate(AssetBundleInfo.File file)
            {
                AssetBundle bundle = file.GetAssetBundle();

                ACEquipItem = bundle.Load("EquipItem", typeof(AudioClip)) as AudioClip;
                ACGetCard1 = bundle.Load("GetCard1", typeof(AudioClip)) as AudioClip;
                ACGetCard2 = bundle.Load("GetCard2", typeof(AudioClip)) as AudioClip;
                ACGetCard3 = bundle.Load("GetCard3", typeof(AudioClip)) as AudioClip;
                ACGetCard4 = bundle.Load("GetCard4", typeof(AudioClip)) as AudioClip;
                ACCardPopUp = bundle.Load("CardPopup", typeof(AudioClip)) as AudioClip;
                ACGetRune = bundle.Load("GetRune", typeof(AudioClip)) as AudioClip;
                ACLevelUp = bundle.Load("LevelUp", typeof(AudioClip)) as AudioClip;
                ACCardScroll = bundle.Load("CardScroll", typeof(AudioClip)) as AudioClip;
                ACCardStatUp = bundle.Load("CardStatUp", typeof(AudioClip)) as AudioClip;
                ACSkillUp = bundle.Load("SkillUp", typeof(AudioClip)) as AudioClip;
            }
            ));

            bLoadAudioComplete = true;
        }
        else
        {
		// Resources.Load is synchronous, so this branch finishes in the coroutine's first step
		// without yielding.
		ACMainTheme = Resources.Load("Audio/Theme/MainTheme", typeof(AudioClip)) as AudioClip;
        ACShopTheme = Resources.Load("Audio/Theme/Shop", typeof(AudioClip)) as AudioClip;
        ACPVETheme = Resources.Load("Audio/Theme/PVE", typeof(AudioClip)) as AudioClip;
        ACPVPTheme = Resources.Load("Audio/Theme/PVP", typeof(AudioClip)) as AudioClip;
		
		ACWin = Resources.Load("Audio/Battle/Win", typeof(AudioClip)) as AudioClip;
		ACLose = Resources.Load("Audio/Battle/Lose", typeof(AudioClip)) as AudioClip;
		ACBattleTheme1x = Resources.Load("Audio/Battle/Battle_1x", typeof(AudioClip)) as AudioClip;
		ACBattleTheme2x = Resources.Load("Audio/Battle/Battle_2x", typeof(AudioClip)) as AudioClip;
		ACBattleStart = Resources.Load("Audio/Battle/BattleStart", typeof(AudioClip)) as AudioClip;
		ACAttrTrue = Resources.Load("Audio/Battle/AttrTrue", typeof(AudioClip)) as AudioClip;
		ACAttrFire = Resources.Load("Audio/Battle/AttrFire", typeof(AudioClip)) as AudioClip;
		ACAttrCold = Resources.Load("Audio/Battle/AttrCold", typeof(AudioClip)) as AudioClip;
		ACAttrHoly = Resources.Load("Audio/Battle/AttrHoly", typeof(AudioClip)) as AudioClip;
		ACAttrDark = Resources.Load("Audio/Battle/AttrDark", typeof(AudioClip)) as AudioClip;
		ACAttrArcane = Resources.Load("Audio/Battle/AttrArcane", typeof(AudioClip)) as AudioClip;
		ACAttrNature = Resources.Load("Audio/Battle/AttrNature", typeof(AudioClip)) as AudioClip;
		ACCharacteristic = Resources.Load("Audio/Battle/ACCharacteristic", typeof(AudioClip)) as AudioClip;
        
		ACEquipItem = Resources.Load("Audio/Common/EquipItem", typeof(AudioClip)) as AudioClip;
		ACGetCard1 = Resources.Load("Audio/Common/GetCard1", typeof(AudioClip)) as AudioClip;
		ACGetCard2 = Resources.Load("Audio/Common/GetCard2", typeof(AudioClip)) as AudioClip;
		ACGetCard3 = Resources.Load("Audio/Common/GetCard3", typeof(AudioClip)) as AudioClip;
		ACGetCard4 = Resources.Load("Audio/Common/GetCard4", typeof(AudioClip)) as AudioClip;
		ACCardPopUp = Resources.Load("Audio/Common/CardPopup", typeof(AudioClip)) as AudioClip;
		ACGetRune = Resources.Load("Audio/Common/GetRune", typeof(AudioClip)) as AudioClip;
		ACLevelUp = Resources.Load("Audio/Common/LevelUp", typeof(AudioClip)) as AudioClip;
        ACCardScroll = Resources.Load("Audio/Common/CardScroll", typeof(AudioClip)) as AudioClip;
        ACCardStatUp = Resources.Load("Audio/Common/CardStatUp", typeof(AudioClip)) as AudioClip;
        ACSkillUp = Resources.Load("Audio/Common/SkillUp", typeof(AudioClip)) as AudioClip;

        bLoadAudioComplete = true;
	}
    }
	
	/// <summary>
	/// If audio is not loaded yet, this yields one frame and then continues either way. It plays
	/// only when the theme source exists, the main-theme option is on and the clip loaded, and it
	/// restarts the clip from the beginning.
	/// </summary>
	public IEnumerator OnPlayMainTheme()
	{
        if (bLoadAudioComplete == false)
        {
            yield return null;
        }

		if(mSceneInstance.ThemeAudio != null && PlayerPawn.Instance.OPT_MainTheme)
		{
            if (ACMainTheme != null)
            {
                mSceneInstance.ThemeAudio.Stop();
                mSceneInstance.ThemeAudio.clip = ACMainTheme;
                mSceneInstance.ThemeAudio.Play();
            }
		}
	}
    
	/// <summary>
	/// Immediate version without the wait. The theme source is stopped and restarted even when the
	/// main theme is already playing.
	/// </summary>
	public void OnPlayMainThemeStatic()
	{
        if (!PlayerPawn.Instance.OPT_MainTheme)
            return;

		if(mSceneInstance.ThemeAudio != null)
		{
            if (ACMainTheme != null)
            {
                mSceneInstance.ThemeAudio.Stop();
                mSceneInstance.ThemeAudio.clip = ACMainTheme;
                mSceneInstance.ThemeAudio.Play();
            }
        }
    }
	
	/// <summary>
	/// The shop theme is gated by the same OPT_MainTheme option as every theme method here.
	/// </summary>
	public void OnPlayShopTheme()
	{
        if (!PlayerPawn.Instance.OPT_MainTheme)
            return;

		if(mSceneInstance.ThemeAudio != null)
		{
			if(ACShopTheme != null)
			{
				mSceneInstance.ThemeAudio.Stop();
				mSceneInstance.ThemeAudio.clip = ACShopTheme;
				mSceneInstance.ThemeAudio.Play();
			}
		}
	}
	
	public void OnPlayPVPTheme()
	{
        if (!PlayerPawn.Instance.OPT_MainTheme)
            return;

		if(mSceneInstance.ThemeAudio != null)
		{
            if (ACPVPTheme != null)
            {
                mSceneInstance.ThemeAudio.Stop();
                mSceneInstance.ThemeAudio.clip = ACPVPTheme;
                mSceneInstance.ThemeAudio.Play();
            }
        }
    }

    public void OnPlayPVETheme()
    {
        if (!PlayerPawn.Instance.OPT_MainTheme)
            return;

        if (mSceneInstance.ThemeAudio != null)
        {
            if (ACPVETheme != null)
            {
                mSceneInstance.ThemeAudio.Stop();
                mSceneInstance.ThemeAudio.clip = ACPVETheme;
                mSceneInstance.ThemeAudio.Play();
            }
        }
    }

    /// <summary>
    /// Selects the 1x or 2x battle clip for nMultiType 1 or 2, sets the playback time to inTime and
    /// plays. Any other value, or a missing clip, keeps whatever clip the source already holds.
    /// Example: nMultiType 2 with inTime 30 plays Battle_2x from 30 seconds. Unlike the other theme
    /// methods, it does not call Stop first.
    /// </summary>
    public void OnPlayBattleTheme(int nMultiType, float inTime)
    {
        if (!PlayerPawn.Instance.OPT_MainTheme)
            return;

        if (mSceneInstance.ThemeAudio != null)
        {
            if( nMultiType == 1 )
            {
                if (ACBattleTheme1x != null)
                {
                    mSceneInstance.ThemeAudio.clip = ACBattleTheme1x;
                }
            }
            else if( nMultiType == 2 )
            {
                if (ACBattleTheme2x != null)
                {
                    mSceneInstance.ThemeAudio.clip = ACBattleTheme2x;
                }
            }
            
            mSceneInstance.ThemeAudio.time = inTime;
            mSceneInstance.ThemeAudio.Play();
        }
    }

    /// <summary>
    /// Stops the theme source whatever clip it holds, without checking the music option.
    /// </summary>
    public void OnStopBattleTheme()
    {
        if (mSceneInstance.ThemeAudio != null)
        {
            mSceneInstance.ThemeAudio.Stop();
        }
    }
	
	/// <summary>
	/// Plays the clip for the skill attribute once on the effect source when effect audio is
	/// enabled. PlayOneShot lets several effect clips overlap on one source. Attributes without a
	/// branch play nothing.
	/// </summary>
	public void OnPlaySoundAttr(ESKILL_ATTRIBUTE inAttr, bool bloop)
    {
        if (!PlayerPawn.Instance.OPT_EffectAudio)
            return;

		if(mSceneInstance.EffectAudio != null)
		{
			if( inAttr == ESKILL_ATTRIBUTE.ESKATTR_TRUE )
			{
                if (ACAttrTrue != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACAttrTrue);
                }
            }
			else if( inAttr == ESKILL_ATTRIBUTE.ESKATTR_FIRE )
			{
                if (ACAttrFire != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACAttrFire);
                }
            }
			else if( inAttr == ESKILL_ATTRIBUTE.ESKATTR_COLD )
			{
                if (ACAttrCold != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACAttrCold);
                }
            }
			else if( inAttr == ESKILL_ATTRIBUTE.ESKATTR_HOLY )
			{
                if (ACAttrHoly != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACAttrHoly);
                }
            }
			else if( inAttr == ESKILL_ATTRIBUTE.ESKATTR_DARK )
			{
                if (ACAttrDark != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACAttrDark);
                }
            }
			else if( inAttr == ESKILL_ATTRIBUTE.ESKATTR_ARCANE )
			{
                if (ACAttrArcane != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACAttrArcane);
                }
            }
			else if( inAttr == ESKILL_ATTRIBUTE.ESKATTR_NATURE )
			{
                if (ACAttrNature != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACAttrNature);
                }
            }
		}
	}

	/// <summary>
	/// Matches each ESOUND_TYPE to its clip and plays it once on the effect source when effect
	/// audio is enabled. Unmatched types play nothing.
	/// </summary>
	public void OnPlaySoundByType(ESOUND_TYPE inType)
    {
        if (!PlayerPawn.Instance.OPT_EffectAudio)
            return;

		if(mSceneInstance.EffectAudio != null)
		{
			if( inType == ESOUND_TYPE.ESNDTYPE_CARD_SCROLL )
			{
                if (ACCardScroll != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACCardScroll);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_CARD_STATUP )
			{
                if (ACCardStatUp != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACCardStatUp);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_CARD_GET_1 )
			{
                if (ACGetCard1 != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACGetCard1);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_CARD_GET_2 )
			{
                if (ACGetCard2 != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACGetCard2);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_CARD_GET_3 )
			{
                if (ACGetCard3 != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACGetCard3);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_CARD_GET_4 )
			{
                if (ACGetCard4 != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACGetCard4);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_CARD_POPUP )
			{
                if (ACCardPopUp != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACCardPopUp);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_GET_RUNE )
			{
                if (ACGetRune != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACGetRune);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_LEVEL_UP )
			{
                if (ACLevelUp != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACLevelUp);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_EQUIP_ITEM )
			{
                if (ACEquipItem != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACEquipItem);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_WIN )
			{
                if (ACWin != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACWin);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_LOSE )
			{
                if (ACLose != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACLose);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_CHARACTERISTIC )
			{
                if (ACCharacteristic != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACCharacteristic);
                }
            }
			else if( inType == ESOUND_TYPE.ESNDTYPE_SKILL_UP )
			{
                if (ACSkillUp != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACSkillUp);
                }
            }
            else if( inType == ESOUND_TYPE.ESNDTYPE_BATTLESTART )
            {
                if (ACBattleStart != null)
                {
                    mSceneInstance.EffectAudio.PlayOneShot(ACBattleStart);
                }
            }
		}
	}

    /// <summary>
    /// Plays any clip the caller supplies under the same effect option. Unlike the typed methods,
    /// it also checks mSceneInstance and the clip for null.
    /// </summary>
    public void OnPlaySoundByAuioClip(AudioClip inClip)
    {
        if ( mSceneInstance != null && mSceneInstance.EffectAudio != null && inClip != null && PlayerPawn.Instance.OPT_EffectAudio)
        {
            mSceneInstance.EffectAudio.PlayOneShot(inClip);
        }
    }
	
	/// <summary>
	/// Shows the quest menu's QuestDone marker when any quest book or quest is cleared but its
	/// reward has not yet been taken. Books are scanned first, and the quest scan is skipped once a
	/// book matches. Example: if book 3 is cleared without its reward, the scan stops at index 3
	/// and the marker is turned on.
	/// </summary>
	public void RefreshMenuQuestStatus()
	{
		bool	bQuestClear = false;
		
		for(int i = 0; i < DataQuestBook.GetDataCount(); i++)
		{
			int bookIndex = i;
			bool bClear = PlayerPawn.Instance.GetSavedData().CheckToClearBook(bookIndex);
			bool bReward = PlayerPawn.Instance.GetSavedData().CheckToGetRewardBook(bookIndex);
			if (bClear == true && bReward == false)
			{
				bQuestClear = true;
				break;
			}
		}
		
		if(bQuestClear == false)
		{
			for(int i = 0; i < DataQuest.GetDataCount(); i++)
			{
				int questIndex = i;
				bool bClear = PlayerPawn.Instance.GetSavedData().CheckQuestClear(questIndex);
				bool bReward = PlayerPawn.Instance.GetSavedData().CheckToGetReward(questIndex);
				if (bClear == true && bReward == false)
				{
					bQuestClear = true;
					break;
				}
			}
		}
		
		// The marker is updated only while DeckScene exists. The path starts at the first target
		// of the Trigger_Quest's Script_ObjectActiveSet and goes up two parents to reach 07_Quest.
		if( DeckScene != null )
		{
            Transform Trigger_Quest = mSceneInstance.transform.Find("Triggers/Trigger_Quest")
                .GetComponent<Script_ObjectActiveSet>().GetTargetAt(0).transform.parent.parent;
			Trigger_Quest.Find("07_Quest/Selected/MenuTitle(Push)/QuestDone").gameObject.SetActive(bQuestClear);
		}
	}

    public void SetDailyBonus(int inCount)
    {
        DailyBonusTicketCount = inCount;
    }

    /// <summary>
    /// Fills the 28 daily bonus rows from the event sheet and marks progress relative to
    /// rewardIndex. Rows up to and including rewardIndex get a check. Only the row at rewardIndex
    /// gets the day effect, and its reward type and count are stored. Example: rewardIndex 4 checks
    /// rows 1 to 5, highlights row 5 and stores day 5's reward.
    /// </summary>
    public void SetOneDayEventPopup(int sheetIndex, int rewardIndex)
    {
        GameObject mainDlg1 = GameObject.FindWithTag("MainPopupObj").gameObject;
		if (mainDlg1 == null)
        {
			return;
        }

        DataOneDayEvent dodobj = DataOneDayEvent.GetByID(sheetIndex);
        // The count of 28 is fixed, so the sheet must supply reward entries for indices 0 to 27.
        // Object names are 1-based while i is 0-based.
        for (int i = 0; i < 28; ++i)
        {
            int giftType = dodobj.GetRewardID(i);
            int giftCount = dodobj.GetRewardValue(i);
			string giftString = Global.GetOneDayBonusTypeString(giftType, giftCount);
            GameObject labelObj = mainDlg1.transform.Find("Obj_AccessBonus/Dialog/Label/Label_Bonus/Label_Bonus" + (i+1).ToString()).gameObject;
            labelObj.GetComponent<UILabel>().text = giftString;
            labelObj.SetActive(true);

            //받은거 표시
            if (i <= rewardIndex)
            {
                mainDlg1.transform.Find("Obj_AccessBonus/Check/" + (i + 1).ToString()).gameObject.SetActive(true);
            }
            else
            {
                mainDlg1.transform.Find("Obj_AccessBonus/Check/" + (i + 1).ToString()).gameObject.SetActive(false);
            }

			//받을거
            if (i == rewardIndex)
            {
                mainDlg1.transform.Find("Obj_AccessBonus/Window/Day_Eff/" + (i + 1).ToString()).gameObject.SetActive(true);
				OneDayBonusType = giftType;
				OneDayBonusCount = giftCount;
            }
            else
            {
                mainDlg1.transform.Find("Obj_AccessBonus/Window/Day_Eff/" + (i + 1).ToString()).gameObject.SetActive(false);
            }
        }

        mainDlg1.transform.Find("Obj_AccessBonus").gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the day bonus dialog with the joker card sprite for inJokerType. The atlas and the
    /// sprite name both come from the same joker card code.
    /// </summary>
    public void ShowRatingBonusPopup(int inJokerType)
    {
        GameObject mainDlg1 = GameObject.FindWithTag("MainPopupObj").gameObject;
        if (mainDlg1 == null)
        {
            return;
        }

        UISprite sp = mainDlg1.transform.Find("Obj_DayBonus/Dialog/Unique/Sprite (Battle_RedCard1)").gameObject.GetComponent<UISprite>();
        sp.atlas = UITextureManager.Instance.GetShopItemAtlas(Global.GetJokerCardCode(inJokerType));
        sp.spriteName = Global.GetJokerCardCode(inJokerType);
        NGUITools.SetActiveSelf(mainDlg1.transform.Find("Obj_DayBonus").gameObject, true);
    }

    /// <summary>
    /// The help helpers search for the HelpScene object by tag on each call and forward to its
    /// HelpScene component.
    /// </summary>
    public void SetCurrentHelpStatus(EHELP_STATUS status)
    {
        GameObject helpObj = GameObject.FindWithTag("HelpScene").gameObject;

        if (helpObj == null)
        {
            return;
        }
        helpObj.GetComponent<HelpScene>().SetCurrentHelpStatus(status);
    }
    public void SetCardBackDepth()
    {
        GameObject helpObj = GameObject.FindWithTag("HelpScene").gameObject;

        if (helpObj == null)
        {
            return;
        }

        helpObj.GetComponent<HelpScene>().SetCardBackDepth();
    }

    public void OnHelpClick()
    {
        GameObject helpObj = GameObject.FindWithTag("HelpScene").gameObject;
        if (helpObj == null)
        {
            return;
        }
        
        helpObj.GetComponent<HelpScene>().SetActiveScene();
    }

    /// <summary>
    /// Writes the player's nickname into the top bar. This is skipped in scenes without
    /// MainTopUIObj.
    /// </summary>
    public void SetMainUserInfo()
    {
        if (MainTopUIObj == null)
            return;

        MainTopUIObj.transform.Find("Info/Label_Nick").GetComponent<UILabel>().text = PlayerPawn.Instance.MyNickName;
    }

    /// <summary>
    /// MyLeagueGrade indexes both the five localization keys and the five phase icons, so it must
    /// be 0 to 4. Example: grade 2 shows the text for the ELITE key and icon 3, with icons 1, 2, 4
    /// and 5 hidden.
    /// </summary>
    public void SetLeagueInfo()
    {
        if (MainTopUIObj == null)
            return;

        string[] GradeName = { "STR_LEAGUE_GRADE_APPRENTICE_RESULT", "STR_LEAGUE_GRADE_EXPERT_RESULT", "STR_LEAGUE_GRADE_ELITE_RESULT", "STR_LEAGUE_GRADE_EPIC_RESULT", "STR_LEAGUE_GRADE_LEGEND_RESULT" };
        string str = RPGMLocalization.instance.Get(0, GradeName[PlayerPawn.Instance.MyLeagueGrade]); ;

        MainTopUIObj.transform.Find("Info/01_Rank/Label_LeagueName").GetComponent<UILabel>().text = str;
        MainTopUIObj.transform.Find("Info/01_Rank/Label_RankScore").GetComponent<UILabel>().text = PlayerPawn.Instance.MyRating.ToString();

        // All five icons are hidden before one is shown, so only one stays active.
        for (int i = 0; i < 5; i++)
        {
            MainTopUIObj.transform.Find(string.Format("Info/01_Rank/PhaseIcon/{0}", i + 1)).gameObject.SetActive(false);
        }
        MainTopUIObj.transform.Find(string.Format("Info/01_Rank/PhaseIcon/{0}", PlayerPawn.Instance.MyLeagueGrade + 1)).gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the last cleared dungeon in the top bar: difficulty icon diffId + 1 of three, and a
    /// name shortened to fit. Any -1 from GetLastClearDungeonFloor returns early and leaves the top
    /// bar as it was.
    /// </summary>
    public void SetLastDungeonInfo()
    {
        if (MainTopUIObj == null)
            return;

        int mapId = 0;
        int diffId = 0;
        int floorIdx = 0;
        PlayerPawn.Instance.GetLastClearDungeonFloor(out mapId, out diffId, out floorIdx);

		if (mapId == -1 || diffId == -1 || floorIdx == -1)
			return;
		
        for (int i = 0; i < 3; i++)
        {
            MainTopUIObj.transform.Find(string.Format("Info/02_Dungeon/DungeonIcon/{0}", i + 1)).gameObject.SetActive(false);
        }
        MainTopUIObj.transform.Find(string.Format("Info/02_Dungeon/DungeonIcon/{0}", diffId + 1)).gameObject.SetActive(true);

		string dungeonName = PVEManager.Instance.GetDungeonDifficultyFloorString(mapId, diffId, floorIdx);
		
        // Names longer than 17 characters are cut to 16 and followed by "...", giving 19
        // characters. A name of exactly 17 stays whole. Example: a 20-character name becomes its
        // first 16 characters plus "...".
        if (dungeonName.Length > 17)
            dungeonName = dungeonName.Substring(0, 16) + "...";

        MainTopUIObj.transform.Find("Info/02_Dungeon/Label_DungeonName").GetComponent<UILabel>().text = dungeonName;
		
		Debug.Log("SetLastDungeonInfo() : [dungeonName]" + dungeonName);
    }

    /// <summary>
    /// The portrait sprite name is the avatar code followed by _Portrait, so code 1001 selects
    /// "1001_Portrait". Nothing changes when there is no play deck or no top bar.
    /// </summary>
    public void SetPlayDeckImage()
    {
        stPlayerDeck playDeck = PlayerPawn.Instance.GetPlayDeck();

        if (playDeck == null)
            return;

        if (MainTopUIObj == null)
            return;

        UISprite sp = MainTopUIObj.transform.Find("BackPanel_Right/FaceIcon/Image_Portrait").gameObject.GetComponent<UISprite>();
		sp.spriteName = string.Empty + playDeck.GetAvatarCode() + "_Portrait";
    }

	/// <summary>
	/// Uses HelpSceneObj, which caches the lookup on the SceneInstance, unlike the other help
	/// helpers that search by tag on every call.
	/// </summary>
	public void OnCardBackDisable()
	{
	    GameObject helpObj = HelpSceneObj;
	    if(helpObj == null)
	    {
	        return;
	    }
	
	    helpObj.GetComponent<HelpScene>().OnCardBackDisable();
	}

    /// <summary>
    /// Forwards chat clicks to the SceneInstance and does nothing while none is set.
    /// </summary>
    public void OnChattingClick()
    {
        if (mSceneInstance != null)
        {
            mSceneInstance.OnChattingClick();
        }
    }

    /// <summary>
    /// Activates the Web_Notice2 panel of the main popup and opens url in a web view sized by its
    /// WebviewSize child. It returns early if the panel is missing.
    /// </summary>
    public void OpenWebViewCallback(string url)
    {
        GameObject mainDlg1 = GameObject.FindWithTag("MainPopupObj").gameObject;
        if (null == mainDlg1)
        {
            return;
        }

        Transform tr = mainDlg1.transform.Find("Web_Notice2");
        if (null == tr)
        {
            return;
        }

        NGUITools.SetActiveSelf(tr.gameObject, true);
        WebViewManager.Instance.OpenWeb(url, tr.Find("WebviewSize"));
    }

    /// <summary>
    /// Coroutine that fills the limited-mode floor selection for LimitedPVEData.CurrentFloor. It
    /// sets three lineups of five job icons, then one card portrait per lineup, and finally shows
    /// Obj_LimitMode. The icon pass is synchronous, while the portrait pass waits for each card
    /// atlas to load before assigning it. The panel therefore appears only after all three atlases
    /// are ready.
    /// </summary>
    public IEnumerator ShowLimitedPVEFloor()
    {
		GameObject mainDlg1 = GameObject.FindWithTag("MainPopupObj").gameObject;
		if (mainDlg1 != null)
		{
            UISprite sp = null;

            for (int j = 0; j < 3; ++j)
            {
                for (int k = 0; k < 5; ++k)
                {
                    // Paths are 1-based: j 0 and k 2 resolve to FloorSelect1/Job Icon/Sprite
                    // (th2)3.
                    sp = mainDlg1.transform.Find("Obj_LimitMode/FloorSelect" + (j + 1) + "/Job Icon/Sprite (th2)" + (k + 1)).gameObject.GetComponent<UISprite>();
                    sp.spriteName =  LimitedPVEData.GetLimitedPVELinupIconName(LimitedPVEData.CurrentFloor, j, k);
                }
            }

            for (int j = 0; j < 3; ++j)
            {
                sp = mainDlg1.transform.Find("Obj_LimitMode/FloorSelect" + (j + 1) + "/Card_Wanted/Image_Portrait").gameObject.GetComponent<UISprite>();
                
				// Only case 0 of each lineup supplies the portrait image, and its atlas must
				// finish loading before GetCardAtlas is read.
				string cardname = LimitedPVEData.GetLimitedPVELineupCaseImageName(LimitedPVEData.CurrentFloor, j, 0);
				yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas(cardname));
                sp.atlas = UITextureManager.Instance.GetCardAtlas(cardname);
            }

            NGUITools.SetActiveSelf(mainDlg1.transform.Find("Obj_LimitMode").gameObject, true);
        }
    }
}
