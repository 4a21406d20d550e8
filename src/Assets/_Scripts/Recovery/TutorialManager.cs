/*
 * Tracks tutorial progress and the short-lived signals that tutorial steps react to. Steps are
 * child objects of the scene's TutorialGuiObj at "02_CollisionControll/<ID>"; activating one
 * enables it and lets its TutorialEventController run. Controllers report back through
 * ActivatedEventController, DeactivatedEventController and FinishedEventController. Progress lives
 * in ServerTutorialStep: reaching certain steps saves a checkpoint to the server, RestoreTutorial
 * reopens the saved checkpoint, and "Done" marks the tutorial complete. Clicked buttons and raised
 * flags are kept in dictionaries that Update clears shortly after they appear.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Base callback type whose methods do nothing and whose ID is "None"; overrides supply the
/// behaviour.
/// </summary>
public class TutorialEventCallback
{
    public virtual string GetTutorialID()
    {
        return "None";
    }
    public virtual void Activated()
    {
    }

    public virtual void Deactivated()
    {
    }

    public virtual void Finished()
    {
    }
}

/// <summary>
/// One recorded click; wasChecked marks that Update has already seen it once.
/// </summary>
public class TutorialButtonData
{
    public string buttonID;
    public bool wasChecked;
    public float clickTime;
}

/// <summary>
/// One raised flag; wasChecked works as it does for buttons.
/// </summary>
public class TutorialFlagData
{
    public string flagID;
    public bool wasChecked;
    public float insertTime;
}


public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Step stored by a finished controller; UpdateTutorialAfterSceneLoading activates it.
    /// </summary>
    private string NextTutorialStep;

    /// <summary>
    /// Keyed by ID; each entry lasts about two Update passes of this manager (see Update).
    /// </summary>
    private System.Collections.Generic.Dictionary<string, TutorialButtonData> clickedButtonIDs = new System.Collections.Generic.Dictionary<string, TutorialButtonData>();
    private System.Collections.Generic.Dictionary<string, TutorialFlagData> raisedFlagIDs = new System.Collections.Generic.Dictionary<string, TutorialFlagData>();
    /// <summary>
    /// Scratch list shared by both expiry passes in Update and cleared before each use.
    /// </summary>
    private System.Collections.Generic.List<string> finishedIDs = new System.Collections.Generic.List<string>();

    /// <summary>
    /// Cached by FindExternalLinker; null until a linker has started.
    /// </summary>
    private TutorialExternalLinker[] externLinker;

    /// <summary>
    /// Found or created lazily by Instance.
    /// </summary>
    private static volatile TutorialManager _instance = null;

    private bool IsOkToSaveTutorial(string step, out string saveStep)
    {
        // Maps a step that has just activated to the checkpoint to save. Unlisted steps and
        // "01_A_MainMenu" return false with saveStep "None". Example:
        // "12_K_Shop_AllCardOpenButtonTouch" saves "14_A_Quest", and "18_D_Quest" saves "Done",
        // which ends the tutorial for RestoreTutorial and IsFinishedTutorial.
        saveStep = "None";
        bool bReturn = false;
        switch (step)
        {
            case "01_A_MainMenu":
                break;
            case "07_H_CardInfo_1PhaseSkillIconTouch":
                bReturn = true;
                saveStep = "11_C_MainMenu_ShopTouch";
                break;
            case "09_A_FloorSelect_ExitTouch":
                bReturn = true;
                saveStep = "11_C_MainMenu_ShopTouch";
                break;
            case "12_E_Shop_CardOpenButtonTouch":
                bReturn = true;
                saveStep = "12_G_Shop_SilverPackOn";
                break;
            case "12_K_Shop_AllCardOpenButtonTouch":
                bReturn = true;
                saveStep = "14_A_Quest";
                break;
            case "14_C_Quest_ExitTouch":
                bReturn = true;
                saveStep = "15_B_MainMenu_DeckEditorTouch";
                break;
            case "16_I_DeckEditor":
                bReturn = true;
                saveStep = "17_B_MainMenu_GoQuestRewardTouch";
                break;
            case "18_B_Quest":
                bReturn = true;
                saveStep = "18_B_Quest";
                break;
            case "18_D_Quest":
                bReturn = true;
                saveStep = "Done";
                break;
        }

        return bReturn;
    }

    // 튜토리얼 복구에 필요한 팝업을 출력한다. 샵 튜토리얼의 경우, 샵으로 진입하여 처음엔 GUI를 끄고
    // 일정 시간이 지난 후 다시 튜토리얼을 돌려줘야 한다.
    private void PostRestoreTutorial(string step)
    {
        // Only these checkpoints open a screen or popup. The delayed close runs as a coroutine on
        // this manager, which Awake keeps across scene loads.
        switch (step)
        {
            case "17_A_MainMenu":
            case "17_B_MainMenu_GoQuestRewardTouch":
                PopupManager.Instance.PushQuestPopup(1);
                break;
            case "12_G_Shop_SilverPackOn":
                SceneManager.Instance.TriggerMenu_Shop();
                StartCoroutine(SceneManager.Instance.Close_BasicBack_Delayed(3.0f));
                break;
            case "14_A_Quest":
                SceneManager.Instance.TriggerMenu_Quest();
                StartCoroutine(SceneManager.Instance.Close_BasicBack_Delayed(3.0f));
                break;
            case "18_B_Quest":
                SceneManager.Instance.TriggerMenu_Quest();
                StartCoroutine(SceneManager.Instance.Close_BasicBack_Delayed(3.0f));
                break;
        }
    }


    public static TutorialManager Instance
    {
        get
        {
            // Searches the scene once, creates a new "TutorialManager" object if none is found,
            // and reuses the cached reference afterwards.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
                if (_instance == null)
                {
                    GameObject obj = new GameObject("TutorialManager");
                    _instance = obj.AddComponent(typeof(TutorialManager)) as TutorialManager;
                }
            }
            return _instance;
        }
    }

    //--
    public static TutorialManager GetInstance()
    {
        return Instance;
    }

    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(gameObject);// 다른 객체에서도 사용한다면 삭제하지 않는다.
    }

    void Start()
    {
    }

    public void TurnOffAllTutorial()
    {
        // Disables every active step under "02_CollisionControll"; each disable runs that
        // controller's OnDisable cleanup.
        Transform tr = SceneManager.Instance.GetSceneInstance().TutorialGuiObj.transform.Find("02_CollisionControll");
        for (int i = 0; i < tr.childCount; i++)
        {
            if (tr.GetChild(i).gameObject.activeSelf)
            {
                tr.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    private string ServerTutorialStep = "Done";// 서버에 저장된 튜토리얼 스탭
    public void ResetTutorial()
    {
        // Order matters: steps are turned off first. Saving "01_A_MainMenu" also sets
        // ServerTutorialStep, so RestoreTutorial then reopens the first step.
        TurnOffAllTutorial();
        SaveTutorialStep("01_A_MainMenu");
        RestoreTutorial();
    }

    // 특정 ID의 튜토리얼을 출력한다.
    public void ActivateTutorial(string TutorialID)
    {
        //TutorialID가 설정되지 않은 경우는 설정하지 않는다.
        if (string.IsNullOrEmpty(TutorialID) || TutorialID.Equals("None") || TutorialID.Equals("Done"))
            return;

        GameObject GuiObject = SceneManager.Instance.GetSceneInstance().TutorialGuiObj;
        if (GuiObject != null)
        {
            // Enabling the child starts its TutorialEventController; an ID with no matching child
            // only logs an error.
            Transform tr = GuiObject.transform.Find("02_CollisionControll/" + TutorialID);
            if (tr != null)
            {
                tr.gameObject.SetActive(true);
            }
            else
            {
                Debug.LogError("TutorialID : " + TutorialID + " not fount");
            }
        }

    }
    // 특정 ID의 튜토리얼을 OFF한다.
    public void DeactivateTutorial(string TutorialID)
    {
        //TutorialID가 설정되지 않은 경우는 설정하지 않는다.
        if (string.IsNullOrEmpty(TutorialID) || TutorialID.Equals("None") || TutorialID.Equals("Done"))
            return;

        GameObject GuiObject = SceneManager.Instance.GetSceneInstance().TutorialGuiObj;

        if (GuiObject != null)
        {
            // Disabling the child runs its controller's OnDisable, which cleans up only if the
            // step was Active.
            Transform tr = GuiObject.transform.Find("02_CollisionControll/" + TutorialID);
            if (tr != null)
            {
                tr.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("TutorialID : " + TutorialID + " not fount");
            }
        }

    }

    // 서버에서 패킷을 받고 갱신된 경우, 해당 함수 호출.
    public void SetServerTutorialStep(string newStep)
    {
        // Only stores the value; nothing is activated until RestoreTutorial runs.
        ServerTutorialStep = newStep;
    }

    //서버로부터 저장된 튜토리얼을 가져와 활성화 한다.
    public void RestoreTutorial()
    {
        // Example: an empty step becomes "01_A_MainMenu"; "Done" only refreshes the card back exit
        // button and returns.
        string TutorialID = ServerTutorialStep;

        if (string.IsNullOrEmpty(TutorialID))
        {
            TutorialID = "01_A_MainMenu";
        }

        Debug.Log("############## RestoreTutorial : " + TutorialID);
        ServerTutorialStep = TutorialID;

        // The card back's tutorial exit button is refreshed whether or not the tutorial is done.
        GameObject obj = GameObject.Find("2D UI_CardBack");
        if (null != obj)
        {
            CardBack cb = obj.GetComponent<CardBack>();
            cb.CheckAndSetActiveTutorialExitButton();
        }

        if (TutorialID == "Done")
            return;

        InternalRestoreTutorial();
    }

    private void InternalRestoreTutorial()
    {
        // Activates the checkpoint's step first, then opens whatever screen it needs.
        ActivateTutorial(ServerTutorialStep);

        PostRestoreTutorial(ServerTutorialStep);
    }

    private void AskUserToDoTutorial()
    {
        // Offers to continue; OK calls InternalRestoreTutorial and cancel does nothing.
        PopupManager.Instance.PushPopupDialog(
            RPGMLocalization.instance.Get(0, "STR_TUTORIAL_CONTINUE")
            , RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT")
            , PopupType.POPUP_OK_CANCEL
            , new PopupData.DelegateClick(InternalRestoreTutorial)
            , null
            , -250f);
    }
    //특정 단계의 튜토리얼을 저장한다.
    public void SaveTutorialStep(string strStep, bool skip = false)
    {
        // The local step changes even for empty input; only a non-empty step goes to the server
        // and to analytics.
        ServerTutorialStep = strStep;
        if (!string.IsNullOrEmpty(strStep))
        {
            NetworkManager.RPGMInterface.SendPktUpdateTutorialState(strStep);
            AnalyticsEventHelper.LogTutorialStep(strStep, skip);
        }
    }


    //---

    void Update()
    {
        // A new entry starts with wasChecked false, so the first pass only marks it, and the next
        // pass removes it if real time has passed its click time. A click is therefore visible
        // from insertion until this manager's second Update after it. Removal waits until after
        // the loop because a Dictionary cannot change while it is being enumerated.
        if (clickedButtonIDs.Count > 0)
        {
            finishedIDs.Clear();

            foreach (System.Collections.Generic.KeyValuePair<string, TutorialButtonData> item in clickedButtonIDs)
            {
                if (item.Value.wasChecked)
                {
                    if (Time.realtimeSinceStartup - item.Value.clickTime > 0.0f)
                    {
                        finishedIDs.Add(item.Value.buttonID);
                    }
                }
            }

            foreach (string removeID in finishedIDs)
            {
                clickedButtonIDs.Remove(removeID);
            }

            foreach (System.Collections.Generic.KeyValuePair<string, TutorialButtonData> item in clickedButtonIDs)
            {
                if (item.Value.wasChecked == false)
                {
                    item.Value.wasChecked = true;
                }
            }
        }

        // Flags expire exactly like buttons.
        if (raisedFlagIDs.Count > 0)
        {
            finishedIDs.Clear();

            foreach (System.Collections.Generic.KeyValuePair<string, TutorialFlagData> item in raisedFlagIDs)
            {
                if (item.Value.wasChecked)
                {
                    if (Time.realtimeSinceStartup - item.Value.insertTime > 0.0f)
                    {
                        finishedIDs.Add(item.Value.flagID);
                    }
                }
            }

            foreach (string removeID in finishedIDs)
            {
                raisedFlagIDs.Remove(removeID);
            }

            foreach (System.Collections.Generic.KeyValuePair<string, TutorialFlagData> item in raisedFlagIDs)
            {
                if (item.Value.wasChecked == false)
                {
                    item.Value.wasChecked = true;
                }
            }
        }

    }

    //---

    public void AddClickedButton(string buttonID)
    {
        Debug.Log("## AddClickedButton: " + buttonID);

        // Adding an existing ID replaces its entry, so its lifetime restarts from this click.
        if (clickedButtonIDs.ContainsKey(buttonID))
        {
            clickedButtonIDs.Remove(buttonID);
        }

        TutorialButtonData data = new TutorialButtonData();
        data.buttonID = buttonID;
        data.clickTime = Time.realtimeSinceStartup;

        clickedButtonIDs.Add(buttonID, data);
    }

    public void RemoveClickedButton(string buttonID)
    {
        if (clickedButtonIDs.ContainsKey(buttonID))
        {
            clickedButtonIDs.Remove(buttonID);
        }
    }

    public bool IsClickedButton(string buttonID)
    {
        if (clickedButtonIDs.ContainsKey(buttonID))
        {
            return true;
        }

        return false;
    }

    public void ClearButtons()
    {
        clickedButtonIDs.Clear();
    }

    //---

    public void RaiseFlag(string flagID)
    {
        Debug.Log("## RaiseFlag: " + flagID);

        // Raising an existing flag replaces it and restarts its lifetime.
        if (raisedFlagIDs.ContainsKey(flagID))
        {
            raisedFlagIDs.Remove(flagID);
        }

        TutorialFlagData data = new TutorialFlagData();
        data.flagID = flagID;
        data.insertTime = Time.realtimeSinceStartup;

        raisedFlagIDs.Add(flagID, data);
    }

    public void RemoveFlag(string flagID)
    {
        if (raisedFlagIDs.ContainsKey(flagID))
        {
            raisedFlagIDs.Remove(flagID);
        }
    }

    public bool IsFlagRaised(string flagID)
    {
        if (raisedFlagIDs.ContainsKey(flagID))
        {
            return true;
        }

        return false;
    }

    // Tutorail Controller에서 활성화될 때, 호출되는 함수.
    public void ActivatedEventController(string tutorialID)
    {
        string saveStepCode;
        // The checkpoint is saved before the step-specific setup below.
        if (IsOkToSaveTutorial(tutorialID, out saveStepCode))
        {
            SaveTutorialStep(saveStepCode);
        }

        if (tutorialID == "02_A_DungeonSelect_DungeonCardTouch")
        {
            SceneManager.Instance.DungeonScene1.Init_TUT_02();
        }
        if (tutorialID == "03_A_FloorSelect_FloorCardTouch")
        {
            SceneManager.Instance.DungeonScene2.Init_TUT_03();
        }
        if (tutorialID == "21_A_FloorSelect_FloorCardTouch")
        {
            SceneManager.Instance.DungeonScene2.Init_TUT_21();
        }

        switch (tutorialID)
        {
            case "13_B_MainMenu_GoQuestRewardTouch":
                PopupManager.Instance.PushQuestPopup(0);
                break;
            case "17_B_MainMenu_GoQuestRewardTouch":
                PopupManager.Instance.PushQuestPopup(1);
                break;
            // When reward 1 can be collected, the button is marked as clicked; the mark lasts only
            // the short lifetime described in Update.
            case "14_B_Quest_QuestRewardButtonTouch":
                SavedCharacterData SavedData = PlayerPawn.Instance.GetSavedData();
                if (SavedData.CheckToGetReward(1))
                {
                    AddClickedButton("BUTTON_QUEST_REWARD");
                }
                break;
            // If quest 1 is already cleared, this step is replaced at once by
            // "16_L_DeckEditor_ExitTouch".
            case "16_C_DeckEditor_2ndCardTouch&4thSlotOn":
                if (PlayerPawn.Instance.GetSavedData().CheckQuestClear(1))
                {
                    DeactivateTutorial("16_C_DeckEditor_2ndCardTouch&4thSlotOn");
                    ActivateTutorial("16_L_DeckEditor_ExitTouch");
                }

                break;
            case "18_A_Quest_QuestRewardButtonTouch":
                SavedCharacterData SavedData2 = PlayerPawn.Instance.GetSavedData();
                if (SavedData2.CheckToGetReward(1))
                {
                    AddClickedButton("BUTTON_QUEST_REWARD");
                }
                break;
            case "18_C_Quest_QuestBookRewardButtonTouch":
                SavedCharacterData SavedData3 = PlayerPawn.Instance.GetSavedData();
                if (SavedData3.CheckToGetRewardBook(0))
                {
                    AddClickedButton("BUTTON_BOOK_REWARD");
                }
                break;
            default:
                break;
        }    
    }

    // Tutorail Controller에서 비활성화될 때, 호출되는 함수.
    public void DeactivatedEventController(string tutorialID)
    {
    }

    // Tutorail Controller에서 끝날 때, 호출되는 함수.
    public void FinishedEventController(string tutorialID)
    {
        Debug.Log("Finished Tutorial: " + tutorialID);

        // Finishing these steps calls the matching dungeon scene click handlers.
        if (tutorialID == "02_A_DungeonSelect_DungeonCardTouch")
        {
            SceneManager.Instance.DungeonScene1.OnClick_TUT_02();
        }
        if (tutorialID == "03_A_FloorSelect_FloorCardTouch")
        {
            SceneManager.Instance.DungeonScene2.OnClickGoToDungeon();
        }

        if (tutorialID == "19_A_FloorSelect_FloorCardTouch")
        {
            GameObject obj = GameObject.Find("2D UI_CardBack");
            if (null != obj)
            {
                CardBack cb = obj.GetComponent<CardBack>();
                cb.CheckAndSetActiveTutorialExitButton();
            }
        }
    }

    // Called by Tutorial Controller
    public void SetTutorialStepByString(string newStep)
    {
        // Only stored here; UpdateTutorialAfterSceneLoading activates it.
        NextTutorialStep = newStep;

        Debug.Log(string.Format("## SetTutorialStepByString TutorialStep={0}", NextTutorialStep));
    }

    public void FindExternalLinker()
    {
        // Every TutorialExternalLinker calls this in Start, so the cache holds the linkers present
        // at the latest call.
        externLinker = FindObjectsOfType(typeof(TutorialExternalLinker)) as TutorialExternalLinker[];
    }

    public void CallExternalLikerActivate(string TutorialID)
    {
        if (externLinker != null)
        {
            foreach (TutorialExternalLinker exLink in externLinker)
            {
                // Looks for a child whose path is exactly the step ID; linkers without one are
                // skipped.
                Transform tf = exLink.transform.Find(TutorialID);
                if (tf != null)
                {
                    tf.gameObject.SetActive(true);
                }
            }
        }
    }

    public void CallExternalLikerDeactivate(string TutorialID)
    {
        if (externLinker != null)
        {
            foreach (TutorialExternalLinker exLink in externLinker)
            {
                Transform tf = exLink.transform.Find(TutorialID);
                // Only children that are currently active are disabled.
                if (tf != null && tf.gameObject.activeSelf)
                {
                    tf.gameObject.SetActive(false);
                }
            }
        }
    }

    public void UpdateTutorialAfterSceneLoading()
    {
        Debug.Log("UpdateTutorialAfterSceneLoading " + NextTutorialStep);

        ActivateTutorial(NextTutorialStep);

        // ActivateTutorial ignores "None", so a second call with no new step does nothing.
        NextTutorialStep = "None";  // Reset
    }

    public bool IsTutorialActive(string TutorialID)
    {
        if (string.IsNullOrEmpty(TutorialID))
        {
            return false;
        }

        GameObject GuiObject = SceneManager.Instance.GetSceneInstance().TutorialGuiObj;
        if (GuiObject != null)
        {
            // activeSelf ignores whether parents are active; a missing child logs an error and
            // returns false.
            Transform tr = GuiObject.transform.Find("02_CollisionControll/" + TutorialID);
            if (tr != null && tr.gameObject.activeSelf)
            {
                return true;
            }
            else if (tr == null)
            {
                Debug.LogError("TutorialID, " + TutorialID + " not found.");
            }
        }

        return false;
    }

    public bool IsFinishedTutorial()
    {
        // Only the exact string "Done" counts, and ServerTutorialStep starts as "Done" until
        // something sets it.
        if (ServerTutorialStep == "Done")
        {
            return true;
        }

        return false;
    }

    public void SetStartBlockActive(bool bSet)
    {
        // A missing "Start_Block" is ignored.
        Transform tr = SceneManager.Instance.GetSceneInstance().TutorialGuiObj.transform.Find("Start_Block");
        if (null != tr)
            tr.gameObject.SetActive(bSet);
    }
}
