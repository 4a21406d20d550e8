/*
 * Runs a set of popup layers under one scene object: a generic dialog, a notice banner, a
 * quest-complete reward box, dungeon ticket choice, gold and rune purchase, package and card-pack
 * results, event rewards and coupons, web notices, a PVP rating bonus, and social sign-in and
 * account-bind dialogs. Awake stores the component in the static mInstance and caches the labels
 * it reuses. PopupManager and other scenes call the public Show, Open and Set methods, while the
 * private On* methods carry out button actions. Static flags record whether the dialog, notice and
 * quest popup are open, so the Start of a newly created instance can ask PopupManager to restore
 * them. Several flows depend on state that one step leaves for the next, such as
 * idTicketLowestPrice, the slot-to-item arrays of the buy tabs and the queued EventRewardList.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;
using Dest.Math;
using Dest.Util;
using RPGM.Gameplay;
using RPGM.UI;
using SimpleJSON;



    public class PopupScene : MonoBehaviour
    {
	    /// <summary>
	    /// Number of purchase slots per tab in the gold/rune buy popup, matching Button_1 to
	    /// Button_5; it sizes both slot-to-item arrays and stops RefreshBuyGoldTab from filling
	    /// more slots than that.
	    /// </summary>
	    const int MAX_MONETARY_ITEM_COUNT = 5;
	    /// <summary>
	    /// Decides what closing Obj_Ticket_OK does in OnCloseReward: BuyItem just hides the box,
	    /// the two EventReward values show the next queued reward, and EventReward_OpenEventPopup
	    /// also opens the event panel once the queue is empty.
	    /// </summary>
	    public enum eRewardPopupType
	    {
		    None,
		    BuyItem,
		    EventReward,
		    EventReward_OpenEventPopup,
	    };
	    /// <summary>
	    /// Ticket chosen in the dungeon ticket popup; OnDungeonEnter returns without doing anything
	    /// while it is None.
	    /// </summary>
	    public enum eTicketType
	    {
		    None,
		    Normal,
		    Premium,
	    };

	    /// <summary>
	    /// Active tab of Obj_GoldBuyPopup. It selects which slot array and which button group the
	    /// buy methods use, and None makes RefreshBuyGoldTab close the popup instead of filling it.
	    /// </summary>
	    enum eBuyGoldType
	    {
		    None,
		    Gold,
		    Rune,
	    };

	    /// <summary>
	    /// Set in Awake and cleared in OnDestroy; the static HidePopup and HideNotice check it
	    /// before touching the hierarchy.
	    /// </summary>
	    static PopupScene mInstance = null;
	
	    GameObject mDialogObj;
	    UILabel mDialogLabelTitle;
	    UILabel mDialogLabelMessage;

	    UILabel mNoticeLabelMessage;

	    UILabel mInputLabel;

	    UILabel mQuestLabelTitle;
	    UILabel mQuestLabelMessage;
	    UILabel mQuestLabelRewardValue;

	    eBuyGoldType mBuyGoldType = eBuyGoldType.None;
	    /// <summary>
	    /// Slot (0 to 4) last picked in the buy popup; OnBuyGold reads its item through the current
	    /// tab's slot array at this position.
	    /// </summary>
	    int mBuyGoldTab = 0;
	    /// <summary>
	    /// Queue of pending event rewards: AddEventReward appends at the end, and OpenEventReward
	    /// shows and removes the head, one per call.
	    /// </summary>
	    List<EventRewardData> EventRewardList = new List<EventRewardData>();
	    /// <summary>
	    /// Map a buy-popup slot to an index in ShopManager's item list for the gold and rune tab
	    /// respectively. RefreshBuyGoldTab writes them; slots past the number of matching items
	    /// keep whatever they held before.
	    /// </summary>
	    int[] goldItemDataIndex = new int[MAX_MONETARY_ITEM_COUNT];
	    int[] runeItemDataIndex = new int[MAX_MONETARY_ITEM_COUNT];

	    /// <summary>
	    /// Set by OnSelectNormal and OnSelectPremium; ShowTicketPopup sets it back to Normal every
	    /// time it opens.
	    /// </summary>
	    eTicketType TicketType = eTicketType.None;

	    /// <summary>
	    /// Static, so they outlive this component: the Start of a later instance uses them to
	    /// restore what was open, and the CanProcess* checks read them.
	    /// </summary>
	    static bool mbActivePopup = false;
	    static bool mbActiveNotice = false;
	    static bool mbActiveQuestPopup = false;

	    /// <summary>
	    /// Reset to zero whenever the dialog or the quest popup closes; nothing in this class
	    /// advances them, they are only exposed through the two properties below.
	    /// </summary>
	    static float mTimeSinceLastClose = 0.0f;
	    static float mTimeSinceLastCloseQuest = 0.0f;
	
	    public static float TimeSinceLastClose
	    {
		    get { return mTimeSinceLastClose; }
		    set { mTimeSinceLastClose = value; }
	    }

	    public static float TimeSinceLastCloseQuest
	    {
		    get { return mTimeSinceLastCloseQuest; }
		    set { mTimeSinceLastCloseQuest = value; }
	    }

	    public static PopupScene Instance
	    {
		    get
		    {
			    return mInstance;
		    }
	    }

	    /// <summary>
	    /// Remembers the type passed to OpenEventReward or set by SetTickPopup, so OnCloseReward
	    /// knows how to continue when the box closes.
	    /// </summary>
	    eRewardPopupType RewardPopupType = eRewardPopupType.None;

	    /// <summary>
	    /// Quest book ids that OnClickAdvantureQuestPopup scans in this order to find the first
	    /// uncleared adventure quest.
	    /// </summary>
	    private readonly int[] AdventureQuestBooks = { 2, 3, 5, 6, 8, 10, 12, 14, 16, 18, 20};

        /// <summary>
        /// Recommend counts at which ShowEventPopup shows EventDone01 to EventDone06; the loop
        /// there reads exactly six entries.
        /// </summary>
        int[] EventRecommendValue = { 1, 3, 5, 10, 20, 30};

	    /// <summary>
	    /// Set by SetPVPRatingReward; ShowPVPRatingReward opens the bonus panel only while it is
	    /// true.
	    /// </summary>
	    bool mbShowPVPRatingBonus = false;

	    /// <summary>
	    /// When true, closing Web_Notice2 also restores the tutorial and clears this flag.
	    /// </summary>
	    bool mbShowRPGMNotice = false;

	    /// <summary>
	    /// Callbacks kept while Obj_LimitedChallengeModeCancel is open;
	    /// CloseLimitedChallengeModeCancelPopup clears both.
	    /// </summary>
	    PopupData.DelegateClick limitedChallengeModeCancelPopup_OkFunc = null;
	    PopupData.DelegateClick limitedChallengeModeCancelPopup_CancelFunc = null;

	    /// <summary>
	    /// Guid that ProceedBindRestore passes on when restoring a previously bound account. It is
	    /// only read in this class, so it has to be filled before the OK of that confirm dialog is
	    /// pressed.
	    /// </summary>
	    public string prevBoundGuid;

	    /// <summary>
	    /// Registers the singleton before Init so other objects can reach it from their own Start;
	    /// Init's lookups need the child hierarchy to exist.
	    /// </summary>
	    void Awake()
	    {
		    mInstance = this;
		    Init();
	    }

	    /// <summary>
	    /// Restores whatever the static flags say was open when the previous instance went away.
	    /// Unity runs Start after all Awake calls of the loaded scene, so the labels Init cached
	    /// are set by the time PopupManager puts content back.
	    /// </summary>
	    void Start()
	    {
		    if (mbActivePopup == true)
		    {
			    PopupManager.Instance.RestoreLastPopup();
		    }
        
		    if (mbActiveNotice == true)
		    {
			    PopupManager.Instance.RestoreLastNotice();            
		    }
		
		    if (mbActiveQuestPopup == true)
		    {
			    PopupManager.Instance.RestoreLastQuestPopup();
		    }        
	    }

	    void Update()
	    {
	    }
    
	    /// <summary>
	    /// Marks app shutdown so that OnDestroy, which Unity also calls while quitting, leaves the
	    /// static instance and PopupManager alone.
	    /// </summary>
	    void OnApplicationQuit()
	    {
		    isShuttingDown = true;
	    }

	    /// <summary>
	    /// On a normal destroy such as a scene change, drops the static reference and resets
	    /// PopupManager. The static open flags are kept, which is what lets the next instance's
	    /// Start restore the popups.
	    /// </summary>
	    void OnDestroy()
	    {
		    if (!isShuttingDown)
		    {
			    mInstance = null;
			    PopupManager.ResetManager();
		    }
	    }

	    /// <summary>
	    /// Caches the labels reused by PresentPopup, ShowNotice and ShowQuestPopup. Every path must
	    /// exist, since a null from transform.Find would throw at .gameObject or GetComponent.
	    /// </summary>
	    void Init()
	    {
		    mDialogObj = transform.Find("Obj_Popup/Dialog").gameObject;
		    mDialogLabelTitle = transform.Find("Obj_Popup/Dialog/Label_Title").GetComponent<UILabel>();
		    mDialogLabelMessage = transform.Find("Obj_Popup/Dialog/Label_Message").GetComponent<UILabel>();

		    mNoticeLabelMessage = transform.Find("Obj_Notice/Dialog/Label_Message").GetComponent<UILabel>();

		    mInputLabel = transform.Find("Obj_Popup/Dialog/Input/Label_Input").GetComponent<UILabel>();

		    mQuestLabelTitle = transform.Find("Obj_Popup_Reward/Dialog/Label_Title").GetComponent<UILabel>();
		    mQuestLabelMessage = transform.Find("Obj_Popup_Reward/Dialog/Label_Message").GetComponent<UILabel>();
		    mQuestLabelRewardValue = transform.Find("Obj_Popup_Reward/Dialog/Obj_Reward/Label_Message").GetComponent<UILabel>();
	    }

	    /// <summary>
	    /// A dialog may show only when neither a dialog nor a notice is up; a notice is blocked
	    /// only by another notice (CanProcessNotice).
	    /// </summary>
	    public bool CanProcessPopup()
	    {
		    if (mbActivePopup == true || mbActiveNotice == true)
		    {
			    return false;
		    }

		    return true;
	    }

	    public bool CanProcessNotice()
	    {
		    if (mbActiveNotice == true)
		    {
			    return false;
		    }

		    return true;
	    }

	    /// <summary>
	    /// A quest popup waits until there is a scene instance, no battle scene, no result scene
	    /// still waiting for its reward item, and no open quest popup or notice. An open dialog
	    /// does not block it.
	    /// </summary>
	    public bool CanProcessQuestPopup()
	    {
		    if (SceneManager.Instance.GetSceneInstance() == null)
		    {
			    return false;
		    }

		    if (SceneManager.Instance.battleScene != null)
		    {
			    return false;
		    }

		    bool bResultScene = false;
		    ResultScene result = SceneManager.Instance.GetSceneInstance().resultScene;
		    // A result scene counts as busy only while DidGetRewardItem is false.
		    if (result != null && result.DidGetRewardItem == false)
		    {
			    bResultScene = true;
		    }

		    if (mbActiveQuestPopup == true || mbActiveNotice == true || bResultScene == true)
		    {
			    return false;
		    }

		    return true;
	    }

	    /// <summary>
	    /// Hides Obj_Popup and puts its z back to -250, clears the dialog flag and restarts the
	    /// close timer. Each dialog button handler below calls it after PopupManager has handled
	    /// the click.
	    /// </summary>
	    public void PostClosePopup()
	    {
		    SetPopupButtonActive(false, -250.0f);
		    mbActivePopup = false;
		    PopupScene.TimeSinceLastClose = 0.0f;
	    }

	    public void PostCloseQuestPopup()
	    {
		    mbActiveQuestPopup = false;
		    PopupScene.TimeSinceLastCloseQuest = 0.0f;
	    }
	
	    void OnClickClose()
	    {
		    PopupManager.Instance.OnClickClose();
		    PostClosePopup();
	    }

	    void OnClickOK()
	    {
		    PopupManager.Instance.OnClickOK();
		    PostClosePopup();
	    }

	    void OnClickCancel()
	    {
		    PopupManager.Instance.OnClickCancel();
		    PostClosePopup();
	    }

	    /// <summary>
	    /// Click on the window itself, whose collider PresentPopup enables only for dialogs without
	    /// buttons; handled the same way as a close.
	    /// </summary>
	    void OnClickWindow()
	    {
		    PopupManager.Instance.OnClickClose();
		    PostClosePopup();
	    }

	    /// <summary>
	    /// Opens the quest menu half a second after OnClickOkQuestReward started TriggerMenu_Close.
	    /// The quest index is stored statically first, so the quest menu has it when it opens.
	    /// </summary>
	    IEnumerator Delayed_TriggerMenu_Quest(int questIndex)
	    {
		    yield return new WaitForSeconds(0.5f);
		    QuestScene.SetStaticQuestIndex(questIndex);
		    SceneManager.Instance.TriggerMenu_Quest();
	    }

	    /// <summary>
	    /// Reward button of the quest-complete box; ShowQuestPopup stored the quest id in slot 0 of
	    /// this button's UICommonParam. The flag and PopupManager's quest entry are cleared first,
	    /// and the next step depends on the current scene. From the result screen it advances that
	    /// screen and reserves the quest menu. From the main menu it closes the menu, leaves
	    /// limited PVE mode and opens the quest menu after a delay. In any other scene only the
	    /// popup closes.
	    /// </summary>
	    void OnClickOkQuestReward(GameObject go)
	    {
		    UICommonParam param = go.GetComponent<UICommonParam>();
		    int questIndex = param.GetIntParam(0);

		    PostCloseQuestPopup();

		    PopupManager.Instance.ClearQuestPopup();

		    if(SceneManager.Instance.GetCurrentRPGMScene() == ERPGMUnityScene.RPGM_Result)
		    {
			    if(SceneManager.Instance.CardBack != null)
				    SceneManager.Instance.CardBack.OnExit();
			    SceneManager.Instance.resultScene.OnNextButtonClick();

			    QuestScene.SetStaticQuestIndex(questIndex);

			    SceneManager.Instance.ReservedMenuLocation = EMainMenuLocation.MainMenu_Quest;

			    return;
		    }
		    else if (SceneManager.Instance.GetCurrentRPGMScene() == ERPGMUnityScene.RPGM_MainMenu)
		    {
			    SceneManager.Instance.ClearMenuLocation();
			    SceneManager.Instance.TriggerMenu_Close();

			    // Limited PVE mode is switched back to normal and its card info cleared before the
			    // quest menu opens.
			    if (SceneManager.GameModeType == EGameMode_Type.GameMode_LimitedPVE)
			    {
				    SceneManager.Instance.SetGameModeType(EGameMode_Type.GameMode_Normal);
				    PlayerPawn.Instance.ClearLimitedModeCardInfo ();
			    }

			    StartCoroutine(Delayed_TriggerMenu_Quest(questIndex));
		    }
	    }

	    private void OnClickCloseQuestPopup()
	    {
		    PostCloseQuestPopup();
	    }

	    /// <summary>
	    /// These child paths are resolved under the cached Dialog object.
	    /// </summary>
	    void SetDialogOKButtonActive(bool bSet)
	    {
		    mDialogObj.transform.Find("Button_Confirm").gameObject.SetActive(bSet);
	    }

	    void SetDialogCancelButtonActive(bool bSet)
	    {
		    mDialogObj.transform.Find("Button_Cancel").gameObject.SetActive(bSet);
	    }

	    void SetDialogInputActive(bool bSet)
	    {
		    mDialogObj.transform.Find("Input").gameObject.SetActive(bSet);
	    }

	    bool isShuttingDown;

	    /// <summary>
	    /// Shows the popup described by pd and marks the dialog active. Only PT_Dialog fills in
	    /// content, but every type still gets Obj_Popup activated at pd.zOffset. pd is passed by
	    /// ref and only read here.
	    /// </summary>
	    public void PresentPopup(ref PopupData pd)
	    {
		    mbActivePopup = true;
		    switch (pd.popupType)
		    {
			    case PopupData.EPopupTypes.PT_Dialog:
				    {
					    // popupOption is a bit set: OK and Cancel come from the PopupData flags,
					    // and the bit tested with 16 turns on the input field.
					    bool bOK = (pd.popupOption & PopupData.DIALOG_OK) != 0 ? true : false;
					    bool bCancel = (pd.popupOption & PopupData.DIALOG_CANCEL) != 0 ? true : false;
					    bool bInput = (pd.popupOption & 16) != 0 ? true : false;

					    mDialogLabelMessage.text = pd.popupMessage;
					    mDialogLabelTitle.text = pd.popupTitle;

					    // In input mode the message becomes the input field's starting text and
					    // the plain message label is emptied; GetPopupUserInputString later reads
					    // the same input label back.
					    if (bInput == true)
					    {
						    mDialogLabelMessage.text = string.Empty;
						    mInputLabel.text = pd.popupMessage;
					    }

					    SetDialogOKButtonActive(bOK);
					    SetDialogCancelButtonActive(bCancel);
					    SetDialogInputActive(bInput);

					    // With no buttons, the window sprite's BoxCollider is enabled so the
					    // window itself takes the click (OnClickWindow); with any button shown, it
					    // is disabled.
					    if (bOK == false && bCancel == false)
					    {
						    transform.Find("Obj_Popup/Window/SlicedSprite (Common_Window1)").GetComponent<BoxCollider>().enabled = true;
					    }
					    else
					    {
						    transform.Find("Obj_Popup/Window/SlicedSprite (Common_Window1)").GetComponent<BoxCollider>().enabled = false;
					    }

					    break;
				    }
		    }

		    SetPopupButtonActive (true, pd.zOffset);

		    Debug.Log("Presend Popup");
	    }

	    /// <summary>
	    /// Shows or hides Obj_Popup and sets its local z. The default of -250 is the same value
	    /// PostClosePopup restores.
	    /// </summary>
	    void SetPopupButtonActive(bool bSet, float zOffset = -250.0f)
	    {
		    Transform popupObj = mInstance.transform.Find("Obj_Popup");
		    popupObj.gameObject.SetActive(bSet);

		    Vector3 tempPos = popupObj.localPosition;
		    tempPos.z = zOffset;
		    popupObj.localPosition = tempPos;
	    }

	    /// <summary>
	    /// Static close used from outside. If the close button, or else the cancel button, is
	    /// active, it sends that button OnClick so the normal handler and PopupManager's callback
	    /// run. Only when neither is active does it hide Obj_Popup directly and call
	    /// PostClosePopup, without going through PopupManager.
	    /// </summary>
	    public static void HidePopup()
	    {
		    if (mInstance == null)
		    {
			    return;
		    }

		    Transform button = null;
		    button = mInstance.transform.Find("Obj_Popup/Dialog/Button_Close");

		    // activeInHierarchy is false while Obj_Popup itself is hidden, so a hidden popup falls
		    // through to the direct hide.
		    if (button.gameObject.activeInHierarchy == true)
		    {
			    button.SendMessage("OnClick");
			    return;
		    }

		    button = mInstance.transform.Find("Obj_Popup/Dialog/Button_Cancel");

		    if (button.gameObject.activeInHierarchy == true)
		    {
			    button.SendMessage("OnClick");
			    return;
		    }

		    mInstance.transform.Find("Obj_Popup").gameObject.SetActive(false);
		    mInstance.PostClosePopup();
	    }

	    /// <summary>
	    /// The notice takes precedence over the dialog. The dialog object is hidden but
	    /// mbActivePopup stays true, so HideNotice can show it again.
	    /// </summary>
	    public void ShowNotice(string inNotice)
	    {
		    mbActiveNotice = true;

		    if (mbActivePopup == true)
		    {            
			    transform.Find("Obj_Popup").gameObject.SetActive(false);
		    }

		    mNoticeLabelMessage.text = inNotice;
		    transform.Find("Obj_Notice").gameObject.SetActive(true);

		    // Trigger_Notice is enabled only when Obj_Notice really became active, which also
		    // needs its parents to be active.
		    if (mInstance.transform.Find("Obj_Notice").gameObject.activeInHierarchy == true)
		    {
			    transform.Find("Trigger_Notice").gameObject.SetActive(true);
		    }
	    }


	    /// <summary>
	    /// Clearing the flag is what lets OnEndOfNoticeAnim hide Obj_Notice; a ShowNotice that
	    /// arrives before that point sets the flag again and keeps the notice. The dialog hidden by
	    /// ShowNotice is shown again if it is still flagged open.
	    /// </summary>
	    public static void HideNotice()
	    {
		    mbActiveNotice = false;

		    if (mInstance != null)
		    {
			    if (mbActivePopup == true)
			    {
				    mInstance.transform.Find("Obj_Popup").gameObject.SetActive(true);
			    }
			    if (mInstance.transform.Find("Obj_Notice").gameObject.activeInHierarchy == true)
			    {
				    mInstance.transform.Find("Trigger_Notice_End").gameObject.SetActive(true);
			    }
		    }
        
	    }

	    /// <summary>
	    /// Hides the notice only when no notice is active any more, so a notice reopened while its
	    /// closing animation played is not removed.
	    /// </summary>
	    void OnEndOfNoticeAnim()
	    {
		    Debug.Log("OnEndOfNoticeAnim");
		    if (mbActiveNotice == false)
		    {
			    transform.Find("Obj_Notice").gameObject.SetActive(false);
		    }
	    }

	    /// <summary>
	    /// Returns the input label's text, which PresentPopup seeded with the message in input
	    /// mode.
	    /// </summary>
	    public string GetPopupUserInputString()
	    {
		    return mInputLabel.text;
	    }


	    /// <summary>
	    /// Fills the quest-complete box for questIndex and stores the id on the reward button for
	    /// OnClickOkQuestReward. The reward shown is runes when REWARD_RUNE is above zero, else
	    /// gold: for 0 runes and 500 gold the gold sprite shows with "500". Title and message both
	    /// put the localized quest title into their templates.
	    /// </summary>
	    public void ShowQuestPopup(int questIndex)
	    {
		    mbActiveQuestPopup = true;

            transform.Find("ControllTower/Reward_controll/On_Reward").gameObject.SetActive(true);
            transform.Find("Obj_Popup_Reward/Dialog/Button_Reward").GetComponent<UICommonParam>().SetIntParam(0, questIndex);

            DataQuest DataValue = DataQuest.GetByID(questIndex);

            string mainTitle = RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eQUEST, DataValue.GetTITLE());

            bool isDia = 0 < DataValue.GetREWARD_RUNE() ? true : false;
            
            transform.Find("Obj_Popup_Reward/Dialog/Obj_Reward/Sprite (Dia)").gameObject.SetActive(isDia? true : false);
            transform.Find("Obj_Popup_Reward/Dialog/Obj_Reward/Sprite (Gold)").gameObject.SetActive(isDia? false : true);

            if (isDia)
                mQuestLabelRewardValue.text = DataValue.GetREWARD_RUNE().ToString();
            else
                mQuestLabelRewardValue.text = DataValue.GetREWARD_GOLD().ToString();

		    mQuestLabelTitle.text = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_POPUP_MSG_QUEST_COMPLETE_TITLE"),mainTitle);
		    mQuestLabelMessage.text = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_POPUP_MSG_QUEST_COMPLETE_DETAIL"), mainTitle);
	    }

		/// <summary>
		/// Plays the off animation through OFF_Reward and clears the flag; unlike
		/// PostCloseQuestPopup, it leaves the close timer as it is.
		/// </summary>
		public void HideQuestPopup()
		{
			transform.Find("ControllTower/Reward_controll/OFF_Reward").gameObject.SetActive(true);
			mbActiveQuestPopup = false;
		}

	    //Ticket
	    public void ShowTicketPopup(string inTitle, int inNormalTicketNum)
	    {
		    // Both counts come from PlayerPawn's special card stock for the two joker types, and
		    // inNormalTicketNum only fills the cost message. The call to OnSelectNormal at the end
		    // makes TicketType Normal each time the popup opens.
		    NGUITools.SetActiveSelf(transform.Find("Obj_Ticket_Popup").gameObject, true);

		    UILabel title = transform.Find("Obj_Ticket_Popup/Label_Title").gameObject.GetComponent<UILabel>();
		    title.text = inTitle;

		    UILabel normalTicketNum = transform.Find("Obj_Ticket_Popup/Ticket/Normal/Label_CardNum").gameObject.GetComponent<UILabel>();
		    normalTicketNum.text = "X " + PlayerPawn.Instance.GetSpecialCardNum((long)UserBagItemSimpleInfo.EGoodsIDType.Joker_Normal);

		    UILabel premiumTicketNum = transform.Find("Obj_Ticket_Popup/Ticket/Unique/Label_CardNum").gameObject.GetComponent<UILabel>();
		    premiumTicketNum.text = "X " + PlayerPawn.Instance.GetSpecialCardNum((long)UserBagItemSimpleInfo.EGoodsIDType.Joker_Premium);

		    UILabel message1 = transform.Find("Obj_Ticket_Popup/Label_Message1").gameObject.GetComponent<UILabel>();
		    message1.text = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_DUNGEON_MSG_TICKET"), inNormalTicketNum);

		    OnSelectNormal();
	    }

	    public void HideTicketPopup()
	    {
            transform.Find("Obj_Ticket_Popup").gameObject.SetActive(false);
	    }

	    /// <summary>
	    /// Confirm button of the ticket popup. The three values from PVEManager.GetPlayDungeon
	    /// index the dungeon table, its levels and the level's floors, which give the floor's
	    /// ticket cost. Normal tickets need at least that many: holding 2 against a cost of 3
	    /// brings up an alert whose OK runs OnClickBuyTicket. Premium needs only one ticket held
	    /// and is sent with cost 0 and itemType 1. After the battle starts, that level's last
	    /// cleared floor is copied into DungeonScene2.
	    /// </summary>
	    void OnDungeonEnter()
	    {
		    // The ticket popup is closed before the checks, so a failed check leaves only the
		    // alert dialog on screen.
		    HideTicketPopup();
		
		    int d = 0, l = 0, f = 0;
		    PVEManager.Instance.GetPlayDungeon(out d, out l, out f);

		    DataDungeon DataDungeon_value = DataDungeon.GetByID(d);
		    DataDungeonLevel DataDungeonLevel_value = DataDungeon_value.GetLevels(l);

		    DataDungeonFloor DataDungeonFloor_value = DataDungeonLevel_value.GetFloors(f);

		    int itemType = 0;
		    int nRequirementTicket = DataDungeonFloor_value.GetTicket();

		    if (TicketType == eTicketType.Normal)
		    {
			    if (PlayerPawn.Instance.MyNormalTicketCount < nRequirementTicket)
			    {
				    PopupManager.Instance.PushPopupDialogLocalized("STR_DUNGEON_MSG_ERROR_NORMALTICKET", "STR_POPUP_TITL_ALERT", PopupData.DIALOG_OKANDCANCEL, OnClickBuyTicket);
				    return;
			    }
		    }
		    else if (TicketType == eTicketType.Premium)
		    {
			    if (PlayerPawn.Instance.MyPremiumTicketCount <= 0)
			    {
				    PopupManager.Instance.PushPopupDialogLocalized("STR_DUNGEON_MSG_ERROR_PREMIUMTICKET", "STR_POPUP_TITL_ALERT", PopupData.DIALOG_OK);
				    return;
			    }
			    nRequirementTicket = 0;
			    itemType = 1;
		    }
		    else
		    {
			    return;
		    }

		    PlayerPawn.Instance.StartFirstBattle(d, l, f, nRequirementTicket, itemType);

		    DungeonScene2.StaticLastClearFloor = PlayerPawn.Instance.GetSavedData().DungeonClearData[d].GetLastClearFloor(l);
	    }

	    /// <summary>
	    /// Plays the off tween on the premium ticket and the on tween on the normal one;
	    /// OnSelectPremium does the reverse.
	    /// </summary>
	    void OnSelectNormal()
	    {
		    TicketType = eTicketType.Normal;
		    transform.Find("Obj_Ticket_Popup/Ticket/Unique/OnSelect/Tw_Off").GetComponent<UIButtonTween>().Play(true);
		    transform.Find("Obj_Ticket_Popup/Ticket/Normal/OnSelect/Tw_On").GetComponent<UIButtonTween>().Play(true);
	    }

	    void OnSelectPremium()
	    {
		    TicketType = eTicketType.Premium;
		    transform.Find("Obj_Ticket_Popup/Ticket/Normal/OnSelect/Tw_Off").GetComponent<UIButtonTween>().Play(true);
		    transform.Find("Obj_Ticket_Popup/Ticket/Unique/OnSelect/Tw_On").GetComponent<UIButtonTween>().Play(true);
	    }

	    /// <summary>
	    /// Offers the cheapest joker pack the player can still buy. The loop keeps JOKER items that
	    /// are selling, shown in the shop and under their purchase limit, and tracks the lowest
	    /// ItemValue[0].Rune. A later item must be strictly cheaper, so ties keep the earlier one:
	    /// candidates at 30, 20 and 20 runes pick the first 20. When none qualify nothing opens.
	    /// The chosen Id goes to idTicketLowestPrice for OnBuyItem.
	    /// </summary>
	    public void OnClickBuyTicket()
	    {
		    // Find Joker Pack which has the lowest price
		    // Normal joker is pursued
		    stShop_ItemData lowestItem = new stShop_ItemData(true);
		    List<stShop_ItemData> itemData = ShopManager.Instance.GetItemList();		    

            for (int i = 0; i < itemData.Count; ++i)
            {
                if (itemData[i].Type != (int)SPECIAL_SHOP_ITEM_TYPE.JOKER)
			    {
				    continue;
			    }
                if (itemData[i].IsSelling == false)
				{
					continue;
				}
				if (itemData[i].IsShownInShop == false) 
				{
					continue;
				}
				int myPurchaseCount = PlayerPawn.Instance.GetItemPurchaseCount(itemData[i].Id);
				// A PurchaseLimit of zero or less means no limit; otherwise an item the player has
				// already bought that many times is skipped.
				if (itemData [i].PurchaseLimit > 0) {
					if (myPurchaseCount >= itemData [i].PurchaseLimit) {
						continue;
					}
				}
			    // The loop and the check after it treat Index -1 as meaning no candidate has been
			    // taken yet.
			    if (lowestItem.Index == -1)
			    {
				    lowestItem = itemData[i];
			    }
			    else
			    {
				    if (itemData[i].ItemValue[0].Rune < lowestItem.ItemValue[0].Rune)
				    {
					    lowestItem = itemData[i];
				    }
			    }
            }

            if (lowestItem.Index == -1)
            {
                return;
            }

            GameObject oBuyItemPopup = transform.Find("Obj_BuyItemPopup").gameObject;
            UISprite oItemTex = oBuyItemPopup.transform.Find("Sprite_Item").gameObject.GetComponent<UISprite>();
            
            oBuyItemPopup.transform.Find("Label_ItemName").gameObject.GetComponent<UILabel>().text = lowestItem.Name;
            oItemTex.atlas = UITextureManager.Instance.GetShopItemAtlas(lowestItem.SpriteName);
            oItemTex.spriteName = lowestItem.SpriteName;
            oItemTex.MakePixelPerfect();
            // The item info is a format string filled with the Day and Rune values of the first
            // option.
            oBuyItemPopup.transform.Find("Label_ItemInfo").gameObject.GetComponent<UILabel>().text =
                String.Format(lowestItem.ItemInfo, lowestItem.ItemValue[0].Day, lowestItem.ItemValue[0].Rune);
			ShopScene.SetPriceLabel(lowestItem, oBuyItemPopup.transform.Find("Label_ItemPrice").gameObject.GetComponent<UILabel>());
			idTicketLowestPrice = lowestItem.Id;

            NGUITools.SetActiveSelf(oBuyItemPopup, true);
	    }

        /// <summary>
        /// Rewrites the info text for option index 0, 1 or 2, which the 3, 7 and 30 day checkboxes
        /// pass. It always reads the JOKER_NORMAL_PACK_01 shop item, whichever pack
        /// OnClickBuyTicket chose.
        /// </summary>
        void SelectDayCheckBox(int index)
        {
            GameObject oBuyItemPopup = transform.Find("Obj_BuyItemPopup").gameObject;
            stShop_ItemData shopData = ShopManager.Instance.GetItemDataByShopId((int)SHOP_ID_TYPE.JOKER_NORMAL_PACK_01);
            oBuyItemPopup.transform.Find("Label_ItemInfo").gameObject.GetComponent<UILabel>().text =
                String.Format(shopData.ItemInfo, shopData.ItemValue[index].Day, shopData.ItemValue[index].Rune);
        }

        void On3DayCheckBoxClick()
        {
            SelectDayCheckBox(0);
        }

        void On7DayCheckBoxClick()
        {
            SelectDayCheckBox(1);
        }

        void On30DayCheckBoxClick()
        {
            SelectDayCheckBox(2);
        }

        /// <summary>
        /// Shop id chosen by OnClickBuyTicket; OnBuyItem buys this item, so it only has meaning
        /// after that method found a candidate.
        /// </summary>
        int idTicketLowestPrice;
	    /// <summary>
	    /// Closes the buy popup, then compares the player's runes with the discounted price of the
	    /// first option. A player who is short gets a recharge dialog whose OK opens the rune tab
	    /// through onBuy_Rune; otherwise the buy packet is sent.
	    /// </summary>
	    public void OnBuyItem()
        {
            GameObject oBuyItemPopup = transform.Find("Obj_BuyItemPopup").gameObject;
            NGUITools.SetActiveSelf(oBuyItemPopup, false);

			stShop_ItemData data = ShopManager.Instance.GetItemDataByShopId (idTicketLowestPrice);
			if (PlayerPawn.Instance.MyRune < ShopScene.GetDiscountPrice(data.ItemValue[0].Rune, data.DiscountPercentage))
			{
				PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_RECHARGE_RUNE", "STR_POPUP_TITL_BUY", PopupData.DIALOG_OKANDCANCEL, onBuy_Rune);
				return;
			}

			NetworkManager.RPGMInterface.SendPktBuyItem (idTicketLowestPrice);
        }

        /// <summary>
        /// Result box for a bought ticket pack. Sprite and count are always set, but the title,
        /// message and display happen only for the normal or premium joker kinds. Normal jokers
        /// also refresh the count in the ticket popup. RewardPopupType becomes BuyItem, so closing
        /// just hides Obj_Ticket_OK.
        /// </summary>
        public void SetTickPopup(int shopId, int value)
        {
            RewardPopupType = eRewardPopupType.BuyItem;
            DataShopItem data = DataShopItem.GetByID(shopId);

            transform.Find("Obj_Ticket_OK/Dialog/Unique/Sprite (Battle_RedCard1)")
                .GetComponent<UISprite>().spriteName = data.GetTexture();
            transform.Find("Obj_Ticket_OK/Dialog/Unique/Label_CardNum")
                .GetComponent<UILabel>().text = "X" + value.ToString();
            if (data.GetItemType() == (uint)ELMA_ITEM_KIND.SHOP_JOKER_NORMAL)
            {
                transform.Find("Obj_Ticket_OK/Dialog/Label_Title").GetComponent<UILabel>().text
                    = RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_SHOP_ITEM_QUANTITY_JOKER_NORMAL_TITLE");
                transform.Find("Obj_Ticket_OK/Dialog/Label_Message").GetComponent<UILabel>().text
                    = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_SHOP_ITEM_QUANTITY_JOKER_NORMAL_TEXT"), value);

                transform.Find("Obj_Ticket_OK").gameObject.SetActive(true);

                RefreshNormalTicketCount();
            }
            else if (data.GetItemType() == (uint)ELMA_ITEM_KIND.SHOP_JOKER_PREMIUM)
            {
                transform.Find("Obj_Ticket_OK/Dialog/Label_Title").GetComponent<UILabel>().text
                    = RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_SHOP_ITEM_QUANTITY_JOKER_PREMIUM_TITLE");
                transform.Find("Obj_Ticket_OK/Dialog/Label_Message").GetComponent<UILabel>().text
                    = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_SHOP_ITEM_QUANTITY_JOKER_PREMIUM_TEXT"), value);

                transform.Find("Obj_Ticket_OK").gameObject.SetActive(true);
            }
        }

		/// <summary>
		/// Shows the same Obj_Ticket_OK box with text from the caller. It does not set
		/// RewardPopupType, so closing follows whatever type was stored last.
		/// </summary>
		public void SetTicketPopup(string title, string message, int number, string textureName)
		{
			transform.Find ("Obj_Ticket_OK/Dialog/Label_Title").GetComponent<UILabel> ().text = title;
			transform.Find ("Obj_Ticket_OK/Dialog/Label_Message").GetComponent<UILabel> ().text = message;
			transform.Find ("Obj_Ticket_OK/Dialog/Unique/Sprite (Battle_RedCard1)")
				.GetComponent<UISprite> ().spriteName = textureName;
			transform.Find ("Obj_Ticket_OK/Dialog/Unique/Label_CardNum")
				.GetComponent<UILabel> ().text = string.Format ("X{0}", number);

			transform.Find("Obj_Ticket_OK").gameObject.SetActive(true);
		}

		/// <summary>
		/// Updates the normal ticket count only while the ticket popup's cancel button is active.
		/// </summary>
		void RefreshNormalTicketCount()
		{
			if (transform.Find ("Obj_Ticket_Popup/Button_Cancel").gameObject.activeSelf == false) {
				return;
			}
			UILabel normalTicketNum = transform.Find ("Obj_Ticket_Popup/Ticket/Normal/Label_CardNum").gameObject.GetComponent<UILabel> ();
			normalTicketNum.text = "X " + PlayerPawn.Instance.GetSpecialCardNum ((long)UserBagItemSimpleInfo.EGoodsIDType.Joker_Normal);
		}

        //---------------------------------------------------------------------
        // 패키지

        /// <summary>
        /// Show Package Buy Result Popup
        /// </summary>
        public void ShowBuyPackageResultPopup(string resultMessage, int shopId)
        {
			// Fills the three slots Item1 to Item3 from the package's items in order; slots past
			// the item count get zeros, so a two-item package sets Item3 to (0, 0, 0). Missing
			// children are skipped instead of throwing, and the popup is shown even when the
			// message label is absent.
			Transform t_popup = transform.Find ("Obj_PackageResultPopup");
			if (null == t_popup)
			{
				return;
			}

			ShopManager.PackageData packageData = ShopManager.Instance.GetPackageDataByShopId (shopId);
			for (int index = 0; index < 3; ++index)
			{
				Transform t_subItem = t_popup.Find(string.Format("Item{0}",index+1));
				if (null == t_subItem)
				{
					continue;
				}

				if (index >= packageData.items.Count)
				{
					ShopScene.SetPackagePopupSubitem (t_subItem, 0, 0, 0);
				}
				else
				{
					ShopScene.SetPackagePopupSubitem (t_subItem, packageData.items [index].Type, packageData.items [index].Id, packageData.items [index].Count);
				}
			}

			Transform t_result = t_popup.Find ("Label_ItemInfo");
			if (null != t_result)
			{
				UILabel l_result = t_result.GetComponent<UILabel> ();
				if (null != l_result)
				{
					l_result.text = resultMessage;
				}
			}

			t_popup.gameObject.SetActive(true);            
        }

		public void HideBuyPackageResultPopup()
		{
			Transform t_popup = transform.Find ("Obj_PackageResultPopup");
			if (null == t_popup)
			{
				return;
			}
			t_popup.gameObject.SetActive(false);
		}

		/// <summary>
		/// Opening resets the tab to None, then the tab handler sets Gold (or Rune in
		/// ShowBuyPopupRune) before refreshing, so RefreshBuyGoldTab does not see None on this
		/// path.
		/// </summary>
		public void ShowBuyPopupGold()
		{
			NGUITools.SetActiveSelf (transform.Find ("Obj_GoldBuyPopup").gameObject, true);
			mBuyGoldType = eBuyGoldType.None;
			OnClickBuyGoldTab ();
		}

		public void ShowBuyPopupRune()
		{
			NGUITools.SetActiveSelf (transform.Find ("Obj_GoldBuyPopup").gameObject, true);
			mBuyGoldType = eBuyGoldType.None;
			OnClickBuyRuneTab ();
		}

		public void HideGoldBuyPopup()
		{
			NGUITools.SetActiveSelf (transform.Find ("Obj_GoldBuyPopup").gameObject, false);
			mBuyGoldType = eBuyGoldType.None;
		}

		/// <summary>
		/// Activates the gold tab marker, fills the gold slots and selects slot 0.
		/// </summary>
		void OnClickBuyGoldTab()
		{
			NGUITools.SetActiveSelf (transform.Find ("Obj_GoldBuyPopup/Tap_Up/Controll/ActiveGold").gameObject, true);
			mBuyGoldType = eBuyGoldType.Gold;
			RefreshBuyGoldTab ();
			OnClickBuyGold1 ();
		}
	
		void OnClickBuyRuneTab()
		{
			NGUITools.SetActiveSelf (transform.Find ("Obj_GoldBuyPopup/Tap_Up/Controll/ActiveRune").gameObject, true);
			mBuyGoldType = eBuyGoldType.Rune;
			RefreshBuyGoldTab ();
			OnClickBuyGold1 ();
		}

		/// <summary>
		/// Writes the selected item's amount and price into Label_Price1 and Label_Price2. The
		/// amount color follows the tab. The price uses the first non-zero currency in the order
		/// cash, rune, gold; cash is kept in hundredths, so Cash 1250 shows as "12.5". Only on the
		/// rune tab does the price go through the STR_TEXT_PRICE_CASH template.
		/// </summary>
		void RefreshMonetaryAmountPriceLabel(stShop_ItemData itemData)
		{
			Color amountColor = Color.white;
			if(mBuyGoldType == eBuyGoldType.Gold)
			{
				amountColor = NGUIMath.HexToColor(4289868287);
			}
			else if(mBuyGoldType == eBuyGoldType.Rune)
			{
				amountColor = NGUIMath.HexToColor(3942879487);
			}

			// amount text
			UILabel payAmountLabel = transform.Find ("Obj_GoldBuyPopup/Label_Price1").gameObject.GetComponent<UILabel> ();
			payAmountLabel.text = itemData.ItemValue [0].Day.ToString ();
			payAmountLabel.color = amountColor;

			// price
			// gold, rune, dollar
			string payPriceText;
			Color priceColor;
			if (itemData.Cash > 0) {
				payPriceText = (itemData.Cash / 100.0f).ToString ("#.#");
				priceColor = NGUIMath.HexToColor(2432546815);
			}
			else if (itemData.ItemValue [0].Rune > 0) {
				payPriceText = itemData.ItemValue [0].Rune.ToString ("#");
				priceColor = NGUIMath.HexToColor(3942879487);
			}
			else {
				payPriceText = itemData.Gold.ToString("#");
				priceColor = NGUIMath.HexToColor(4289868287);
			}
			UILabel payPriceLabel = transform.Find ("Obj_GoldBuyPopup/Label_Price2").gameObject.GetComponent<UILabel> ();
			if (mBuyGoldType == eBuyGoldType.Rune) {
				payPriceLabel.text = string.Format (RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_TEXT_PRICE_CASH"),payPriceText);
			} else {
				payPriceLabel.text = payPriceText;
			}
			payPriceLabel.color = priceColor;
		}

		/// <summary>
		/// Fills the active tab's buttons from ShopManager's item list. Each item whose Type
		/// matches goes into the next slot, and its list index is stored in the tab's slot array so
		/// later clicks can find it. Matches at list positions 2, 4 and 7 fill Button_1 to
		/// Button_3, and slots 0 to 2 then hold 2, 4 and 7. Filling stops after five. A tab of None
		/// closes the popup instead.
		/// </summary>
		void RefreshBuyGoldTab()
		{
			int type;
			int[] buySlotDataIndex;

			if (mBuyGoldType == eBuyGoldType.Gold) {
				type = (int)SHOP_ITEM_TYPE.GOLD;
				buySlotDataIndex = goldItemDataIndex;
			} else if (mBuyGoldType == eBuyGoldType.Rune) {
				type = (int)SHOP_ITEM_TYPE.RUNE;
				buySlotDataIndex = runeItemDataIndex;
			} else {
				HideGoldBuyPopup ();
				return;
			}

			List<stShop_ItemData> itemDataHolder = ShopManager.Instance.GetItemList ();

			int i = 0;

			for(int findIndex=0; findIndex < itemDataHolder.Count; findIndex++)
			{
				stShop_ItemData itemData = ShopManager.Instance.GetItemList () [findIndex];
				if (type != itemData.Type) {
					continue;
				}
				// i counts the filled slots and also names the button: slot i is written to
				// Button_(i+1).
				buySlotDataIndex[i] = findIndex;
			
				UILabel buySlotAmount = null;
				UILabel buySlotPrice = null;

				string payPriceText;
				Color priceColor;
				// Price text uses the localized cash, rune or gold template, chosen in the same
				// order as RefreshMonetaryAmountPriceLabel; cash is shown divided by 100.
				if (itemData.Cash > 0) {
					payPriceText = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_TEXT_PRICE_CASH"), (itemData.Cash / 100.0f).ToString ("#.#"));
					priceColor = NGUIMath.HexToColor(2432546815);
				}
				else if (itemData.ItemValue [0].Rune > 0) {
					payPriceText = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_TEXT_PRICE_RUNE"), itemData.ItemValue [0].Rune);
					priceColor = NGUIMath.HexToColor(3942879487);
				}
				else {
					payPriceText = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_TEXT_PRICE_GOLD"), itemData.Gold);
					priceColor = NGUIMath.HexToColor(4289868287);
				}

				if (mBuyGoldType == eBuyGoldType.Gold) {
					buySlotAmount = transform.Find ("Obj_GoldBuyPopup/Obj_goldGroup/Button_" + (i+1) + "/Label").gameObject.GetComponent<UILabel> ();
					buySlotPrice = transform.Find ("Obj_GoldBuyPopup/Obj_goldGroup/Button_" + (i+1) + "/Label2").gameObject.GetComponent<UILabel> ();
				}
				else if (mBuyGoldType == eBuyGoldType.Rune)	{
					buySlotAmount = transform.Find ("Obj_GoldBuyPopup/Obj_runeGroup/Button_" + (i+1) + "/Label").gameObject.GetComponent<UILabel> ();
					buySlotPrice = transform.Find ("Obj_GoldBuyPopup/Obj_runeGroup/Button_" + (i+1) + "/Label2").gameObject.GetComponent<UILabel> ();
				}		

				buySlotAmount.text = itemData.ItemValue [0].Day.ToString ();
				buySlotPrice.text = payPriceText;
				buySlotPrice.color = priceColor;

				++i;

				if(i>=MAX_MONETARY_ITEM_COUNT)
				{
					break;
				}
			}
		
			OnClickBuyGold1 ();
		}

		/// <summary>
		/// Resolves a popup slot to its shop item through the current tab's slot array. With tab
		/// None, or a slot that holds -1, it returns a new stShop_ItemData instead.
		/// </summary>
		stShop_ItemData GetBuyItemDataByType(int indexInPopup)
		{
			int itemDataIndex = -1;
			if (mBuyGoldType == eBuyGoldType.Gold) {
				itemDataIndex = goldItemDataIndex[indexInPopup];
			} else if (mBuyGoldType == eBuyGoldType.Rune) {
				itemDataIndex = runeItemDataIndex[indexInPopup];
			}
			if (itemDataIndex == -1)
			{
				return new stShop_ItemData();
			}
			return ShopManager.Instance.GetItemList () [itemDataIndex];
		}

		/// <summary>
		/// Selects a slot. Indices outside the checked range and items with Index 0 are ignored;
		/// otherwise the price labels are refreshed and mBuyGoldTab remembers the slot for
		/// OnBuyGold.
		/// </summary>
		void OnClickBuyMonetaryItem(int indexInPopup)
		{
			if (indexInPopup < 0 || indexInPopup > MAX_MONETARY_ITEM_COUNT) {
				return;
			}

			stShop_ItemData itemData = GetBuyItemDataByType (indexInPopup);
			if(itemData.Index == 0)
			{
				return;
			}

			RefreshMonetaryAmountPriceLabel (itemData);
			mBuyGoldTab = indexInPopup;
		}

		/// <summary>
		/// The Button_1 to Button_5 handlers map to slots 0 to 4.
		/// </summary>
		void OnClickBuyGold1()
		{
			OnClickBuyMonetaryItem (0);
		}

		void OnClickBuyGold2()
		{
			OnClickBuyMonetaryItem (1);
		}

		void OnClickBuyGold3()
		{
			OnClickBuyMonetaryItem (2);
		}
	
		void OnClickBuyGold4()
		{
			OnClickBuyMonetaryItem (3);
		}

		void OnClickBuyGold5()
		{
			OnClickBuyMonetaryItem (4);
		}

		/// <summary>
		/// Buys the selected slot, picking the currency in the same order as the price text: cash,
		/// then runes, then gold. Runes are checked against the discounted price first, and a
		/// shortfall opens the recharge dialog instead. The popup is hidden as soon as the request
		/// has been started, before any callback runs.
		/// </summary>
		void OnBuyGold()
		{
			stShop_ItemData data = new stShop_ItemData();
			if (mBuyGoldType == eBuyGoldType.Gold) {
				data = ShopManager.Instance.GetItemList () [goldItemDataIndex [mBuyGoldTab]];
			}
			else if (mBuyGoldType == eBuyGoldType.Rune) {
				data = ShopManager.Instance.GetItemList () [runeItemDataIndex [mBuyGoldTab]];
			}

			if (data.Index == 0) {
				return;
			}

			ShopManager.MonetaryType monetaryType;
			if (data.Cash > 0)
			{
				monetaryType = ShopManager.MonetaryType.CASH;
			}
			else if (data.ItemValue [0].Rune > 0) {
				monetaryType = ShopManager.MonetaryType.RUNE;

				if (PlayerPawn.Instance.MyRune < ShopScene.GetDiscountPrice(data.ItemValue [0].Rune, data.DiscountPercentage))
				{
					PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_RECHARGE_RUNE", "STR_POPUP_TITL_BUY", PopupData.DIALOG_OKANDCANCEL, onBuy_Rune);
					return;
				}
			} else {
				monetaryType = ShopManager.MonetaryType.GOLD;
			}

			if (monetaryType == ShopManager.MonetaryType.CASH) {
				// Nested callbacks: the billing purchase starts only after the purchase-condition
				// check calls back, and the buy packet with its order id is sent only when the
				// billing callback reports success.
				NetworkManager.RPGMInterface.SendPktCheckPurchaseConditionAsync (() => {
					BillingService.Instance.Purchase (data.Id, (bool success, int shopId, string orderId) => {
						Debug.Log (string.Format ("Purchase {0} shopId:{1} orderId:{2}", success, shopId, orderId));
						if (success) {
						NetworkManager.RPGMInterface.SendPktBuyItem (shopId, orderId);
						}
					});
				});
			}
			else {
				NetworkManager.RPGMInterface.SendPktBuyItem (data.Id);
			}
			HideGoldBuyPopup ();
		}

		/// <summary>
		/// OK of the recharge dialog; reopens the buy popup on the rune tab.
		/// </summary>
		void onBuy_Rune()
		{
			ShowBuyPopupRune ();
		}

		/// <summary>
		/// After the tutorial, opens the quest page for the first uncleared quest, scanning
		/// AdventureQuestBooks in order and each book's quests in order. If every quest is cleared,
		/// i ends at the array length, and the main menu closes and the quest menu opens instead,
		/// with ClickDelay_100 enabled.
		/// </summary>
		void OnClickAdvantureQuestPopup()
		{
			if (TutorialManager.Instance.IsFinishedTutorial () == false) {
				return;
			}

			int i = 0;
			int questInfo = AdventureQuestBooks.Length;
			DataQuest firstQuestFinder = null;

			for(; i < AdventureQuestBooks.Length; ++i)
			{
				DataQuestBook questBook = DataQuestBook.GetByID (AdventureQuestBooks[i]);

				int j = 0;
				int questCount = questBook.GetQuestsCount();
				for(;j<questCount;++j)
				{
					DataQuest quest = questBook.GetQuests (j);

					if (PlayerPawn.Instance.GetSavedData ().CheckQuestClear ((int)quest.GetID ()) == false)
					{
						firstQuestFinder = quest;
						// 클리어하지 않은 것 첫번째 퀘스트 bookIndex, questIndex
						break;
					}
				}

				// j below questCount means the inner loop broke on an uncleared quest, so the
				// outer scan stops at this book.
				if (j < questCount) {
					break;
				}
			}

			// 모을 수 있는 것이 없음
			if (i >= questInfo) {
				SceneManager.Instance.TriggerMenu_Close ();
				SceneManager.Instance.TriggerMenu_Off_MainPanel ();

				SceneManager.Instance.GetSceneInstance ().transform.Find ("DelayControll/ClickDelay_100").gameObject.SetActive (true);

				SceneManager.Instance.TriggerMenu_Quest (0.3f);
				SceneManager.Instance.PushMenuLocation (EMainMenuLocation.MainMenu_None, EMainMenuLocation.MainMenu_Quest);
			} else {
				OpenQuestPopup (firstQuestFinder);
			}
		}

		/// <summary>
		/// Works like the adventure version but only over quest book 1; a missing book does
		/// nothing.
		/// </summary>
		void OnClickDailyQuestPopup()
		{
			if (TutorialManager.Instance.IsFinishedTutorial () == false) {
				return;
			}

			DataQuestBook firstQuest = DataQuestBook.GetByID (1);
			if(firstQuest == null)
			{
				return;
			}

			int j = 0;
			int questCount = firstQuest.GetQuestsCount();
			DataQuest firstQuestFinder = null;

			for(;j<questCount;++j)
			{
				DataQuest quest = firstQuest.GetQuests (j);

				if (PlayerPawn.Instance.GetSavedData ().CheckQuestClear ((int)quest.GetID ()) == false)
				{
					firstQuestFinder = quest;
					// 클리어하지 않은 것 첫번째 퀘스트 bookIndex, questIndex
					break;
				}
			}

			// 모을 수 있는 것이 없음
			if (j >= questCount) {
				SceneManager.Instance.TriggerMenu_Close ();
				SceneManager.Instance.TriggerMenu_Off_MainPanel ();

				SceneManager.Instance.GetSceneInstance ().transform.Find ("DelayControll/ClickDelay_100").gameObject.SetActive (true);

				SceneManager.Instance.TriggerMenu_Quest (0.3f);
				SceneManager.Instance.PushMenuLocation (EMainMenuLocation.MainMenu_None, EMainMenuLocation.MainMenu_Quest);
			} else {
				OpenQuestPopup (firstQuestFinder);
			}
		}

		/// <summary>
		/// Fills the page of Obj_QuestPopup from the quest data and the player's saved objective
		/// progress, shown as text then done/needed, so 3 of 10 reads "... 3/10". Objective lines
		/// are written only when the quest has text for them, and Label_Quest4 is always cleared.
		/// The quest id goes into the page's UICommonParam slot 0 for OnMoveToQuest, and the page
		/// shows with the book hidden.
		/// </summary>
		void OpenQuestPopup(DataQuest Quest)
		{
			if (Quest == null) {
				return;
			}
			GameObject kPopup = transform.Find ("Obj_QuestPopup").gameObject;
			GameObject kPage = kPopup.transform.Find ("QuestPage").gameObject;
			GameObject kBook = kPopup.transform.Find ("QuestBook").gameObject;

			int nQuestId = (int)Quest.GetID ();
			int nObj1Con = PlayerPawn.Instance.GetSavedData ().GetQuestObjectiveQty(nQuestId, 0);
			int nObj2Con = PlayerPawn.Instance.GetSavedData ().GetQuestObjectiveQty(nQuestId, 1);
			int nObj3Con = PlayerPawn.Instance.GetSavedData ().GetQuestObjectiveQty(nQuestId, 2);

			//Quest Name
			kPage.transform.Find ("Label_QuestName").GetComponent<UILabel> ().text = 
				string.Format ("{0}", RPGM.UI.RPGMLocalization.instance.Get (EStringTable.eQUEST, Quest.GetTITLE ()));
			//Quest Text
			kPage.transform.Find ("Label_Quest Info").GetComponent<UILabel> ().text = 
				string.Format ("{0}", RPGM.UI.RPGMLocalization.instance.Get (EStringTable.eQUEST, Quest.GetDETAIL_TEXT ()));
			//Quest obj1
			if (!string.IsNullOrEmpty (Quest.GetOBJ1TEXT ())) {
				kPage.transform.Find ("Quest/Label_Quest1").GetComponent<UILabel> ().text = 
					string.Format ("{0} {1}/{2}", RPGM.UI.RPGMLocalization.instance.Get (EStringTable.eQUEST, Quest.GetOBJ1TEXT ()), nObj1Con, Quest.GetOBJ1QTY ());
			}
			//Quest obj2
			if (!string.IsNullOrEmpty (Quest.GetOBJ2TEXT ())) {
				kPage.transform.Find ("Quest/Label_Quest2").GetComponent<UILabel> ().text = 
					string.Format ("{0} {1}/{2}", RPGM.UI.RPGMLocalization.instance.Get (EStringTable.eQUEST, Quest.GetOBJ2TEXT ()), nObj2Con, Quest.GetOBJ2QTY ());
			}
			//Quest obj3
			if (!string.IsNullOrEmpty (Quest.GetOBJ3TEXT ())) {
				kPage.transform.Find ("Quest/Label_Quest3").GetComponent<UILabel> ().text = 
					string.Format ("{0} {1}/{2}", RPGM.UI.RPGMLocalization.instance.Get (EStringTable.eQUEST, Quest.GetOBJ3TEXT ()), nObj3Con, Quest.GetOBJ3QTY ());
			}
			kPage.transform.Find ("Quest/Label_Quest4").GetComponent<UILabel> ().text =string.Empty;

			//Reward
			// 0이 초과하면 Dia
			bool isDia = 0 < Quest.GetREWARD_RUNE() ? true : false;
			if (isDia)
			{
				kPage.transform.Find ("Icon_Gold").gameObject.SetActive(false);
				kPage.transform.Find ("Icon_Dia").gameObject.SetActive(true);

				kPage.transform.Find ("Label_Reward").GetComponent<UILabel>().text = 
					string.Format ("{0}", Quest.GetREWARD_RUNE());
			}
			// 이외는 Gold
			else {
				kPage.transform.Find ("Icon_Gold").gameObject.SetActive(true);
				kPage.transform.Find ("Icon_Dia").gameObject.SetActive(false);

				kPage.transform.Find ("Label_Reward").GetComponent<UILabel>().text = 
					string.Format ("{0}", Quest.GetREWARD_GOLD());
			}

			kPage.GetComponent<UICommonParam>().SetIntParam(0, nQuestId);

			kPage.SetActive (true);
			kBook.SetActive (false);

			kPopup.SetActive (true);
		}

		/// <summary>
		/// Go-to button of the quest popup. The main menu is closed first. With the book view
		/// active it opens the quest menu. With the page active it reads the stored quest id and
		/// opens the screen for the quest's location: ranking for PVP, wanted, challenge lobby,
		/// shop, or the dungeon screens. The popup is hidden on every path.
		/// </summary>
		void OnMoveToQuest()
		{
			GameObject kPopup = transform.Find ("Obj_QuestPopup").gameObject;
			GameObject kPage = kPopup.transform.Find ("QuestPage").gameObject;
			GameObject kBook = kPopup.transform.Find ("QuestBook").gameObject;

			SceneManager.Instance.TriggerMenu_Close ();
			SceneManager.Instance.TriggerMenu_Off_MainPanel ();

			SceneManager.Instance.GetSceneInstance ().transform.Find ("DelayControll/ClickDelay_100").gameObject.SetActive (true);

			if (kBook.activeSelf == true) {
				SceneManager.Instance.TriggerMenu_Quest (0.3f);
				SceneManager.Instance.PushMenuLocation (EMainMenuLocation.MainMenu_None, EMainMenuLocation.MainMenu_Quest);
			} else {
				if(kPage.activeSelf == true)
				{
					int nQuestId = kPage.GetComponent<UICommonParam>().GetIntParam(0);

					DataQuest DataQuest_value  = DataQuest.GetByID(nQuestId);
					EQUEST_LOCATION_TYPE Type = Global.GetQuestLocationByFloorId((int)DataQuest_value.GetDungeonFloor ());

					// PVP
					if(Type == EQUEST_LOCATION_TYPE.QL_PVP)
					{
						SceneManager.Instance.TriggerMenu_Ranking(0.3f);
						SceneManager.Instance.PushMenuLocation (EMainMenuLocation.MainMenu_None, EMainMenuLocation.MainMenu_Ranking);
					}
					//  Wanted
					else if(Type == EQUEST_LOCATION_TYPE.QL_WANTED)
					{
						SceneManager.Instance.TriggerMenu_Enter_Wanted(0.3f);
						SceneManager.Instance.PushMenuLocation (EMainMenuLocation.MainMenu_None, EMainMenuLocation.MainMenu_Wanted);
					}
					// Challenge
					else if(Type == EQUEST_LOCATION_TYPE.QL_CHALLENGE)
					{
						SceneManager.Instance.TriggerMenu_ChallengeMode(0.3f);
						SceneManager.Instance.PushMenuLocation (EMainMenuLocation.MainMenu_None, EMainMenuLocation.MainMenu_ChallengeModeLobby);
					}
					// Shop
					else if(Type == EQUEST_LOCATION_TYPE.QL_SHOP)
					{
						SceneManager.Instance.TriggerMenu_Shop(0.3f);
						SceneManager.Instance.PushMenuLocation (EMainMenuLocation.MainMenu_None, EMainMenuLocation.MainMenu_Shop);
					}
					//Dungeon
					else if(Type == EQUEST_LOCATION_TYPE.QL_DUNGEON)
					{
						// The dungeon comes from the floor id's enum name: characters 20 and 21
						// are parsed as a number and one is subtracted, so a name that reads "03"
						// there gives dungeon index 2. Ids at or past MAX, or names shorter than
						// 22 characters, leave the index at -1.
						int FloorId = (int)DataQuest_value.GetDungeonFloor ();

						string sFloorId = string.Empty;

						int nTargetDungeonIndex = -1;
						int nTargetDungeonDifficulty = -1;
						int nTargetDungeonFloor = -1;

						if(FloorId < (int)(DataDungeonFloor.eDungeonFloorIds.MAX))
						{
							sFloorId = ((DataDungeonFloor.eDungeonFloorIds)FloorId).ToString();
						}

						if (sFloorId.Length >= 22 && Int32.TryParse (sFloorId.Substring (20, 2), out nTargetDungeonIndex)) {
							--nTargetDungeonIndex;
						}

						// Searches every level and floor of that dungeon for the floor id. The
						// first match sets the difficulty and floor index, and the second break
						// then leaves the level loop.
						if (nTargetDungeonIndex >= 0) {
							DataDungeon dataDungeon = DataDungeon.GetByID (nTargetDungeonIndex);
							for (int j = 0; j < dataDungeon.GetLevelsCount (); ++j) {
								DataDungeonLevel dataDifficulty = dataDungeon.GetLevels (j);
								for (int k = 0; k < dataDifficulty.GetFloorsCount (); ++k) {
									DataDungeonFloor dataFloor = dataDifficulty.GetFloors (k);
									if (dataFloor.GetID () == FloorId) {
										nTargetDungeonDifficulty = j;
										nTargetDungeonFloor = k;
										break;
									}
								}
								if (nTargetDungeonDifficulty >= 0 && nTargetDungeonFloor >= 0) {
									break;
								}
							}
						}

						Debug.Log(string.Format("dungeon={0}, difficulty={1}, floor={2}", nTargetDungeonIndex, nTargetDungeonDifficulty, nTargetDungeonFloor));

						SceneManager.Instance.DungeonScene1.DungeonType = EDUNGEON_TYPE.EDT_MONSTER;

						// Unresolved indices fall back to the dungeon list. A resolved floor opens
						// the floor screen only when both the dungeon and the difficulty are
						// unlocked; otherwise the dungeon list opens with that dungeon
						// preselected.
						if (nTargetDungeonIndex < 0 || nTargetDungeonDifficulty < 0 || nTargetDungeonFloor < 0) {
							SceneManager.Instance.TriggerMenu_Enter_Dungeon (0.3f);
							SceneManager.Instance.PushMenuLocation (EMainMenuLocation.MainMenu_None, EMainMenuLocation.MainMenu_Dungeon1);
						} else {
							if (PlayerPawn.Instance.IsUnlockedDungeon (nTargetDungeonIndex) && PlayerPawn.Instance.IsUnlockedDungeonDifficulty (nTargetDungeonIndex, nTargetDungeonDifficulty)) {
								DungeonScene1.SelectedDungeounIndex = nTargetDungeonIndex;
								DungeonScene1.SelectedDungeounDifficulty = nTargetDungeonDifficulty;
								DungeonScene2.SetStaticFloorIndex (nTargetDungeonIndex, nTargetDungeonDifficulty, nTargetDungeonFloor);
								SceneManager.Instance.TriggerMenu_Dungeon2 (0.3f);
								SceneManager.Instance.PushMenuLocation (EMainMenuLocation.MainMenu_None, EMainMenuLocation.MainMenu_Dungeon2);
							} else {
								DungeonScene1.SetStaticDungeonIndex (nTargetDungeonIndex);
								SceneManager.Instance.TriggerMenu_Enter_Dungeon (0.3f);
								SceneManager.Instance.PushMenuLocation (EMainMenuLocation.MainMenu_None, EMainMenuLocation.MainMenu_Dungeon1);
							}
						}
					}
				}
			}

			kPopup.SetActive (false);
		}

		void OnClickEventPopup()
		{

		}

		/// <summary>
		/// Shows the event panel. The review entry switches to its off state once the review event
		/// is done, the recommend count is written, and each of the six EventDone marks shows when
		/// the count reaches its threshold: a count of 7 meets 1, 3 and 5, so EventDone01 to
		/// EventDone03 show.
		/// </summary>
		void ShowEventPopup()
		{
			if(PlayerPawn.Instance.MyCompletedReviewEvent)
			{
				NGUITools.SetActiveSelf(transform.Find("Obj_Event/Event/2/off").gameObject, true);
				NGUITools.SetActiveSelf(transform.Find("Obj_Event/Event/2/on").gameObject, false);
			}
			else
			{
				NGUITools.SetActiveSelf(transform.Find("Obj_Event/Event/2/off").gameObject, false);
				NGUITools.SetActiveSelf(transform.Find("Obj_Event/Event/2/on").gameObject, true);
			}

			UILabel count = transform.Find("Obj_Event/recommend/Label3").gameObject.GetComponent<UILabel>();
            count.text = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_POPUP_MSG_EVENT_RECOMMEND_NUMBER"), PlayerPawn.Instance.MyRecommenedCount);


            for (int i = 0; i < 6; ++i) {
				NGUITools.SetActiveSelf(transform.Find("Obj_Event/recommend/notice/EventDone/EventDone0"+(i+1)).gameObject, false);

				if(PlayerPawn.Instance.MyRecommenedCount >= EventRecommendValue[i])
				{
					NGUITools.SetActiveSelf(transform.Find("Obj_Event/recommend/notice/EventDone/EventDone0"+(i+1)).gameObject, true);
				}
			}

			NGUITools.SetActiveSelf(transform.Find("Obj_Event/Event").gameObject, true);
		}

		/// <summary>
		/// Sends the typed coupon code and clears the field.
		/// </summary>
		void OnClickEventCoupon()
		{
			UILabel inputText = transform.Find("Obj_Event/sign_up/Input1/Label_Input").gameObject.GetComponent<UILabel>();
			NetworkManager.RPGMInterface.SendPktEventUseCoupon(inputText.text);
			inputText.text = string.Empty;
		}

		/// <summary>
		/// Ignored once the review event is complete; otherwise switches the entry to its off state
		/// before PopupManager opens the review page.
		/// </summary>
		void OnClickEventReview()
		{
			if(PlayerPawn.Instance.MyCompletedReviewEvent == true)
			{
				return;
			}

			NGUITools.SetActiveSelf(transform.Find("Obj_Event/Event/2/off").gameObject, true);
			NGUITools.SetActiveSelf(transform.Find("Obj_Event/Event/2/on").gameObject, false);
            PopupManager.Instance.OnGotoReviewPage();
        }

		void OnClickRequestRecommend()
		{
		}

		/// <summary>
		/// Close of Obj_Ticket_OK: for event rewards it shows the next queued reward or finishes
		/// the queue, and for any other type it just hides the box.
		/// </summary>
		void OnCloseReward()
		{
			if (RewardPopupType == eRewardPopupType.EventReward || RewardPopupType == eRewardPopupType.EventReward_OpenEventPopup)
			{
				OpenEventReward(RewardPopupType);
			}
			else
			{
				NGUITools.SetActiveSelf(transform.Find("Obj_Ticket_OK").gameObject, false);
			}			
		}

		/// <summary>
		/// Shows the head of EventRewardList in Obj_Ticket_OK and removes it, so each call uses up
		/// one reward. With two rewards queued and EventReward_OpenEventPopup, the first call shows
		/// reward one, the next close shows reward two, and the close after that finds the list
		/// empty, hides the box and opens the event panel. A plain EventReward just hides the box
		/// at the end. Unknown reward types get an empty sprite and text.
		/// </summary>
		public void OpenEventReward(eRewardPopupType inType)
		{
			if (EventRewardList.Count <= 0)
			{
                if (inType == eRewardPopupType.EventReward)
				{
					NGUITools.SetActiveSelf(transform.Find("Obj_Ticket_OK").gameObject, false);
				}
				else if (inType == eRewardPopupType.EventReward_OpenEventPopup)
				{
					NGUITools.SetActiveSelf(transform.Find("Obj_Ticket_OK").gameObject, false);
					ShowEventPopup();
				}
				return;
			}

			// Stored so that OnCloseReward calls back with the same type.
			RewardPopupType = inType;

            UILabel count = transform.Find("Obj_Ticket_OK/Dialog/Unique/Label_CardNum").gameObject.GetComponent<UILabel>();
            count.text = "X" + EventRewardList[0].RewardNum;

			UILabel title = transform.Find("Obj_Ticket_OK/Dialog/Label_Title").gameObject.GetComponent<UILabel>();
            title.text = RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_POPUP_MSG_EVENT_TITLE");

			UILabel label = transform.Find("Obj_Ticket_OK/Dialog/Label_Message").gameObject.GetComponent<UILabel>();
			UISprite sprite = transform.Find("Obj_Ticket_OK/Dialog/Unique/Sprite (Battle_RedCard1)").gameObject.GetComponent<UISprite>();

			string labelText;
			string spriteText;
			if (EventRewardList[0].RewardType == EventRewardData.EventRewardType.Gold)
			{
				spriteText = "SellingGold";
                labelText = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_POPUP_MSG_EVENT_BONUS_GOLD"), EventRewardList[0].RewardNum);
			}
			else if (EventRewardList[0].RewardType == EventRewardData.EventRewardType.Rune)
			{
				spriteText = "SellingRune";
                labelText = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_POPUP_MSG_EVENT_BONUS_RUNE"), EventRewardList[0].RewardNum);
            }
			else if (EventRewardList[0].RewardType == EventRewardData.EventRewardType.NormalTicket)
			{
				spriteText = "TiCk0101";
                labelText = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_POPUP_MSG_EVENT_NORMAL_TICKET"), EventRewardList[0].RewardNum);
            }
			else if (EventRewardList[0].RewardType == EventRewardData.EventRewardType.PremiumTicket)
			{
				spriteText = "TiCk0102";
                labelText = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_POPUP_MSG_EVENT_PREMIUM_TICKET"), EventRewardList[0].RewardNum);
            }
			else if (EventRewardList[0].RewardType == EventRewardData.EventRewardType.Recommend_Rune)
			{
				spriteText = "SellingRune";
                labelText = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_POPUP_MSG_EVENT_RECOMMEND"), EventRewardList[0].Data, EventRewardList[0].RewardNum);
            }
			else if (EventRewardList[0].RewardType == EventRewardData.EventRewardType.CardPack)
			{
				//그림 먼저, 글씨 나중임
				spriteText = ShopManager.Instance.GetCardDataByShopId(EventRewardList[0].Data).SpriteName;
                labelText = string.Format(RPGM.UI.RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_POPUP_MSG_EVENT_BONUS_CARDPACK"), EventRewardList[0].RewardNum);
            }
			else
			{
				spriteText = string.Empty;
				labelText = string.Empty;
			}

			sprite.atlas = UITextureManager.Instance.GetShopItemAtlas(spriteText);
			sprite.spriteName = spriteText;
			label.text = labelText;

			EventRewardList.RemoveAt(0);

			NGUITools.SetActiveSelf(transform.Find("Obj_Ticket_OK").gameObject, true);
		}

		/// <summary>
		/// Appends a reward to the queue without showing it; OpenEventReward shows them in the
		/// order they were added. inData is the extra value the Recommend_Rune message formats and
		/// the CardPack type uses as the shop id for its sprite.
		/// </summary>
		public void AddEventReward(EventRewardData.EventRewardType inType, int inCount, int inData = 0)
		{
			EventRewardData newReward = new EventRewardData();
			newReward.RewardType = inType;
			newReward.RewardNum = inCount;
			newReward.Data = inData;

			EventRewardList.Add(newReward);
		}

		//Coupon
		public void OpenCouponPopup()
		{
			transform.Find("Obj_Coupon").gameObject.SetActive(true);
		}

		void CloseCouponPopup()
		{
			transform.Find("Obj_Coupon").gameObject.SetActive(false);
		}

		/// <summary>
		/// Sends the coupon code, clears the input and closes the coupon popup without waiting for
		/// any result.
		/// </summary>
		void OnClickCouponSubmit()
		{
			UILabel inputText = transform.Find("Obj_Coupon/Panel/Input1/Label_Input").gameObject.GetComponent<UILabel>();
			NetworkManager.RPGMInterface.SendPktEventUseCoupon(inputText.text);
			inputText.text = string.Empty;

			CloseCouponPopup();
		}

		//Notice
		public void ShowNotice()
		{
			// This overload takes no text: it fetches the announcement through LinkUtils and hands
			// it to SceneManager's web view callback, apart from the Obj_Notice banner of
			// ShowNotice(string).
			LinkUtils.GetAnnounce(SceneManager.Instance.OpenWebViewCallback);
		}

		/// <summary>
		/// Closing the web notice also closes the web view and restores the tutorial.
		/// </summary>
		void OnCloseNotice()
		{
			NGUITools.SetActiveSelf(transform.Find("Web_Notice").gameObject, false);
			WebViewManager.Instance.CloseWeb();
			
			TutorialManager.Instance.RestoreTutorial();
		}

		/// <summary>
		/// Writes config.txt with two tab-separated lines: "MainTheme" with True or False from
		/// OPT_MainTheme, and "Notice" with today's month and day. It then closes the notice like
		/// OnCloseNotice.
		/// </summary>
		void OnCloseNoticeOneday()
		{
			StreamWriter sw = FileUtility.GetFileStreamWriter("config.txt");
			bool bOn;
			if (PlayerPawn.Instance.OPT_MainTheme)
            {
				bOn = true;
			}
			else
            {
				bOn = false;
			}
			string text = string.Format("{0}\t{1}", "MainTheme", bOn.ToString());
			sw.WriteLine(text);
			text = string.Format("{0}\t{1}\t{2}", "Notice", System.DateTime.Today.Month.ToString(), System.DateTime.Today.Day.ToString());
			sw.WriteLine(text);
			sw.Close();
			OnCloseNotice();
		}
		
		/// <summary>
		/// Closes the second web notice and the web view; the tutorial is restored only if
		/// mbShowRPGMNotice was set, and that flag is then cleared.
		/// </summary>
		void OnCloseNotice2()
		{
			NGUITools.SetActiveSelf(transform.Find("Web_Notice2").gameObject, false);

			WebViewManager.Instance.CloseWeb();

			if (mbShowRPGMNotice == true)
			{
				TutorialManager.Instance.RestoreTutorial();
				mbShowRPGMNotice = false;
			}
		}

		void OpenRPGMNotice()
		{
			LinkUtils.GetAnnounce(SceneManager.Instance.OpenWebViewCallback);
		}

		/// <summary>
		/// Fills the ranking bonus panel with the joker sprite and the rating before and after, and
		/// sets the bonus flag; the panel appears only when ShowPVPRatingReward runs.
		/// </summary>
		public void SetPVPRatingReward(int inJokerType, int inRating,int inAfterRating, int inJokerCount)
        {
			mbShowPVPRatingBonus = true;

			UISprite inSprite = transform.Find("Obj_RankingBonus/Dialog/Unique/Sprite (Battle_RedCard1)").gameObject.GetComponent<UISprite>();
			inSprite.atlas = UITextureManager.Instance.GetShopItemAtlas(Global.GetJokerCardCode(inJokerType));
			inSprite.spriteName = Global.GetJokerCardCode(inJokerType);

			UILabel labelRank = transform.Find("Obj_RankingBonus/Dialog/Label_Message0_0").gameObject.GetComponent<UILabel>();
            labelRank.text = "" + inRating;

			UILabel labelaafterRank = transform.Find("Obj_RankingBonus/Dialog/Label_Message1_0").gameObject.GetComponent<UILabel>();
			labelaafterRank.text = "" + inAfterRating;
        }

		void ShowPVPRatingReward()
        {
			if(mbShowPVPRatingBonus)
				NGUITools.SetActiveSelf(transform.Find("Obj_RankingBonus").gameObject, true);
        }

		void OnKeepRating()
		{
			NGUITools.SetActiveSelf(transform.Find("Obj_RankingBonus").gameObject, false);
		}

		void OnPVPRatingRewardReceive()
		{
			mbShowPVPRatingBonus = true;
			NGUITools.SetActiveSelf(transform.Find("Obj_RankingBonus").gameObject, false);
        }

        /// <summary>
        /// Single-card result: activates Obj_Card and its single-card popup, hides the buy popup,
        /// and runs CardPackPopup's confirm coroutine on this component before hiding CardNumber.
        /// Because the coroutine runs on this component, it depends on this object staying active.
        /// The list overload does the same with Obj_GetItemPackPopup.
        /// </summary>
        public void SetCardConfirmPopup(PlayerCard card, int shopIndex)
        {
            transform.Find("Obj_Card/Obj_BuyItemPopup").gameObject.SetActive(false);
            transform.Find("Obj_Card").gameObject.SetActive(true);
            transform.Find("Obj_Card/Obj_GetItemPopup").gameObject.SetActive(true);
            StartCoroutine(transform.Find("Obj_Card").GetComponent<CardPackPopup>().SetCardPackConfirmPopup(card, shopIndex));
            transform.Find("Obj_Card/Obj_GetItemPopup/CardNumber").gameObject.SetActive(false);
        }

        public void SetCardConfirmPopup(List<PlayerCard> cardList, int shopIndex)
        {
            transform.Find("Obj_Card").gameObject.SetActive(true);
            transform.Find("Obj_Card/Obj_BuyItemPopup").gameObject.SetActive(false);
            transform.Find("Obj_Card/Obj_GetItemPackPopup").gameObject.SetActive(true);
            StartCoroutine(transform.Find("Obj_Card").GetComponent<CardPackPopup>().SetCardPackConfirmPopup(cardList, shopIndex));
            transform.Find("Obj_Card/Obj_GetItemPackPopup/CardNumber").gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the single-card popup with CardNumber hidden; it fills in no card data itself.
        /// </summary>
        public void OpenCardPackPopup(long nUniqueID)
        {
            transform.Find("Obj_Card").gameObject.SetActive(true);
            transform.Find("Obj_Card/Obj_GetItemPopup").gameObject.SetActive(true);
            transform.Find("Obj_Card/Obj_GetItemPopup/CardNumber").gameObject.SetActive(false);
        }

        /// <summary>
        /// Both of these hand the call to the CardPackPopup on Obj_Card.
        /// </summary>
        public void OnCloseCardPackPopup()
        {
            transform.Find("Obj_Card").GetComponent<CardPackPopup>().OnCardConfirmClick();
        }

        public void OpenUseCardPackPopup(int shopIndex)
        {
            transform.Find("Obj_Card").GetComponent<CardPackPopup>().OnUseCardPack(shopIndex);
        }

        /// <summary>
        /// Event card box for a limited dungeon: count as "X" plus the number, the pack sprite from
        /// the legacy shop card lookup, and the dungeon name as the message.
        /// </summary>
        public void OnLimitedDungeonCardPack(int nCardPackType, int nCardPackCnt, int nDungeonId)
        {
            transform.Find("Obj_Card_Event").gameObject.SetActive(true);

            transform.Find("Obj_Card_Event/Dialog/Unique/Label_CardNum").GetComponent<UILabel>().text = String.Format("X{0}", nCardPackCnt);

            stShop_ItemData CardData_value = ShopManager.Instance.Legacy_GetCardData_DoNoUseThisFunction_ShouldBeEliminatedSoon(nCardPackType);

            transform.Find("Obj_Card_Event/Dialog/Unique/Sprite (Battle_RedCard1)").GetComponent<UISprite>().atlas = UITextureManager.Instance.GetShopItemAtlas(CardData_value.SpriteName);
            transform.Find("Obj_Card_Event/Dialog/Unique/Sprite (Battle_RedCard1)").GetComponent<UISprite>().spriteName = CardData_value.SpriteName;
            
            transform.Find("Obj_Card_Event/Dialog/Label_Message").GetComponent<UILabel>().text = Global.GetLimitedDungeonName(nDungeonId);
        }

        #region OnClick

        /// <summary>
        /// Turns off all tutorials and saves the tutorial step "Done".
        /// </summary>
        void ForceFinishTutorial()
        {
            TutorialManager.Instance.TurnOffAllTutorial();
            TutorialManager.Instance.SaveTutorialStep("Done", true);
        }

		/// <summary>
		/// Opening and closing the auth type chooser do nothing if the child is missing.
		/// </summary>
		public void OpenSelectAuthTypePopup()
		{
			Transform t_popup = transform.Find("Obj_SelectAuthType");
			if (null == t_popup) {
				return;
			}
			t_popup.gameObject.SetActive(true);
		}

		public void CloseSelectAuthTypePopup()
		{
			Transform t_popup = transform.Find("Obj_SelectAuthType");
			if (null == t_popup) {
				return;
			}
			t_popup.gameObject.SetActive(false);
		}

		/// <summary>
		/// The guest choice sets bind type 1 and asks the server to bind at once, without any
		/// social sign-in.
		/// </summary>
		void OnSelectAuthGuest()
		{
			CloseSelectAuthTypePopup ();

			PlayerPawn.Instance.MyAccountBindType = 1;
			NetworkManager.AuthInterface.BindSocialInsert ();
		}

		void OnSelectAuthFacebook()
		{
			CloseSelectAuthTypePopup ();

			ProceedToAccountBindProcess((int)AccountBindInfo.EBindAccountType.Type_Facebook, true);
		}

		void OnSelectAuthGoogle()
		{
			CloseSelectAuthTypePopup ();
		
			ProceedToAccountBindProcess((int)AccountBindInfo.EBindAccountType.Type_Google, true);
		}

		/// <summary>
		/// Stores whether this bind starts from an empty guest, which decides whether a failed
		/// sign-in reopens the chooser. It then starts Facebook or Google sign-in; other types do
		/// nothing.
		/// </summary>
		public void ProceedToAccountBindProcess(int bindType, bool isGuestEmpty)
		{
			NetworkManager.AuthInterface.emptyGuest = isGuestEmpty;

			if (bindType == (int)AccountBindInfo.EBindAccountType.Type_Facebook) {
				SignInFacebook ();
			} else if (bindType == (int)AccountBindInfo.EBindAccountType.Type_Google) {
				SignInGoogle ();
			}
		}

		/// <summary>
		/// Shows the receiving-data notice, then initializes the SDK; its callback continues in
		/// SignInOrLogInInternal as a sign-in.
		/// </summary>
		public void SignInFacebook() {
			NetworkManager.RPGMInterface.PushNetworkNotice ("STR_POPUP_MSG_RECEIVING_DATA");
			SocialUtils.InitFacebookAsync(OnSignInFacebook);
		}

		public void SignInGoogle() {
			NetworkManager.RPGMInterface.PushNetworkNotice ("STR_POPUP_MSG_RECEIVING_DATA");
			SocialUtils.InitGooglePlay(OnSignInGoogle);
		}

		void OnSignInFacebook()
		{
			SignInOrLogInInternal ((int)AccountBindInfo.EBindAccountType.Type_Facebook, true);
		}

		void OnSignInGoogle()
		{
			SignInOrLogInInternal ((int)AccountBindInfo.EBindAccountType.Type_Google, true);
		}

		/// <summary>
		/// Logs in with the stored bind type. Guests open a session directly, while Facebook and
		/// Google first initialize their SDK and continue in SignInOrLogInInternal as a log-in.
		/// </summary>
		public void Login()
		{
			NetworkManager.RPGMInterface.PushNetworkNotice ("STR_POPUP_MSG_RECEIVING_DATA");
			if (PlayerPawn.Instance.MyAccountBindType == (int)AccountBindInfo.EBindAccountType.Type_Guest) {
				NetworkManager.AuthInterface.OpenSession ();
			} else if (PlayerPawn.Instance.MyAccountBindType == (int)AccountBindInfo.EBindAccountType.Type_Facebook) {
				SocialUtils.InitFacebookAsync (OnLogInFacebook);
			} else if (PlayerPawn.Instance.MyAccountBindType == (int)AccountBindInfo.EBindAccountType.Type_Google) {
				SocialUtils.InitGooglePlay (OnLogInGoogle);
			}
		}

		void OnLogInFacebook()
		{
			SignInOrLogInInternal ((int)AccountBindInfo.EBindAccountType.Type_Facebook, false);
		}

		void OnLogInGoogle()
		{
			SignInOrLogInInternal ((int)AccountBindInfo.EBindAccountType.Type_Google, false);
		}

		/// <summary>
		/// Shared end of sign-in and log-in: it asks for GET_ACCOUNTS, signs in to the social
		/// platform, then fetches the access token. On success it stores the bind type, updates the
		/// main user info, and then either binds the account (sign-in) or opens a session and pops
		/// the notice (log-in). A refused permission also shows a dialog. A refusal or a failed
		/// sign-in pops the notice and, for an empty guest, reopens the auth chooser.
		/// </summary>
		void SignInOrLogInInternal(int accountBindType, bool isSignIn)
		{
			Debug.Log (string.Format ("LogInInternal BindType:{0} isSignIn:{1}", accountBindType, isSignIn));

			PermissionUtils.CheckPermission("android.permission.GET_ACCOUNTS", 
				(bool result)=>{
					if(result == true)
					{
						SocialUtils.SignInAsync(
							(bool succeed)=>{
								if(succeed == true)
								{
									Debug.Log(string.Format("SignIn succeed. Id:{0}", Social.localUser.id));
									SocialUtils.GetLocalUserAccessTokenAsync(this, 
										()=>{
											Debug.Log("UserAccessToken succeed.");
											PlayerPawn.Instance.MyAccountBindType = accountBindType;
											SceneManager.Instance.SetMainUserInfo();

											if (isSignIn == true) {
												Debug.Log ("BindSocialUser");
												NetworkManager.AuthInterface.BindSocialInsert ();
											} else {
												NetworkManager.AuthInterface.OpenSession ();
												NetworkManager.RPGMInterface.PopNetworkNotice();
											}
										}
									);
								}
								else {
									Debug.Log("SignIn fail.");
									NetworkManager.RPGMInterface.PopNetworkNotice();
									if(NetworkManager.AuthInterface.emptyGuest == true)
									{
										OpenSelectAuthTypePopup();
									}
								}
							}
						);
					}
					else {
						Debug.Log("SignIn cancel.");
						NetworkManager.RPGMInterface.PopNetworkNotice();
						PopupManager.Instance.PushPopupDialog(RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_POPUP_MSG_CONTACT_REFUSE"), "PermissionCheck", PopupData.DIALOG_OK);

						if(NetworkManager.AuthInterface.emptyGuest == true)
						{
							OpenSelectAuthTypePopup();
						}
					}
				}
			);
		}

		/// <summary>
		/// Clears network notices and labels the restore and bind-new buttons for the Facebook or
		/// Google bind type; any other bind type, or a missing popup, returns without opening
		/// anything.
		/// </summary>
		public void OpenSelectRestoreOrBindNewPopup()
		{
			NetworkManager.RPGMInterface.ClearNetworkNotice ();

			string authTypeLabel;
			string restoreLabel;
			string bindNewLabel;
			if (PlayerPawn.Instance.MyAccountBindType == (int)AccountBindInfo.EBindAccountType.Type_Facebook) {
				authTypeLabel = RPGMLocalization.instance.Get (EStringTable.eSTR_STATIC, "STR_FACEBOOK");
				restoreLabel = RPGMLocalization.instance.Get (EStringTable.eSTR_STATIC, "STR_AUTH_FACEBOOK_OLD");
				bindNewLabel = RPGMLocalization.instance.Get (EStringTable.eSTR_STATIC, "STR_AUTH_FACEBOOK_NEW");
			} else if (PlayerPawn.Instance.MyAccountBindType == (int)AccountBindInfo.EBindAccountType.Type_Google) {
				authTypeLabel = RPGMLocalization.instance.Get (EStringTable.eSTR_STATIC, "STR_GOOGLE");
				restoreLabel = RPGMLocalization.instance.Get (EStringTable.eSTR_STATIC, "STR_AUTH_GOOGLE_OLD");
				bindNewLabel = RPGMLocalization.instance.Get (EStringTable.eSTR_STATIC, "STR_AUTH_GOOGLE_NEW");
			} else {
				return;
			}

			Transform t_popup = transform.Find("Obj_AccountRestoreOrBindNew");
			if (null == t_popup) {
				return;
			}
			
			Transform t_label = t_popup.Find ("Label");
			t_label.GetComponent<UILabel>().text = RPGMLocalization.instance.Get(EStringTable.eSTR_STATIC, "STR_AUTH_EXIST");

			Transform t_button0_label = t_popup.Find ("Restore_Button/Label");
			t_button0_label.GetComponent<UILabel> ().text = restoreLabel;

			Transform t_button1_label = t_popup.Find ("BindNew_Button/Label");
			t_button1_label.GetComponent<UILabel> ().text = bindNewLabel ;

			t_popup.gameObject.SetActive (true);
		}

		void CloseSelectRestoreOrBindNewPopup()
		{
			Transform t_popup = transform.Find("Obj_AccountRestoreOrBindNew");
			if (null == t_popup) {
				return;
			}
			t_popup.gameObject.SetActive(false);
		}

		/// <summary>
		/// Asks to confirm a restore; OK runs ProceedBindRestore, and cancel reopens the choice
		/// popup.
		/// </summary>
		void OnAccountRestoreClick()
		{
			CloseSelectRestoreOrBindNewPopup ();

			string authTypeLabel;
			if (PlayerPawn.Instance.MyAccountBindType == (int)AccountBindInfo.EBindAccountType.Type_Facebook) {
				authTypeLabel = RPGMLocalization.instance.Get (EStringTable.eSTR_STATIC, "STR_FACEBOOK");
			} else if (PlayerPawn.Instance.MyAccountBindType == (int)AccountBindInfo.EBindAccountType.Type_Google) {
				authTypeLabel = RPGMLocalization.instance.Get (EStringTable.eSTR_STATIC, "STR_GOOGLE");
			} else {
				return;
			}
			string message = string.Format (RPGMLocalization.instance.Get (EStringTable.eSTR_STATIC, "STR_AUTH_RESTORE"), authTypeLabel);
			PopupManager.Instance.PushPopupDialog (message, string.Empty, PopupData.DIALOG_OKANDCANCEL, ProceedBindRestore, OpenSelectRestoreOrBindNewPopup);
		}

		/// <summary>
		/// Pushes the receiving-data notice and calls BindSocialUpdateAndReconnect with
		/// prevBoundGuid.
		/// </summary>
		void ProceedBindRestore()
		{
			NetworkManager.RPGMInterface.PushNetworkNotice ("STR_POPUP_MSG_RECEIVING_DATA");
			NetworkManager.AuthInterface.BindSocialUpdateAndReconnect (prevBoundGuid);
		}

		/// <summary>
		/// Asks to confirm the bind-new choice; OK runs ProceedBindNew, which calls
		/// BindSocialUpdate, and cancel reopens the choice popup.
		/// </summary>
		void OnAccountBindNewClick()
		{
			CloseSelectRestoreOrBindNewPopup ();
			CloseSelectRestoreOrBindNewPopup ();

			string authTypeLabel;
			if (PlayerPawn.Instance.MyAccountBindType == (int)AccountBindInfo.EBindAccountType.Type_Facebook) {
				authTypeLabel = RPGMLocalization.instance.Get (EStringTable.eSTR_STATIC, "STR_FACEBOOK");
			} else if (PlayerPawn.Instance.MyAccountBindType == (int)AccountBindInfo.EBindAccountType.Type_Google) {
				authTypeLabel = RPGMLocalization.instance.Get (EStringTable.eSTR_STATIC, "STR_GOOGLE");
			} else {
				return;
			}
			string message = string.Format (RPGMLocalization.instance.Get (EStringTable.eSTR_STATIC, "STR_AUTH_LINK"), authTypeLabel);
			PopupManager.Instance.PushPopupDialog (message, string.Empty, PopupData.DIALOG_OKANDCANCEL, ProceedBindNew, OpenSelectRestoreOrBindNewPopup);
		}

		void ProceedBindNew()
		{
			NetworkManager.RPGMInterface.PushNetworkNotice ("STR_POPUP_MSG_RECEIVING_DATA");
			NetworkManager.AuthInterface.BindSocialUpdate ();
		}

		/// <summary>
		/// The alphas of both sprites, the glow and the label are set back to 1 before the popup
		/// shows and 00_Tween is enabled, so each showing starts from full opacity wherever an
		/// earlier tween left them.
		/// </summary>
		public void OpenBackToExitPopup()
		{
			Transform t_popup = transform.Find("Obj_BackToExit");
			if (null == t_popup) {
				return;
			}

			UITiledSprite t_sprite = t_popup.Find ("00_Left").GetComponent<UITiledSprite> ();

			UITiledSprite af_sprite = t_popup.Find ("01_Right").GetComponent<UITiledSprite> ();

			UISlicedSprite glow_sprite = t_popup.Find ("Glow/Glow01").GetComponent<UISlicedSprite> ();

			UILabel label = t_popup.Find ("Label_Left").GetComponent<UILabel> ();

			t_sprite.alpha = 1;
			af_sprite.alpha = 1;
			glow_sprite.alpha = 1;
			label.alpha = 1;

			t_popup.gameObject.SetActive(true);

			t_popup.Find("00_Tween").gameObject.SetActive(true);
		}

		/// <summary>
		/// Keeps the OK and cancel callbacks until the popup closes. useXButton toggles the close
		/// button, which closes without calling either one. A missing popup object returns before
		/// the callbacks are stored.
		/// </summary>
		public void OpenLimitedChallengeModeCancelPopup(PopupData.DelegateClick funcOk, PopupData.DelegateClick funcCancel, bool useXButton)
		{
			Transform t_popup = transform.Find("Obj_LimitedChallengeModeCancel");
			if (null == t_popup) {
				return;
			}

			limitedChallengeModeCancelPopup_OkFunc = funcOk;
			limitedChallengeModeCancelPopup_CancelFunc = funcCancel;

			Transform t_x_button = t_popup.Find ("Dialog/Button_Close");
			t_x_button.gameObject.SetActive (useXButton);

			t_popup.gameObject.SetActive(true);			
		}

		void CloseLimitedChallengeModeCancelPopup()
		{
			limitedChallengeModeCancelPopup_OkFunc = null;
			limitedChallengeModeCancelPopup_CancelFunc = null;

			Transform t_popup = transform.Find("Obj_LimitedChallengeModeCancel");
			if (null == t_popup) {
				return;
			}
			t_popup.gameObject.SetActive(false);
		}

		/// <summary>
		/// The callback is copied before closing because CloseLimitedChallengeModeCancelPopup nulls
		/// both fields. Calling it afterwards also means a callback that reopens the popup keeps
		/// its new callbacks.
		/// </summary>
		void OnLimitedChallangeModeCancelPopup_Ok()
		{
			PopupData.DelegateClick confirmOkFunc = limitedChallengeModeCancelPopup_OkFunc;
			CloseLimitedChallengeModeCancelPopup ();
			if (null != confirmOkFunc) {
				confirmOkFunc.Invoke();
			}
		}

		void OnLimitedChallangeModeCancelPopup_Cancel()
		{
			PopupData.DelegateClick confirmCancelFunc = limitedChallengeModeCancelPopup_CancelFunc;
			CloseLimitedChallengeModeCancelPopup ();
			if (null != confirmCancelFunc) {
				confirmCancelFunc.Invoke();
			}
		}

		/// <summary>
		/// The X button only closes; neither stored callback runs.
		/// </summary>
		void OnLimitedChallangeModeCancelPopup_X()
		{
			CloseLimitedChallengeModeCancelPopup ();
		}

		/// <summary>
		/// Sets the title and message of the defeat tooltip and shows it; a missing tooltip object
		/// is skipped quietly.
		/// </summary>
		public void OpenDefeatTooltip(string title, string msg)
		{
			Transform t_popup = transform.Find("Obj_Defeat_Tooltip");
			if (null == t_popup) {
				return;
			}

			Transform titleWindow = t_popup.Find ("Dialog/Label_Title");
			titleWindow.GetComponent<UILabel> ().text = title;

			Transform textWindow = t_popup.Find ("Dialog/Label_Message");
			textWindow.GetComponent<UILabel> ().text = msg;
			
			t_popup.gameObject.SetActive(true);
		}
        #endregion OnClick
    }
