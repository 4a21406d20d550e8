/*
 * Drives the deck-editing screen for a card game: a scrollable inventory grid of owned cards, ten
 * deck slots (main slots 0–4, sub slots 5–9), the leader avatar's disposition picker, filter
 * buttons, card sell and trade modes, and party power-point gauges. Awake starts InitScene, which
 * caches scene objects by hierarchy path. OnEnable then loads the player's deck through PlayerPawn
 * and resets the panels. Drag-and-drop goes through DraggingCardOnSlot while hovering and
 * IsAddedDeck on release; both hit-test slots with FindDeckIndex. Card changes go through
 * UpdateCardSlot, which updates the slot, the card's in-deck mark and PlayerPawn's current deck.
 * The inventory grid is culled by position through DeckGridStorage, which Update initializes the
 * frame after the first reposition, and save or revert commit or restore PlayerPawn's origin copy
 * of the deck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Depends on a fixed scene hierarchy; every child path looked up here must exist, because each
/// Find result is dereferenced at once.
/// </summary>
public class DeckEditScene : MonoBehaviour
{
    public delegate void FinishedTutorialHandler();

    /// <summary>
    /// Sell and trade both run in CardSell mode; BackupDeckEditType holds the tab to return to when
    /// either is cancelled.
    /// </summary>
    public enum EDeckEditType
    {
        MainDeck = 0,
        SubDeck,
        CardSell
    }

    /// <summary>
    /// Drag items carry one of these values. None marks an empty deck slot, and IsAddedDeck rejects
    /// drags of that type.
    /// </summary>
    public enum EDeckEditorItemType
    {
        None = 0,
        Joker,
        Ticket,
        CardPack,
        Card
    }

    private const float REPOSITION_DELAY_TIME = 1.0f;

    // Effect
    public GameObject particles;

    // MainPanel
    private UIPanel MainPanel;
    /// <summary>
    /// Read by FindDeckIndex to choose which slot range to hit-test, and by SetCardInGrid to decide
    /// whether new grid items get sell buttons.
    /// </summary>
    private EDeckEditType CurrentDeckEditType;
    /// <summary>
    /// Set only by tab switches and OnEnable, so the cancel handlers for sell and trade restore the
    /// last deck tab rather than CardSell.
    /// </summary>
    private EDeckEditType BackupDeckEditType;

    private GameObject MainDeckGrid;
    private GameObject SubDeckGrid;

    // Card Panel
    private UIPanel CardListPanel;
    private RPGMUIGrid CardListGrid;
    private UIDraggablePanel CardDragPanel;
    /// <summary>
    /// Spatial index of the inventory grid items, used by UpdateGridVisibility to activate only the
    /// items overlapping the inventory area.
    /// </summary>
    private DeckGridStorage mGridStorage = new DeckGridStorage();

    private GameObject CardPrefab;
    private GameObject CardOnObject;

    // Deck Panel
    private GameObject DeckSaveButton;
    private GameObject RestoreButton;
    
    // Avatar
    private UISprite DeckImage;
    private GameObject DeckRaceSymbol;
    private GameObject DeckRaceSymbolControl;
    private UILabel DeckDisposition;
    private UILabel DeckDescription;
    private UILabel CharcteristicLabel;
    /// <summary>
    /// Nine entries each, one per disposition index 0–8. Active marks the chosen disposition;
    /// Enable marks the ones the avatar allows.
    /// </summary>
    private GameObject[] DeckDispositionActive;
    private GameObject[] DeckDispositionEnable;

    /// <summary>
    /// Filter button roots. Index 0 is the "all" button, and each button has SelectOn and SelectOff
    /// children that the Refresh* methods activate to show the state.
    /// </summary>
    public GameObject[] RaceBtnObject;
    public GameObject[] JobGroupBtnObject;
    public GameObject[] RarityBtnObject;
    public GameObject[] TradeBtnClickObject;
    public GameObject[] TradeBtnActivateObject;

    // Scout PP
    private GameObject[] PartyPPObject;
    /// <summary>
    /// Rank thresholds for power-point phases 0–4, ordered S, A, B, C, D from highest to lowest;
    /// SetPPGrade uses entry 0 both as the full-bar value and as the S threshold.
    /// </summary>
    public static float[] PPGRADETABLE_1 = new float[5] { 1500.0f, 1200.0f, 900.0f, 600.0f, 300.0f };	
    public static float[] PPGRADETABLE_2 = new float[5] { 2500.0f, 2000.0f, 1500.0f, 1000.0f, 500.0f };	
    public static float[] PPGRADETABLE_3 = new float[5] { 4000.0f, 3200.0f, 2400.0f, 1600.0f, 800.0f };	
    public static float[] PPGRADETABLE_4 = new float[5] { 6000.0f, 4800.0f, 3600.0f, 2400.0f, 1200.0f };	
    public static float[] PPGRADETABLE_5 = new float[5] { 7100.0f, 5700.0f, 4300.0f, 2900.0f, 1500.0f };	

    // Deck Panel - Slot
    private List<stDeckEditSlotInfo> DeckSlots;
    /// <summary>
    /// Index of the slot currently highlighted under the dragged card, or -1 when none, so
    /// highlights change only when the hovered slot changes.
    /// </summary>
    private int PreDraggingOnSlot;
    private bool mbAlreadyInit;
    /// <summary>
    /// Gates both save callbacks: they do nothing unless a change has set this through
    /// SetDeckModified(true).
    /// </summary>
    private bool mbDeckModified;
    private int mStaticGridItemCount;
    /// <summary>
    /// One flag per pre-created grid item, indexed by its GridIndex. It records logical occupancy
    /// separately from activeSelf, because visibility culling turns items off and on without
    /// changing whether they hold a card.
    /// </summary>
    private bool[] mbGridItemUsed;
    
    /// <summary>
    /// World position of the first used grid item when storage was initialized, used to convert
    /// scrolled positions back to unscrolled ones.
    /// </summary>
    private Vector3 mGridFirstItemBasePosition;
    private float mGridItemDistance;
    /// <summary>
    /// Items activated by the last visibility pass; null forces the next pass to rebuild it from
    /// the currently active children.
    /// </summary>
    private List<Transform> mGridVisibleList;

    /// <summary>
    /// Starts at -1 (idle). Resetting it to 0 after a reposition starts a timer in Update, so
    /// storage is built once items have their new positions.
    /// </summary>
    private float mGridRepositionTime = -1.0f;

    /// <summary>
    /// While set to InsertCardtoDeck, IsAddedDeck accepts only drops onto mTutorialSlotIndex.
    /// </summary>
    private EDeckTutorialType mTutorialType;
    private int mTutorialSlotIndex;

    //=======================================
    //  Card Trade
    //=======================================
    public GameObject[] RarityObjectForSell;
    public GameObject CardTradeCount;
    public GameObject TradeRewardItem;
    public GameObject LimitedPVEClostBtn;

    /// <summary>
    /// Set on application quit so OnDisable and OnDestroy can skip their work during shutdown.
    /// </summary>
    private bool isShuttingDown;

    private enum EDeckTutorialType
    {
        None = 0,
        InsertCardtoDeck
    };

    /// <summary>
    /// StartCoroutine runs InitScene up to its first yield immediately, so all lookups are done
    /// before OnEnable runs in the same activation.
    /// </summary>
    private void Awake()
    {
        StartCoroutine(InitScene());
    }

    /// <summary>
    /// Caches UI objects by name path and builds the ten deck slot records from the
    /// "subcard0".."subcard4" children of the main and sub deck grids.
    /// </summary>
    private IEnumerator InitScene()
    {
        Debug.Log("DeckEditScene Awake : " + this.gameObject);

        // Save and cancel buttons start hidden in OnEnable and are shown only while the deck has
        // unsaved changes.
        DeckSaveButton = transform.Find("Deck Save").gameObject;
        RestoreButton = transform.Find("Deck Cancel").gameObject;
        
        MainDeckGrid = this.gameObject.transform.Find("MainDeck").gameObject.transform.Find("Panel_deck").gameObject.transform.Find("Grid").gameObject;
        SubDeckGrid = this.gameObject.transform.Find("SubDeck").gameObject.transform.Find("Panel_deck").gameObject.transform.Find("Grid").gameObject;
        CardOnObject = MainDeckGrid.transform.Find("Card_On").gameObject;
        
        GameObject param = this.gameObject.transform.Find("Inventory").gameObject.transform.Find("subcardpanel").gameObject;
        CardListPanel = param.GetComponent("UIPanel") as UIPanel;
        CardDragPanel = param.GetComponent("UIDraggablePanel") as UIDraggablePanel;
        CardListGrid = param.transform.Find("Grid").gameObject.GetComponent("RPGMUIGrid") as RPGMUIGrid;
        CardListGrid.hideInactive = true;
        CardPrefab = this.gameObject.transform.Find("subcard").gameObject;
        
        // Main slots are added first, so list indices 0–4 map to the main deck and 5–9 to the sub
        // deck; the used-mark labels and power-point totals depend on this order.
        DeckSlots = new List<stDeckEditSlotInfo>();
        for (int i = 0 ; i < 5 ; i++)
        {
            stDeckEditSlotInfo NewSlot = new stDeckEditSlotInfo(true);
            NewSlot.Slot = MainDeckGrid.transform.Find("subcard" + i).gameObject;
            DeckSlots.Add(NewSlot);
        }
        // Sub deck slots take list indices 5 through 9 in the order of their child names.
        for (int i = 0 ; i < 5 ; i++)
        {
            stDeckEditSlotInfo NewSlot = new stDeckEditSlotInfo(true);
            NewSlot.Slot = SubDeckGrid.transform.Find("subcard" + i).gameObject;
            DeckSlots.Add(NewSlot);
        }

        // For Avatar
        GameObject avatar = this.gameObject.transform.Find("Avatar").gameObject;
        DeckImage = avatar.transform.Find("AvatarImage").gameObject.transform.Find("AvatarImage").gameObject.GetComponent<UISprite>();
        DeckRaceSymbol = avatar.transform.Find("TribeEff").gameObject;
        DeckRaceSymbolControl = avatar.transform.Find("TribeEff_Con").gameObject;
        
        DeckDescription = avatar.transform.Find("disposition").gameObject.transform.Find("Label_Ability01").gameObject.transform.Find("Label_Ability01").gameObject.GetComponent<UILabel>();
        CharcteristicLabel = avatar.transform.Find("disposition").gameObject.transform.Find("Tribe_Label").gameObject.transform.Find("Label_Tag").gameObject.GetComponent<UILabel>();

        // Disposition icons are found as "Enable_01" through "Enable_09" under both the Active and
        // Enable groups, mapped to array indices 0–8.
        DeckDispositionActive = new GameObject[9];
        DeckDispositionEnable = new GameObject[9];
        GameObject dispositionIcon = avatar.transform.Find("disposition").gameObject.transform.Find("disposition_Icon").gameObject;
        for (int i = 0 ; i < 9 ; i++)
        {
            DeckDispositionActive[i] = dispositionIcon.transform.Find("Active").gameObject.transform.Find("Enable_0" + (i+1)).gameObject;
            DeckDispositionEnable[i] = dispositionIcon.transform.Find("Enable").gameObject.transform.Find("Enable_0" + (i+1)).gameObject;
        }

        // One gauge per power-point phase, found as "Phase01".."Phase05" and indexed 0–4 to match
        // the PPGRADETABLE arrays.
        GameObject scObj = transform.Find("03_ScoutInfo/Backpanel/ScoutInfo").gameObject;
        PartyPPObject = new GameObject[5];
        for (int i = 0; i < 5; ++i)
        {
            PartyPPObject[i] = scObj.transform.Find("Phase0" + (i + 1)).gameObject;
        }

        // All lookups above finish synchronously; this wait is the coroutine's last step.
        yield return new WaitForSeconds(0.2f);
    }

    private void Start()
    {
        Debug.Log("DeckEditScene Start");
    }

	/// <summary>
	/// Runs each time the scene object is activated: it registers with the network manager, records
	/// the menu location, reloads the deck and resets every panel to its main-deck state.
	/// </summary>
	void OnEnable ()
    {
        NetworkManager.Instance.OnEnterDeckEdit();
        // Set Player Status
        PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_DECKEDIT);


        // Arriving from the dungeon or ranking menu pushes that location so back navigation can
        // return there; other origins push nothing.
        switch (SceneManager.Instance.LastMenuLocation)
        {
            case EMainMenuLocation.MainMenu_Dungeon2:
                SceneManager.Instance.PushMenuLocation(EMainMenuLocation.MainMenu_Dungeon2, EMainMenuLocation.MainMenu_Deck);
                break;
            case EMainMenuLocation.MainMenu_Ranking:
                SceneManager.Instance.PushMenuLocation(EMainMenuLocation.MainMenu_Ranking, EMainMenuLocation.MainMenu_Deck);
                break;
        }

        // Set after the switch so the switch still sees the previous location.
        SceneManager.Instance.LastMenuLocation = EMainMenuLocation.MainMenu_Deck;

        Debug.Log("DeckEditScene OnEnable");
        SceneManager.Instance.RefreshGameUserInfo();

        // Open Player Deck
        OpenPlayerDeck();

        // The main deck tab is shown and the sub deck hidden, and both edit-type fields are reset
        // so a later sell/trade cancel returns to the main deck.
        NGUITools.SetActiveSelf(this.gameObject.transform.Find("MainDeck").gameObject, true);
        NGUITools.SetActiveSelf(this.gameObject.transform.Find("SubDeck").gameObject, false);
        CurrentDeckEditType = EDeckEditType.MainDeck;
        BackupDeckEditType = EDeckEditType.MainDeck;

        // The deck has just been loaded from PlayerPawn, so there is nothing to save or revert
        // yet.
        NGUITools.SetActiveSelf(DeckSaveButton, false);
        NGUITools.SetActiveSelf(RestoreButton, false);

        // Reads the deck name from PlayerPawn, so OpenPlayerDeck must run first.
        this.transform.Find("Label_DeckName").GetComponent<UILabel>().text = PlayerPawn.Instance.GetPlayDeck().DeckName;

        // Uses the deck's SlotCards rather than DeckSlots, which UpdateCardSlot may not have
        // filled yet for this activation.
        RefreshFirstPartyPowerPoint();

        PreDraggingOnSlot = -1;

        // Normal mode enables the inventory filter and the trade and sell buttons and hides the
        // challenge info; LimitedPVE shows the challenge info instead. Any other mode leaves these
        // objects as they were.
        if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal)
        {
            NGUITools.SetActiveSelf(this.gameObject.transform.Find("Inventory/Filter_New").gameObject, true);
            NGUITools.SetActiveSelf(this.gameObject.transform.Find("Button_Card_Trade").gameObject, true);
            NGUITools.SetActiveSelf(this.gameObject.transform.Find("Button_Cardsell").gameObject, true);

            NGUITools.SetActiveSelf(this.gameObject.transform.Find("Challenge_MatchInfo/Obj_Popup").gameObject, false);
            NGUITools.SetActiveSelf(this.gameObject.transform.Find("Challenge_MatchInfo").gameObject, false);

            NGUITools.SetActiveSelf(LimitedPVEClostBtn.gameObject, true);
        }
        else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE)
        {
            // In LimitedPVE mode the trade and sell buttons are not activated here.
            NGUITools.SetActiveSelf(this.gameObject.transform.Find("Challenge_MatchInfo/Obj_Popup").gameObject, false);
            NGUITools.SetActiveSelf(this.gameObject.transform.Find("Challenge_MatchInfo").gameObject, true);

            NGUITools.SetActiveSelf(LimitedPVEClostBtn.gameObject, true);
        }
    }

    /// <summary>
    /// Unity calls this before the disable and destroy callbacks on quit, which is what lets those
    /// callbacks check the flag.
    /// </summary>
    void OnApplicationQuit()
    {
        this.isShuttingDown = true;
    }

    /// <summary>
    /// The leave notification is sent even during shutdown; only the log line is skipped.
    /// </summary>
    void OnDisable()
    {
        if (!isShuttingDown)
        {
            Debug.Log("DeckEditScene OnDisable");
        }
        NetworkManager.Instance.OnLeaveDeckEdit();
    }

    void OnDestroy()
    {
        if (!isShuttingDown)
        {
        }
    }

    /// <summary>
    /// Reloads the current deck and its card list in PlayerPawn, sorts the cards, then redraws the
    /// avatar panel from the reloaded deck.
    /// </summary>
    public void OpenPlayerDeck()
    {
        PlayerPawn.Instance.OpenCurrentDeck();
        PlayerPawn.Instance.InitPlayerData();
        PlayerPawn.Instance.SortCardList();
        
        SetAvatarDeckInfo();
    }

    /// <summary>
    /// Moves the selected disposition one step down, but only if the next lower index is enabled
    /// for the avatar, so a disabled slot blocks movement. For example, at disposition 3 with
    /// GetDisposition(2) == 0, the call returns without change.
    /// </summary>
    private void OnDispositionLeft()
    {
        stPlayerDeck playDeck = PlayerPawn.Instance.GetPlayDeck();
        if (playDeck == null)
        {
            return;
        }

        // Index 0 is the lower bound; decrementing past it would index the icon arrays at -1.
        if (playDeck.Disposition == 0)
        {
            return;
        }

        AvatarData avatarData = new AvatarData();
        if (RPGMCombatSystem.FindAvatarData(playDeck.GetAvatarCode(), avatarData) == false)
        {
            return;
        }

        // Checking the target index before changing Disposition keeps the deck from ever holding a
        // disposition the avatar lacks.
        if (avatarData.GetDisposition(playDeck.Disposition - 1) == 0)
        {
            return;
        }

        // After the decrement, Disposition + 1 is the old index, so its active icon is hidden and
        // the new one shown.
        playDeck.Disposition--;
        NGUITools.SetActiveSelf(DeckDispositionActive[playDeck.Disposition + 1], false);
        NGUITools.SetActiveSelf(DeckDispositionActive[playDeck.Disposition], true);

        SetDeckModified(true);
    }

    /// <summary>
    /// Mirror of OnDispositionLeft: steps up by one index if the next one is enabled, stopping at
    /// the upper bound 8.
    /// </summary>
    private void OnDispositionRight()
    {
        stPlayerDeck playDeck = PlayerPawn.Instance.GetPlayDeck();
        if (playDeck == null)
        {
            return;
        }

        if (playDeck.Disposition == 8)
        {
            return;
        }

        AvatarData avatarData = new AvatarData();
        if (RPGMCombatSystem.FindAvatarData(playDeck.GetAvatarCode(), avatarData) == false)
        {
            return;
        }

        // Disposition + 1 is at most 8 here, because the check above returned at 8.
        if (avatarData.GetDisposition(playDeck.Disposition + 1) == 0)
        {
            return;
        }

        playDeck.Disposition++;
        NGUITools.SetActiveSelf(DeckDispositionActive[playDeck.Disposition - 1], false);
        NGUITools.SetActiveSelf(DeckDispositionActive[playDeck.Disposition], true);

        SetDeckModified(true);
    }

    /// <summary>
    /// Redraws the avatar panel from the current deck: description, race-group label, portrait,
    /// race symbol and the nine disposition icons. If the saved disposition is disabled for this
    /// avatar, it is replaced with the first enabled one.
    /// </summary>
    public void SetAvatarDeckInfo()
    {
        stPlayerDeck playDeck = PlayerPawn.Instance.GetPlayDeck();
        if (playDeck == null)
        {
            return;
        }

        AvatarData avatarData = new AvatarData();
        if (RPGMCombatSystem.FindAvatarData(playDeck.GetAvatarCode(), avatarData) == false)
        {
            return;
        }

        // The deck's DeckType doubles as a shop id whose item text becomes the deck description.
        stShop_ItemData itemData = ShopManager.Instance.GetItemDataByShopId(playDeck.DeckType);

        DeckDescription.text = itemData.ItemInfo;

        // The race-group label is filled only when the race maps to exactly one deck-case group;
        // counts of 0 or greater than 1 leave it empty.
        if (Global.GetDeckCaseRaceCount(avatarData.RaceType) == 0 ||
            Global.GetDeckCaseRaceCount(avatarData.RaceType) > 1)
        {
            CharcteristicLabel.text = string.Empty;
        }
        else
        {
            CharcteristicLabel.text = RPGMLocalization.instance.Get(0, string.Format("STR_TEXT_DECKCASE_RACEGROUP_{0}", Global.GetDeckCaseRaceToEnum(avatarData.RaceType)));
        }

        // The portrait sprite name is the avatar code written as text.
        DeckImage.spriteName = playDeck.GetAvatarCode().ToString();

        // RefreshRaceSymbol recomputes bRaceSymbolOn from the deck, so the branch below reflects
        // the current cards.
        playDeck.RefreshRaceSymbol();

        if (playDeck.bRaceSymbolOn)
        {
            NGUITools.SetActiveSelf(DeckRaceSymbolControl.transform.Find("on").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(DeckRaceSymbolControl.transform.Find("on").gameObject, false);
            NGUITools.SetActiveSelf(DeckRaceSymbolControl.transform.Find("off").gameObject, true);
        }

        // Tracks the first enabled disposition index, used as the fallback below. If none is
        // enabled it stays 0.
        bool bFoundDisposition = false;
        int FoundDisposition = 0;

        for (int i = 0; i < 9; i ++)
        {
            NGUITools.SetActiveSelf(DeckDispositionActive[i], false);

            if (avatarData.GetDisposition(i) == 0)
            {
                NGUITools.SetActiveSelf(DeckDispositionEnable[i], false);
            }
            else
            {
                NGUITools.SetActiveSelf(DeckDispositionEnable[i], true);
                if (bFoundDisposition == false)
                {
                    bFoundDisposition = true;
                    FoundDisposition = i;
                }
            }
        }

        // Example: the deck has disposition 5 but the avatar enables only 2 and 7, so
        // GetDisposition(5) is 0 and the deck is moved to 2.
        if (avatarData.GetDisposition(playDeck.Disposition) == 0)
        {
            playDeck.Disposition = FoundDisposition;
		}
		
        // Every active icon was turned off in the loop, so exactly this one is shown.
        NGUITools.SetActiveSelf(DeckDispositionActive[playDeck.Disposition], true);
    }

    /// <summary>
    /// Asks PlayerPawn for the atlas names of all owned cards and starts loading them in the
    /// background; nothing waits for the load to finish.
    /// </summary>
    public void PreLoadCardAtlasTexture()
    {
        List<string> atlasAllowedCodes;
        PlayerPawn.Instance.CollectOwnedPlayerCardAtlasNames(out atlasAllowedCodes);
        StartCoroutine(UITextureManager.Instance.LoadCardAtlas(atlasAllowedCodes));
    }

    #region GridBehavior & Storage By Transform / Bounds

    /// <summary>
    /// Stops the inventory panel from scrolling while a card is being dragged, and lets it scroll
    /// again when the drag ends.
    /// </summary>
    public void SetDragCard(bool bDrag)
    {
        CardDragPanel.enabled = !bDrag;
    }

    /// <summary>
    /// Single place where unsaved state is toggled: setting it shows save and cancel and
    /// recalculates power points; clearing it only hides the buttons.
    /// </summary>
    public void SetDeckModified(bool bSet)
    {
        mbDeckModified = bSet;

        if (bSet == true)
        {
            NGUITools.SetActiveSelf(DeckSaveButton, true);
            NGUITools.SetActiveSelf(RestoreButton, true);
            RefreshPartyPowerPoint();
        }
        else
        {
            NGUITools.SetActiveSelf(DeckSaveButton, false);
            NGUITools.SetActiveSelf(RestoreButton, false);
        }
    }

    /// <summary>
    /// Setting both edit-type fields makes the sub deck the mode that sell and trade cancels return
    /// to.
    /// </summary>
    void ChangeSubDeck()
    {
        SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_EDITOR);
        CurrentDeckEditType = EDeckEditType.SubDeck;
        BackupDeckEditType = EDeckEditType.SubDeck;
    }

    /// <summary>
    /// Same as ChangeSubDeck, for the main deck tab.
    /// </summary>
    void ChangeMainDeck()
    {
        SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_EDITOR);
        CurrentDeckEditType = EDeckEditType.MainDeck;
        BackupDeckEditType = EDeckEditType.MainDeck;
    }

    public EDeckEditType GetDeckEditType()
    {
        return CurrentDeckEditType;
    }


    /// <summary>
    /// Returns the deck slot index whose collider the screen point falls on, or -1. Only slots of
    /// the current tab are tested; in SubDeck mode the range checked is 5 through 7.
    /// </summary>
    public int FindDeckIndex(Vector3 TestPos)
    {
        Ray ray = Camera.allCameras[0].ScreenPointToRay(TestPos);
        // Moving the ray origin 100 units back along its direction lets IntersectRay hit slot
        // bounds that sit behind the camera's screen-point origin, because a ray only hits bounds
        // ahead of its origin.
        ray.origin += ray.direction * (0f - 100f);

        int StartIndex = 0;
        int EndIndex = 5;

        // In CardSell mode the main deck range 0–4 is used.
        if (CurrentDeckEditType == EDeckEditType.SubDeck)
        {
            StartIndex = 5;
            EndIndex = 8;
        }

        for (int i = StartIndex ; i < EndIndex; i++)
        {
            if (DeckSlots[i].Slot.transform.collider.bounds.IntersectRay(ray))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// The check ignores the card code; any card dropped on the tutorial's slot is accepted.
    /// </summary>
    bool IsTutorialAddedDeck(string inCode, int inTargetSlot)
    {
        if (inTargetSlot != mTutorialSlotIndex)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Called while a card is dragged; it updates the slot highlight only when the slot under the
    /// pointer changes, then stores the new slot in PreDraggingOnSlot.
    /// </summary>
    public void DraggingCardOnSlot()
    {
        Vector3 mousePOS = Input.mousePosition;
        int inSlotIndex = FindDeckIndex(mousePOS);
        
        // Example: moving from slot 2 to slot 3 activates slot 3's SelectON and slot 2's
        // SelectOff; moving from slot 3 to empty space activates only slot 3's SelectOff.
        if (PreDraggingOnSlot != inSlotIndex)
        {
            if (inSlotIndex >= 0)
            {
                NGUITools.SetActive(DeckSlots[inSlotIndex].Slot.transform.Find("OnSelect/SelectON").gameObject, true);
                
                if (PreDraggingOnSlot >= 0)
                {
                    NGUITools.SetActive(DeckSlots[PreDraggingOnSlot].Slot.transform.Find("OnSelect/SelectOff").gameObject, true);
                }
            }
            else
            {
                if (PreDraggingOnSlot >= 0)
                {
                    NGUITools.SetActive(DeckSlots[PreDraggingOnSlot].Slot.transform.Find("OnSelect/SelectOff").gameObject, true);
                }
            }

            PreDraggingOnSlot = inSlotIndex;
        }
    }

    /// <summary>
    /// Handles a drop and returns whether it was accepted. Outcomes are a tutorial insert, removal
    /// from the deck when dropped low on the screen, sending the card to chat, inserting into a
    /// slot, or rejection.
    /// </summary>
    public bool IsAddedDeck(GameObject inObject)
    {
        // The hover highlight is cleared first so it never stays on after a drop, whatever the
        // outcome.
        if (PreDraggingOnSlot >= 0)
        {
            NGUITools.SetActive(DeckSlots[PreDraggingOnSlot].Slot.transform.Find("OnSelect/SelectOff").gameObject, true);
            PreDraggingOnSlot = -1;
        }

        Vector3 mousePOS = Input.mousePosition;
        int inSlotIndex = FindDeckIndex(mousePOS);
        
        RPGMDragDropItem dragTarget = inObject.gameObject.GetComponent<RPGMDragDropItem>();
        
        // Empty deck slots carry None, so dragging an empty slot does nothing.
        if (dragTarget.itemType == EDeckEditorItemType.None)
        {
            return false;
        }

        // Card only
        long srcItemId = dragTarget.itemId;
        PlayerCard srcCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(srcItemId);
        if (srcCard == null)
        {
            return false;
        }

        // Special cards such as jokers can't be placed in a deck.
        if (Global.IsSpecialCard(srcCard.GetRace()))
        {
            return false;
        }

        // During the tutorial only the expected slot is accepted; a success ends the tutorial and
        // raises OnFinishedTutorial, and every other drop is rejected before the normal rules
        // below.
        if (mTutorialType == EDeckTutorialType.InsertCardtoDeck)
        {
            if (IsTutorialAddedDeck(srcCard.GetCode(), inSlotIndex) == true)
            {
                NewCardInsertDeck(srcCard, inSlotIndex);
                mTutorialType = EDeckTutorialType.None;
                OnFinishedTutorial();
                return true;
            }
            else
            {
                return false;
            }
        }

        // No slot under the pointer: the drop position decides between removal, chat and
        // rejection.
        if (inSlotIndex == -1)
        {
            // A drop in the lower 45% of the screen height removes the card, but only when the
            // drag started from a deck slot; StaticIndex below 0 marks a drag from the inventory.
            if (mousePOS.y <= Screen.height * 0.45f)
            {
                if (dragTarget.StaticIndex < 0)
                {
                    return false;
                }

                // Clearing the card's deck mark before emptying the slot keeps it from showing as
                // used in the inventory.
                srcCard.SetUsedinDeck(-1, -1);
                
                StartCoroutine(UpdateCardSlot(dragTarget.StaticIndex, null));
                SceneManager.SetLevelGradeOnCard(srcCard.GetRarity(), srcCard.GetLevel(), DeckSlots[dragTarget.StaticIndex].Slot, false);
                SceneManager.SetAttributeIconOnCard(srcCard, DeckSlots[dragTarget.StaticIndex].Slot, false);
                SetUsedMarkOnInventory(dragTarget.StaticIndex, srcCard, false);

                return true;            
            }
            else if (750.0f < mousePOS.x && mousePOS.x < 1024 && 560.0f < mousePOS.y)
            {
                // A drop inside this screen region hands the card id to the chat scene instead of
                // changing the deck.
                SceneManager.Instance.ChattingSceneObj.GetComponent<ChattingScene>().AddCard(dragTarget.itemId);
                return true;
            }
            else
            {
                return false;
            }
        }

        // Reached only with a valid slot index for the current tab.
        NewCardInsertDeck(srcCard, inSlotIndex);

        return true;
    }

    /// <summary>
    /// Places srcCard in slot tgIndex. If the target holds a card and srcCard came from another
    /// slot, the two cards swap; otherwise the displaced card goes back to the inventory, and a
    /// card moved out of a slot leaves that slot empty.
    /// </summary>
    private void NewCardInsertDeck(PlayerCard srcCard, int tgIndex)
    {
        int srcIndex = srcCard.GetSlotIndexInDeck();
        
        // UniqueID holds the card GID as text; an empty string means the slot is free.
        if ((DeckSlots[tgIndex].UniqueID) != string.Empty)
        {
            long TargetItemID = long.Parse(DeckSlots[tgIndex].UniqueID);
            PlayerCard TargetCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(TargetItemID);
            
            // Slot 끼리 변경
            if (TargetCard != null)
            {
                // Swap case: for example, dragging the card in slot 2 onto slot 4 that holds X
                // puts X into slot 2 here, and the source card goes into slot 4 below.
                if (srcIndex >= 0)
                {
                    StartCoroutine(UpdateCardSlot(srcIndex, TargetCard));
                    SceneManager.SetLevelGradeOnCard(TargetCard.GetRarity(), TargetCard.GetLevel(), DeckSlots[srcIndex].Slot, true);
                    SceneManager.SetAttributeIconOnCard(TargetCard, DeckSlots[srcIndex].Slot, true);
                    SetUsedMarkOnInventory(srcIndex, TargetCard, true);
                }
                else
                {
                    // The source came from the inventory, so the displaced card leaves the deck
                    // and loses its used mark.
                    TargetCard.SetUsedinDeck(-1, -1);
                    SetUsedMarkOnInventory(tgIndex, TargetCard, false);
                }
            }
        } 
        else
        {
            // Grid 에서 Slot 으로 이동
            if (srcIndex >= 0)
            {
                // Move from another slot onto an empty slot: the old slot is cleared before the
                // target is filled.
                StartCoroutine(UpdateCardSlot(srcIndex, null));
                SceneManager.SetLevelGradeOnCard(srcCard.GetRarity(), srcCard.GetLevel(), DeckSlots[srcIndex].Slot, false);
                SceneManager.SetAttributeIconOnCard(srcCard, DeckSlots[srcIndex].Slot, false);
            }
        }

        // Runs last so the target's state, icons and used mark override any clearing above; in a
        // self-drop the slot ends up holding the card again.
        StartCoroutine(UpdateCardSlot(tgIndex, srcCard));
        SceneManager.SetLevelGradeOnCard(srcCard.GetRarity(), srcCard.GetLevel(), DeckSlots[tgIndex].Slot, true);
        SceneManager.SetAttributeIconOnCard(srcCard, DeckSlots[tgIndex].Slot, true);
        SetUsedMarkOnInventory(tgIndex, srcCard, true);
    }

    /// <summary>
    /// Redraws the level grade and attribute icons of every deck slot holding this GID, after the
    /// card has changed elsewhere. It assumes the card is still owned, because the looked-up card
    /// is used without a null check.
    /// </summary>
    public void UpdateCardOfGidInDeck(long gid)
    {
        for(int i=0;i<DeckSlots.Count;++i)
        {
            if (string.IsNullOrEmpty(DeckSlots[i].UniqueID))
            {
                continue;
            }

            if (long.Parse(DeckSlots[i].UniqueID) != gid)
            {
                continue;
            }

            PlayerCard tgCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(gid);
            SceneManager.SetLevelGradeOnCard(tgCard.GetRarity(), tgCard.GetLevel(), DeckSlots[i].Slot, true);
            SceneManager.SetAttributeIconOnCard(tgCard, DeckSlots[i].Slot, true);
        }
    }

    /// <summary>
    /// Empties every deck slot holding this GID and turns its grade and attribute icons off, for
    /// use when the card no longer belongs in the deck.
    /// </summary>
    public void ClearCardOfGidInDeck(long gid)
    {
        for (int i = 0; i < DeckSlots.Count; ++i)
        {
            if (string.IsNullOrEmpty(DeckSlots[i].UniqueID))
            {
                continue;
            }

            if (long.Parse(DeckSlots[i].UniqueID) != gid)
            {
                continue;
            }
            
            StartCoroutine(UpdateCardSlot(i, null));
            SceneManager.SetLevelGradeOnCard(0, 0, DeckSlots[i].Slot, false);
            SceneManager.SetAttributeIconOnCard(null, DeckSlots[i].Slot, false);
        }
    }

    /// <summary>
    /// Fills a deck slot with inCard, or empties it when inCard is null. For a card, the slot data,
    /// drag item and in-deck mark are set at once, but the sprite atlas and PlayerPawn's deck
    /// update wait until the card atlas has loaded; an empty slot is updated in the same frame.
    /// </summary>
    public IEnumerator UpdateCardSlot(int inIndex, PlayerCard inCard)
    {
        UISprite sp = DeckSlots[inIndex].Slot.transform.Find("CardBase/Image").gameObject.GetComponent<UISprite>();
        RPGMDragDropItem Item = DeckSlots[inIndex].Slot.GetComponent<RPGMDragDropItem>();

        // The card branch records the deck id and slot index on the card, which later drives the
        // inventory used mark and GetSlotIndexInDeck.
        if (inCard != null)
        {
            // The entry is edited in a local and written back into the list, so later reads of
            // DeckSlots see the new code and GID.
            stDeckEditSlotInfo slot = DeckSlots[inIndex];
            slot.Code = inCard.GetCode();
            slot.UniqueID = inCard.GetUniqueID().ToString();
            Item.itemType = Global.GetItemTypeFromCardRace((ECARD_RACE)inCard.GetRace());
            Item.itemId = inCard.GetUniqueID();
            DeckSlots[inIndex] = slot;

            // The LevelUp badge shows only while the card has unspent skill points.
            inCard.SetUsedinDeck(PlayerPawn.Instance.CurrentDeckId, inIndex);
            
            if (inCard.GetSkillPoint() > 0)
            {
                NGUITools.SetActiveSelf(DeckSlots[inIndex].Slot.transform.Find("CardBase/LevelUp").gameObject, true);
            }
            else
            {
                NGUITools.SetActiveSelf(DeckSlots[inIndex].Slot.transform.Find("CardBase/LevelUp").gameObject, false);
            }

            // A copy of the Card_On template is added under the slot each time a card is placed.
            GameObject InsertedObject = NGUITools.AddChild(DeckSlots[inIndex].Slot, CardOnObject);
            NGUITools.SetActiveSelf(InsertedObject, true);
            SceneManager.SetAttributeIconOnCard(inCard, DeckSlots[inIndex].Slot, true);

            // Waiting here means the final PlayerPawn update runs only after the atlas load
            // finishes, not in the calling frame.
            yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas(inCard.GetCode()));
            sp.atlas = UITextureManager.Instance.GetCardAtlas(inCard.GetCode());
        }
        else
        {
            // Clearing the atlas and sprite name blanks the card image, and the drag item becomes
            // None so IsAddedDeck rejects dragging this slot.
            sp.atlas = null;
            sp.spriteName = string.Empty;

            stDeckEditSlotInfo slot = DeckSlots[inIndex];
            slot.Code = string.Empty;
            slot.UniqueID = string.Empty;
            Item.itemType = EDeckEditorItemType.None;
            Item.itemId = 0;
            DeckSlots[inIndex] = slot;

            NGUITools.SetActiveSelf(DeckSlots[inIndex].Slot.transform.Find("CardBase/LevelUp").gameObject, false);

            SetAllLevelGradeOnCardOff(DeckSlots[inIndex].Slot);
            SceneManager.SetAttributeIconOnCard(null, DeckSlots[inIndex].Slot, false);
        }

        // Keeps PlayerPawn's current deck in line with the slot; a null card marks the slot empty
        // there.
        PlayerPawn.Instance.UpdateCurrentDeckCard(inIndex, inCard);
    }

    /// <summary>
    /// Chooses the confirmation text and save callback by game mode; in any other mode nothing
    /// happens.
    /// </summary>
    private void OnClickDeckSave()
    {
        if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal)
        {
            PopupManager.Instance.PushPopupDialogLocalized
              ("STR_POPUP_MSG_SAVE_DECK",
              "STR_POPUP_TITL_SAVE_DECK",
              6,
              OnSaveDeck,
              null);
        }
        else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE)
        {
            PopupManager.Instance.PushPopupDialogLocalized
                ("STR_LimitedChallengeMode_Text_DeckSave",
                "STR_POPUP_TITL_ALERT",
                6,
                SendLimitedPVESavePlayDeck,
                null);
        }
        
    }

    /// <summary>
    /// LimitedPVE save: sends the deck, makes it the new origin so later reverts keep it, hides the
    /// save and cancel buttons and refreshes the race symbol.
    /// </summary>
    private void SendLimitedPVESavePlayDeck()
    {
        Debug.Log("OnSaveDeck");

        if (mbDeckModified == false)
        {
            return;
        }

        PlayerPawn.Instance.SendLimitedPVESavePlayDeck();
        // Must follow the send so RevertOriginDeckAt restores the saved deck rather than the
        // pre-edit one.
        PlayerPawn.Instance.SaveDeckOriginAt();

        SetDeckModified(false);

        stPlayerDeck playerDeck = PlayerPawn.Instance.GetPlayDeck();
        playerDeck.RefreshRaceSymbol();

        if (playerDeck.bRaceSymbolOn)
        {
            NGUITools.SetActiveSelf(DeckRaceSymbol, true);
        }
        else
        {
            NGUITools.SetActiveSelf(DeckRaceSymbol, false);
        }

    }

    /// <summary>
    /// Normal-mode counterpart of SendLimitedPVESavePlayDeck with the same order of steps, using
    /// the normal save request.
    /// </summary>
    private void OnSaveDeck()
    {
        Debug.Log("OnSaveDeck");

        if (mbDeckModified == false)
        {
            return;
        }

        PlayerPawn.Instance.SendSavePlayerDeck();
        // After this, leaving the scene or reverting keeps the saved deck.
        PlayerPawn.Instance.SaveDeckOriginAt();

        SetDeckModified(false);

        stPlayerDeck playerDeck = PlayerPawn.Instance.GetPlayDeck();
        playerDeck.RefreshRaceSymbol();

        if (playerDeck.bRaceSymbolOn)
        {
            NGUITools.SetActiveSelf(DeckRaceSymbol, true);
        }
        else
        {
            NGUITools.SetActiveSelf(DeckRaceSymbol, false);
        }
    }

    /// <summary>
    /// Asks for confirmation; the revert happens in OnRevertDeck only if the user accepts.
    /// </summary>
    private void OnClickRevertDeck()
    {
        PopupManager.Instance.PushPopupDialogLocalized
        ("STR_POPUP_MSG_REVERT_DECK",
        "STR_POPUP_TITL_REVERT_DECK",
        6,
        OnRevertDeck,
        null);
    }

    /// <summary>
    /// Restores PlayerPawn's deck from its origin copy, hides the save buttons and recalculates
    /// power points from the on-screen slots.
    /// </summary>
    private void OnRevertDeck()
    {
        PlayerPawn.Instance.RevertOriginDeckAt();

        SetDeckModified(false);

        RefreshPartyPowerPoint();
    }

    /// <summary>
    /// Unsaved edits are discarded before the scene change, because PreExitDeckEditScene reverts to
    /// the origin deck.
    /// </summary>
    void OnOpenDungeon()
    {
        PreExitDeckEditScene();
        Application.LoadLevel("DungeonScene");
    }

    void OnOpenShop()
    {
        PreExitDeckEditScene();
        Application.LoadLevel("Shop(ko)");
    }

    void OnActiveChattingScene()
    {
        SceneManager.Instance.OnActiveChattingScene();
    }

    /// <summary>
    /// Restores the last saved deck so unsaved edits don't carry into the next scene.
    /// </summary>
    private void PreExitDeckEditScene()
    {
        PlayerPawn.Instance.RevertOriginDeckAt();
    }
#endregion

#region Inventory

#region GridItem

    /// <summary>
    /// Returns a deck slot record by list index, not an inventory grid item.
    /// </summary>
    public stDeckEditSlotInfo GetGridSlot(int inIndex)
    {
        return DeckSlots[inIndex];
    }

    /// <summary>
    /// GridIndex is assigned in CreateCardsInGrid and indexes mbGridItemUsed.
    /// </summary>
    int GetGridItemIndex(GameObject go)
    {
        int indexInGroup = go.GetComponent<RPGMDragDropItem>().GridIndex;
        return indexInGroup;
    }

    /// <summary>
    /// Changes visibility and occupancy together; culling code calls SetActive directly so it
    /// doesn't clear the used flag.
    /// </summary>
    void SetGridItemActive(GameObject go, bool bSet)
    {
        go.SetActive(bSet);
        int indexInGroup = GetGridItemIndex(go);
        mbGridItemUsed[indexInGroup] = bSet;
    }

    /// <summary>
    /// Reads occupancy, which stays true while a used item is culled out of view.
    /// </summary>
    bool IsGridItemUsed(GameObject go)
    {
        int indexInGroup = GetGridItemIndex(go);
        return mbGridItemUsed[indexInGroup];
    }

    /// <summary>
    /// Builds a fixed pool of numCards inactive items named "&lt;prefab&gt;_&lt;i&gt;" so
    /// SetCardInGrid can find item i by name. Calling it again replaces the used-flag array but
    /// keeps any items already in the grid.
    /// </summary>
    public void CreateCardsInGrid(int numCards)
    {
        mStaticGridItemCount = numCards;
        mbGridItemUsed = new bool[numCards];

        GameObject param = this.gameObject.transform.Find("Inventory").gameObject.transform.Find("subcardpanel").gameObject;
        CardListGrid = param.transform.Find("Grid").gameObject.GetComponent("RPGMUIGrid") as RPGMUIGrid;
        CardPrefab = this.gameObject.transform.Find("subcard").gameObject;
        for (int i = 0; i < numCards; i++)
        {
            // Each item starts inactive and unused until SetCardInGrid fills it.
            GameObject go = NGUITools.AddChild(CardListGrid.gameObject, CardPrefab);
            go.name = CardPrefab.name + "_" + i;
            go.GetComponent<RPGMDragDropItem>().GridIndex = i;
            SetGridItemActive(go, false);
        }
    }

    /// <summary>
    /// Marks every child as unused and inactive without destroying it, so the pool can be filled
    /// again.
    /// </summary>
    public void DisableAllGridItem()
    {
        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            Transform t = CardListGrid.transform.GetChild(i);
            if (t == null)
            {
                continue;
            }

            GameObject go = t.gameObject;
            if (go == null)
            {
                continue;
            }

            SetGridItemActive(go, false);
        }
    }

    /// <summary>
    /// Fills pool item inIndex with inCard and marks it used. A special card is skipped when an
    /// active item already shows the same code, so each special card code appears at most once.
    /// </summary>
    public void SetCardInGrid(PlayerCard inCard, int inIndex)
    {
        // Special cards of one code share a single tile, whose count label is set in
        // SetCardPrefabInfo.
        if (Global.IsSpecialCard(inCard.GetRace()))
        {
            for (int i = 0; i < CardListGrid.transform.childCount; ++i)
            {
                GameObject go = CardListGrid.transform.GetChild(i).gameObject;
                if (go.activeInHierarchy == false)
                {
                    continue;
                }

                RPGMDragDropItem go_item = go.GetComponent<RPGMDragDropItem>();
                if (go_item == false)
                {
                    continue;
                }

                PlayerCard go_card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(go_item.itemId);
                if (go_card.GetCode() == inCard.GetCode())
                {
                    return;
                }
            }
        }

        // Relies on the naming from CreateCardsInGrid; an index beyond the pool size finds nothing
        // and fails on the next line.
        Transform param = CardListGrid.transform.Find(CardPrefab.name + "_" + inIndex);

        StartCoroutine(SetCardPrefabInfo(inCard, param.gameObject));
        SetGridItemActive(param.gameObject, true);

        // Items filled while in sell or trade mode get the same unselected sell button that
        // OnCallCardSellMenu gives existing items.
        if (CurrentDeckEditType == EDeckEditType.CardSell && Global.IsSpecialCard(inCard.GetRace()) == false)
        {
            NGUITools.SetActiveSelf(param.Find("CardBase").gameObject.transform.Find("Button_DeSelect").gameObject, true);
            NGUITools.SetActiveSelf(param.Find("CardBase").gameObject.transform.Find("Button_Select").gameObject, false);
        }
        else
        {
            NGUITools.SetActiveSelf(param.Find("CardBase").gameObject.transform.Find("Button_DeSelect").gameObject, false);
            NGUITools.SetActiveSelf(param.Find("CardBase").gameObject.transform.Find("Button_Select").gameObject, false);
        }
    }

    /// <summary>
    /// Adds an extra item outside the fixed pool. It isn't named, indexed or marked used, so the
    /// used flags and storage culling don't track it.
    /// </summary>
    public void AddCardToGrid(PlayerCard inCard, int inIndex)
    {
        // Static widgets are turned off while the child is added and the old setting is restored
        // after.
        bool isStaticOld = CardListPanel.widgetsAreStatic;
        CardListPanel.widgetsAreStatic = false;

        GameObject go = NGUITools.AddChild(CardListGrid.gameObject, CardPrefab);
        StartCoroutine(SetCardPrefabInfo(inCard, go));
        CardListPanel.widgetsAreStatic = isStaticOld;
    }

    /// <summary>
    /// Draws one grid tile for a card: drag item data, image, grade, attribute, badges and the
    /// deck-used label. Special cards use the shop item atlas and a count, and regular cards load
    /// their card atlas before it is assigned.
    /// </summary>
    IEnumerator SetCardPrefabInfo(PlayerCard inCard, GameObject inPrefab)
    {
        UISprite sp = inPrefab.transform.Find("CardBase/Image").gameObject.GetComponent<UISprite>();
        RPGMDragDropItem item = inPrefab.GetComponent<RPGMDragDropItem>();
        item.itemType = Global.GetItemTypeFromCardRace((ECARD_RACE)inCard.GetRace());
        item.itemId = inCard.GetUniqueID();

        Vector3 tpos = sp.transform.localPosition;

        // Special cards have no LevelUp badge, and their grade and attribute icons are turned off.
        if (Global.IsSpecialCard(inCard.GetRace()))
        {
            sp.atlas = UITextureManager.Instance.GetShopItemAtlas(inCard.GetCode());
            sp.spriteName = inCard.GetCode();

            UILabel num = inPrefab.transform.Find("CardBase/Label_CardNum").gameObject.GetComponent<UILabel>();
            num.text = "X " + PlayerPawn.Instance.GetSpecialCardNum(inCard.GetUniqueID());
            NGUITools.SetActiveSelf(inPrefab.transform.Find("CardBase/Label_CardNum").gameObject, true);
            SceneManager.SetLevelGradeOnCard(inCard.GetRarity(), inCard.GetLevel(), inPrefab, false);
            NGUITools.SetActiveSelf(inPrefab.transform.Find("CardBase/LevelUp").gameObject, false);
            SceneManager.SetAttributeIconOnCard(inCard, inPrefab, false);
        }
        else
        {
            // Regular cards hide the count label and show grade and attribute icons.
            NGUITools.SetActiveSelf(inPrefab.transform.Find("CardBase/Label_CardNum").gameObject, false);
            SceneManager.SetLevelGradeOnCard(inCard.GetRarity(), inCard.GetLevel(), inPrefab, true);
            SceneManager.SetAttributeIconOnCard(inCard, inPrefab, true);

            if (inCard.GetSkillPoint() > 0)
            {
                NGUITools.SetActiveSelf(inPrefab.transform.Find("CardBase/LevelUp").gameObject, true);
            }
            else
            {
                NGUITools.SetActiveSelf(inPrefab.transform.Find("CardBase/LevelUp").gameObject, false);
            }

            // The tile briefly has no card atlas until this load completes; the position and
            // used-mark steps below also wait for it.
            yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas(inCard.GetCode()));
            sp.atlas = UITextureManager.Instance.GetCardAtlas(inCard.GetCode());
        }

        tpos.z = -1;            // To Prevent Card Size Changed due to animation.
        sp.transform.localPosition = tpos;

        // Shows "Main" for slot indices below 5 and "Sub" otherwise, matching the DeckSlots
        // layout.
        GameObject used = inPrefab.transform.Find("Used").gameObject;
        if (used != null)
        {
            if (inCard.IsUsedinDeck(PlayerPawn.Instance.CurrentDeckId) == true)
            {
                NGUITools.SetActiveSelf(used, true);
                NGUITools.SetActiveSelf(used.transform.Find("Label_Main").gameObject, false);
                NGUITools.SetActiveSelf(used.transform.Find("Label_Sub").gameObject, false);

                int SlotNum = inCard.GetSlotIndexInDeck();
                if (SlotNum < 5)
                {
                    NGUITools.SetActiveSelf(used.transform.Find("Label_Main").gameObject, true);
                }
                else
                {
                    NGUITools.SetActiveSelf(used.transform.Find("Label_Sub").gameObject, true);
                }
            }
            else
            {
                NGUITools.SetActiveSelf(used, false);
            }
        }
    }

    /// <summary>
    /// Hides all five level-grade labels of a slot, used when a slot is emptied.
    /// </summary>
    void SetAllLevelGradeOnCardOff(GameObject inObject)
    {
        GameObject tgObject = null;

        tgObject = inObject.transform.Find("CardBase/Obj_Level/Label_Level_01Bronze").gameObject;
        NGUITools.SetActiveSelf(tgObject, false);
        tgObject = inObject.transform.Find("CardBase/Obj_Level/Label_Level_02Silver").gameObject;
        NGUITools.SetActiveSelf(tgObject, false);
        tgObject = inObject.transform.Find("CardBase/Obj_Level/Label_Level_03Gold").gameObject;
        NGUITools.SetActiveSelf(tgObject, false);
        tgObject = inObject.transform.Find("CardBase/Obj_Level/Label_Level_04Epic").gameObject;
        NGUITools.SetActiveSelf(tgObject, false);
        tgObject = inObject.transform.Find("CardBase/Obj_Level/Label_Level_05Legend").gameObject;
        NGUITools.SetActiveSelf(tgObject, false);
    }


    /// <summary>
    /// Marks or unmarks the inventory tile of this card as used in the deck; the slot index picks
    /// the Main or Sub label.
    /// </summary>
    public void SetUsedMarkOnInventory(int inSlotIndex, PlayerCard card, bool bActive)
    {
        SetUsedMarkOnInventoryInternal(inSlotIndex, EDeckEditorItemType.Card, card.GetUniqueID(), bActive);
    }

    /// <summary>
    /// Finds the first grid item whose type and id match and sets its Used marker. Both labels are
    /// hidden first so at most one is shown.
    /// </summary>
    private void SetUsedMarkOnInventoryInternal(int inSlotIndex, EDeckEditorItemType inItemType, long inItemId, bool bActive)
    {
        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            Transform param = CardListGrid.transform.GetChild(i);

            if (param == null)
            {
                continue;
            }

            RPGMDragDropItem dragItem = param.GetComponent<RPGMDragDropItem>();

            // Matching by type and id means only items of type Card are matched when called
            // through SetUsedMarkOnInventory.
            if (inItemType != dragItem.itemType || inItemId != dragItem.itemId)
            {
                continue;
            }

            NGUITools.SetActiveSelf(param.Find("Used").gameObject, bActive);
            NGUITools.SetActiveSelf(param.Find("Used/Label_Main").gameObject, false);
            NGUITools.SetActiveSelf(param.Find("Used/Label_Sub").gameObject, false);

            if (bActive == true)
            {
                if (inSlotIndex < 5)
                {
                    NGUITools.SetActiveSelf(param.Find("Used/Label_Main").gameObject, true);
                }
                else
                {
                    NGUITools.SetActiveSelf(param.Find("Used/Label_Sub").gameObject, true);
                }
            }

            // Item ids are expected to be unique in the grid, so the search stops at the first
            // match.
            break;
        }
    }
#endregion

    /// <summary>
    /// Destroys every grid child, repositions the empty grid, starts the storage timer and resets
    /// the scroll target to the origin.
    /// </summary>
    public void RemoveAllGridItem()
    {
        // Static widgets are turned off so the panel recalculates after the children change; the
        // old value is restored at the end.
        bool isStaticOld = CardListPanel.widgetsAreStatic;
        CardListPanel.widgetsAreStatic = false;

        if (CardListGrid.transform.childCount == 0)
        {
            return;
        }

        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            Transform param = CardListGrid.transform.GetChild(i);

            if (param == null)
            {
                continue;
            }

            GameObject go = param.gameObject;
            if (go == null)
            {
                continue;
            }

            NGUITools.Destroy(go);    

            // Stepping the index back rereads the same position, relying on the destroyed child
            // leaving the grid's child list at once so that every child gets removed.
            i--;
        }

        // Setting mGridRepositionTime to 0 makes Update rebuild storage once the reposition has
        // applied.
        CardListGrid.repositionNow = true;
        CardListGrid.Reposition();
        mGridRepositionTime = 0.0f;

        CardDragPanel.RestrictWithinBounds(true);
        // Zeroing the SpringPanel target stops any running scroll animation from taking the grid
        // back to its old offset.
        SpringPanel spring = CardListGrid.GetComponent<SpringPanel>();
        if (spring)
        {
            Vector3 targ = spring.target;
            targ.Set(0.0f, 0.0f, 0.0f);
            spring.target = targ;
        }

        CardListPanel.widgetsAreStatic = isStaticOld;
    }

    /// <summary>
    /// Hides the first active item matching type and id, marks it unused, repositions the grid and
    /// rebuilds the storage. Without a match it returns without restoring widgetsAreStatic.
    /// </summary>
    public void RemoveGridItem(EDeckEditorItemType itemType, long itemId)
    {
        // Culling may have deactivated the target, and the loop skips inactive items, so every
        // used item is shown again first.
        EnableAllActiveGridItem();

        bool isStaticOld = CardListPanel.widgetsAreStatic;
        CardListPanel.widgetsAreStatic = false;

        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            GameObject go = CardListGrid.transform.GetChild(i).gameObject;
            if (go.activeInHierarchy == false)
            {
                continue;
            }
            RPGMDragDropItem go_item = go.GetComponent<RPGMDragDropItem>();
            if (null == go_item)
            {
                continue;
            }

            if (itemType == go_item.itemType && itemId == go_item.itemId)
            {
                SetGridItemActive(go, false);
                CardListGrid.Reposition();
                mGridRepositionTime = 0.0f;

                // Positions changed with the reposition, so stored base positions are rebuilt.
                ResetGridStorage();

                SpringPanel spring = CardListGrid.GetComponent<SpringPanel>();
                if (spring)
                {
                    Vector3 targ = spring.target;
                    targ.Set(0.0f, 0.0f, 0.0f);
                    spring.target = targ;
                }

                CardListPanel.widgetsAreStatic = isStaticOld;
                return;
            }
        }
    }

    /// <summary>
    /// Finds an item by type and id among active children only, so an item culled out of view
    /// returns null.
    /// </summary>
    public GameObject GetGridItem(EDeckEditorItemType itemType, long itemId)
    {
        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            GameObject go = CardListGrid.transform.GetChild(i).gameObject;
            if (go.activeInHierarchy == false)
            {
                continue;
            }
            RPGMDragDropItem go_item = go.GetComponent<RPGMDragDropItem>();
            if (go_item)
            {
                if (itemType == go_item.itemType && itemId == go_item.itemId)
                {
                    return go;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Redraws the tile of an owned card after its data changed; it does nothing if the tile is not
    /// active or the card is no longer owned.
    /// </summary>
    public void ChangeGridItem(EDeckEditorItemType itemType, long itemId)
    {
        GameObject gridItem = GetGridItem(itemType, itemId);
        if (gridItem == null)
        {
            return;
        }

        PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(itemId);
        if (card == null)
        {
            return;
        }

        StartCoroutine(SetCardPrefabInfo(card, gridItem));
    }

    /// <summary>
    /// Repositions the grid after items were filled or hidden, then clamps and resets the scroll,
    /// rebuilds storage and updates the card capacity label.
    /// </summary>
    public void RefreshGridItem()
    {
        bool isStaticOld = CardListPanel.widgetsAreStatic;
        CardListPanel.widgetsAreStatic = false;

        CardListGrid.repositionNow = true;
        CardListGrid.Reposition();
        mGridRepositionTime = 0.0f;

        // Clamps the panel inside its bounds in case the grid got shorter than the scrolled
        // offset.
        CardDragPanel.RestrictWithinBounds(true);

        ResetGridStorage();

        SpringPanel spring = CardListGrid.GetComponent<SpringPanel>();
        if (spring)
        {
            Vector3 targ = spring.target;
            targ.Set(0.0f, 0.0f, 0.0f);
            spring.target = targ;
        }

        CardListPanel.widgetsAreStatic = isStaticOld;

        // Capacity text may have changed with the card list, so the sell button label is updated
        // here too.
        RefreshSellCardButton();
    }

    /// <summary>
    /// The label text comes from PlayerPawn's capacity formatting.
    /// </summary>
    public void RefreshSellCardButton()
    {
        transform.Find("Button_Cardsell/Label_CardNum").GetComponent<UILabel>().text = PlayerPawn.Instance.GetCardCapacityText();
    }

    /// <summary>
    /// Shows or hides the LevelUp badge on the card's inventory tile and, if the card is in the
    /// current deck, on its deck slot, then recalculates power points.
    /// </summary>
    public void RefreshSkillPoint(PlayerCard inCard, bool bActive)
    {
        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            Transform param = CardListGrid.transform.GetChild(i);

            if (param == null)
            {
                continue;
            }

            GameObject go = param.gameObject;
            if (go == null)
            {
                continue;
            }

            RPGMDragDropItem dragItem = go.GetComponent<RPGMDragDropItem>();

            if (dragItem.itemType == EDeckEditorItemType.Card && inCard.GetUniqueID() == dragItem.itemId)
            {
                NGUITools.SetActiveSelf(go.transform.Find("CardBase/LevelUp").gameObject, bActive);

                // Only slot indices 0 through 7 are checked for the card.
                if (inCard.IsUsedinDeck(PlayerPawn.Instance.CurrentDeckId) == true)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if (DeckSlots[j].UniqueID == inCard.GetUniqueID().ToString())
                        {
                            NGUITools.SetActiveSelf(DeckSlots[j].Slot.transform.Find("CardBase/LevelUp").gameObject, bActive);
                            break;
                        }
                    }
                }

                break;
            }
        }

        // Runs even if no matching tile is found.
        RefreshPartyPowerPoint();
    }


    /// <summary>
    /// Shows the race filter mask returned by PlayerPawn on the buttons. The full "all" mask turns
    /// every button on; otherwise button 0 is turned off and each button turns on or off by its
    /// bit.
    /// </summary>
    void RefreshRace(int inOption)
    {
        // Only the exact "all" value takes this path; a mask with all bits set but a different
        // value goes through the bit checks.
        if (inOption == Global.CARDSORT_RACE_ALL)
        {
            for (int i = 0; i < 10; i ++)
            {
                NGUITools.SetActiveSelf(RaceBtnObject[i].transform.Find("SelectOn").gameObject, true);
            }

            return;
        }

        // Button 0 is off for every partial mask.
        NGUITools.SetActiveSelf(RaceBtnObject[0].transform.Find("SelectOff").gameObject, true);

        if ( (inOption & Global.CARDSORT_RACE_HU) != 0)
        {
            NGUITools.SetActiveSelf(RaceBtnObject[1].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RaceBtnObject[1].transform.Find("SelectOff").gameObject, true);
        }

        if ( (inOption & Global.CARDSORT_RACE_LF) != 0)
        {
            NGUITools.SetActiveSelf(RaceBtnObject[2].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RaceBtnObject[2].transform.Find("SelectOff").gameObject, true);
        }

        if ( (inOption & Global.CARDSORT_RACE_MT) != 0)
        {
            NGUITools.SetActiveSelf(RaceBtnObject[3].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RaceBtnObject[3].transform.Find("SelectOff").gameObject, true);
        }        

        // Light is a group mask: when all its bits are set, buttons 1 through 4 are all turned on;
        // otherwise only button 4 is set to off, leaving buttons 1–3 as set above.
        if ((inOption & Global.CARDSORT_RACE_Light) == Global.CARDSORT_RACE_Light)
        {
            for (int i=0; i<4; ++i)
            {
                NGUITools.SetActiveSelf(RaceBtnObject[1 + i].transform.Find("SelectOn").gameObject, true);
            }
        }
        else
        {
            NGUITools.SetActiveSelf(RaceBtnObject[4].transform.Find("SelectOff").gameObject, true);
        }

        if ( (inOption & Global.CARDSORT_RACE_IM) != 0)
        {
            NGUITools.SetActiveSelf(RaceBtnObject[5].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RaceBtnObject[5].transform.Find("SelectOff").gameObject, true);
        }

        if ( (inOption & Global.CARDSORT_RACE_DW) != 0)
        {
            NGUITools.SetActiveSelf(RaceBtnObject[6].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RaceBtnObject[6].transform.Find("SelectOff").gameObject, true);
        }

        if ( (inOption & Global.CARDSORT_RACE_TW) != 0)
        {
            NGUITools.SetActiveSelf(RaceBtnObject[7].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RaceBtnObject[7].transform.Find("SelectOff").gameObject, true);
        }

        // Dark group mask works like Light for buttons 5 through 8.
        if ((inOption & Global.CARDSORT_RACE_Dark) == Global.CARDSORT_RACE_Dark)
        {
            for (int i = 0; i < 4; ++i)
            {
                NGUITools.SetActiveSelf(RaceBtnObject[5 + i].transform.Find("SelectOn").gameObject, true);
            }
        }
        else
        {
            NGUITools.SetActiveSelf(RaceBtnObject[8].transform.Find("SelectOff").gameObject, true);
        }

         if ( (inOption & Global.CARDSORT_RACE_SE) != 0)
         {
             NGUITools.SetActiveSelf(RaceBtnObject[9].transform.Find("SelectOn").gameObject, true);
         }
         else
         {
             NGUITools.SetActiveSelf(RaceBtnObject[9].transform.Find("SelectOff").gameObject, true);
         }
    }

    /// <summary>
    /// Each race handler passes its flag to PlayerPawn, which re-sorts the card view and returns
    /// the new mask, or -1 to leave the buttons unchanged.
    /// </summary>
    void OnSortRaceAll()
    {
        int res = PlayerPawn.Instance.SortCardViewRace(Global.CARDSORT_RACE_ALL);
        if (res == -1)
        {
            return;
        }

        RefreshRace(res);
    }

    void OnSortRaceIM()
    {
        int res = PlayerPawn.Instance.SortCardViewRace(Global.CARDSORT_RACE_IM);
        if (res == -1)
        {
            return;
        }

        RefreshRace(res);
    }

    void OnSortRaceHU()
    {
        int res = PlayerPawn.Instance.SortCardViewRace(Global.CARDSORT_RACE_HU);
        if (res == -1)
        {
            return;
        }

        RefreshRace(res);
    }

    void OnSortRaceDW()
    {
        int res = PlayerPawn.Instance.SortCardViewRace(Global.CARDSORT_RACE_DW);
        if (res == -1)
        {
            return;
        }

        RefreshRace(res);
    }

    void OnSortRaceLF()
    {
        int res = PlayerPawn.Instance.SortCardViewRace(Global.CARDSORT_RACE_LF);
        if (res == -1)
        {
            return;
        }

        RefreshRace(res);
    }

    void OnSortRaceMT()
    {
        int res = PlayerPawn.Instance.SortCardViewRace(Global.CARDSORT_RACE_MT);
        if (res == -1)
        {
            return;
        }

        RefreshRace(res);
    }

    void OnSortRaceTW()
    {
        int res = PlayerPawn.Instance.SortCardViewRace(Global.CARDSORT_RACE_TW);
        if (res == -1)
        {
            return;
        }

        RefreshRace(res);
    }

    void OnSortRaceLight()
    {
        int res = PlayerPawn.Instance.SortCardViewRace(Global.CARDSORT_RACE_Light);
        if (res == -1)
        {
            return;
        }

        RefreshRace(res);
    }

    void OnSortRaceDark()
    {
        int res = PlayerPawn.Instance.SortCardViewRace(Global.CARDSORT_RACE_Dark);
        if (res == -1)
        {
            return;
        }

        RefreshRace(res);
    }

    void OnSortRaceSE()
    {
        int res = PlayerPawn.Instance.SortCardViewRace(Global.CARDSORT_RACE_SE);
        if (res == -1)
        {
            return;
        }

        RefreshRace(res);
    }

    /// <summary>
    /// Shows the rarity filter mask on buttons 0–5. When any rarity is selected, buttons 6–8 of the
    /// joker group are turned off, since rarity and joker filters share RarityBtnObject.
    /// </summary>
    void RefreshRarity(int inOption)
    {
        // "All" turns every rarity button on and the three joker-group buttons off.
        if (inOption == Global.CARDSORT_RARITY_ALL)
        {
            for (int i = 0; i < 6; i ++)
            {
                NGUITools.SetActiveSelf(RarityBtnObject[i].transform.Find("SelectOn").gameObject, true);
            }

            NGUITools.SetActiveSelf(RarityBtnObject[6].transform.Find("SelectOff").gameObject, true);
            NGUITools.SetActiveSelf(RarityBtnObject[7].transform.Find("SelectOff").gameObject, true);
            NGUITools.SetActiveSelf(RarityBtnObject[8].transform.Find("SelectOff").gameObject, true);

            return;
        }
        
        // A zero mask leaves the joker-group buttons as they were and turns all rarity buttons
        // off.
        if (inOption != 0)
        {
            NGUITools.SetActiveSelf(RarityBtnObject[6].transform.Find("SelectOff").gameObject, true);
            NGUITools.SetActiveSelf(RarityBtnObject[7].transform.Find("SelectOff").gameObject, true);
            NGUITools.SetActiveSelf(RarityBtnObject[8].transform.Find("SelectOff").gameObject, true);
        }

        NGUITools.SetActiveSelf(RarityBtnObject[0].transform.Find("SelectOff").gameObject, true);

        if ( (inOption & Global.CARDSORT_RARITY_COMMON) != 0)
        {
            NGUITools.SetActiveSelf(RarityBtnObject[1].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RarityBtnObject[1].transform.Find("SelectOff").gameObject, true);
        }

        if ( (inOption & Global.CARDSORT_RARITY_UNCOMMON) != 0)
        {
            NGUITools.SetActiveSelf(RarityBtnObject[2].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RarityBtnObject[2].transform.Find("SelectOff").gameObject, true);
        }

        if ( (inOption & Global.CARDSORT_RARITY_RARE) != 0)
        {
            NGUITools.SetActiveSelf(RarityBtnObject[3].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RarityBtnObject[3].transform.Find("SelectOff").gameObject, true);
        }

        if ( (inOption & Global.CARDSORT_RARITY_EPIC) != 0)
        {
            NGUITools.SetActiveSelf(RarityBtnObject[4].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RarityBtnObject[4].transform.Find("SelectOff").gameObject, true);
        }

        if ( (inOption & Global.CARDSORT_RARITY_LEGEND) != 0)
        {
            NGUITools.SetActiveSelf(RarityBtnObject[5].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RarityBtnObject[5].transform.Find("SelectOff").gameObject, true);
        }
    }

    /// <summary>
    /// The false argument selects the normal filter behaviour; OnCallCardTradeMenu passes true when
    /// it forces the common filter.
    /// </summary>
    void OnSortRarityAll()
    {
        int res = PlayerPawn.Instance.SortCardViewRarity(Global.CARDSORT_RARITY_ALL, false);
        if (res == -1)
        {
            return;
        }

        RefreshRarity(res);
    }

    void OnSortRarityCommon()
    {
        int res = PlayerPawn.Instance.SortCardViewRarity(Global.CARDSORT_RARITY_COMMON, false);
        if (res == -1)
        {
            return;
        }

        RefreshRarity(res);
    }

    void OnSortRarityUnCommon()
    {
        int res = PlayerPawn.Instance.SortCardViewRarity(Global.CARDSORT_RARITY_UNCOMMON, false);
        if (res == -1)
        {
            return;
        }

        RefreshRarity(res);
    }

    void OnSortRarityRare()
    {
        int res = PlayerPawn.Instance.SortCardViewRarity(Global.CARDSORT_RARITY_RARE, false);
        if (res == -1)
        {
            return;
        }

        RefreshRarity(res);
    }

    void OnSortRarityEpic()
    {
        int res = PlayerPawn.Instance.SortCardViewRarity(Global.CARDSORT_RARITY_EPIC, false);
        if (res == -1)
        {
            return;
        }

        RefreshRarity(res);
    }

    void OnSortRarityLegend()
    {
        int res = PlayerPawn.Instance.SortCardViewRarity(Global.CARDSORT_RARITY_LEGEND, false);
        if (res == -1)
        {
            return;
        }

        RefreshRarity(res);
    }

    /// <summary>
    /// Shows the joker/ticket/card-pack filter on buttons 6–8 of RarityBtnObject. A zero mask is
    /// treated like the rarity "all" state; any other mask turns all rarity buttons 0–5 off.
    /// </summary>
    void RefreshJoker(int inOption)
    {
        // Zero shows the same button state as CARDSORT_RARITY_ALL in RefreshRarity.
        if (inOption == 0)
        {
            for (int i = 0; i < 6; i++)
            {
                NGUITools.SetActiveSelf(RarityBtnObject[i].transform.Find("SelectOn").gameObject, true);
            }

            NGUITools.SetActiveSelf(RarityBtnObject[6].transform.Find("SelectOff").gameObject, true);
            NGUITools.SetActiveSelf(RarityBtnObject[7].transform.Find("SelectOff").gameObject, true);
            NGUITools.SetActiveSelf(RarityBtnObject[8].transform.Find("SelectOff").gameObject, true);

            return;
        }

        // Joker-group filters replace the rarity filter, so all rarity buttons including "all" are
        // turned off.
        NGUITools.SetActiveSelf(RarityBtnObject[0].transform.Find("SelectOff").gameObject, true);
        NGUITools.SetActiveSelf(RarityBtnObject[1].transform.Find("SelectOff").gameObject, true);
        NGUITools.SetActiveSelf(RarityBtnObject[2].transform.Find("SelectOff").gameObject, true);
        NGUITools.SetActiveSelf(RarityBtnObject[3].transform.Find("SelectOff").gameObject, true);
        NGUITools.SetActiveSelf(RarityBtnObject[4].transform.Find("SelectOff").gameObject, true);
        NGUITools.SetActiveSelf(RarityBtnObject[5].transform.Find("SelectOff").gameObject, true);

        if ((inOption & Global.CARDSORT_JOKER) != 0)
        {
            NGUITools.SetActiveSelf(RarityBtnObject[6].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RarityBtnObject[6].transform.Find("SelectOff").gameObject, true);
        }

        if ((inOption & Global.CARDSORT_TICKET) != 0)
        {
            NGUITools.SetActiveSelf(RarityBtnObject[7].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RarityBtnObject[7].transform.Find("SelectOff").gameObject, true);
        }

        if ((inOption & Global.CARDSORT_CARDPACK) != 0)
        {
            NGUITools.SetActiveSelf(RarityBtnObject[8].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(RarityBtnObject[8].transform.Find("SelectOff").gameObject, true);
        }
    }

    /// <summary>
    /// The STAT, ATTR and GRADE handlers use the same return-and-refresh pattern as the joker
    /// filter, but RefreshJoker tests only the JOKER, TICKET and CARDPACK bits of the mask.
    /// </summary>
    void OnSortRarityJKStat()
    {
        int res = PlayerPawn.Instance.SortCardViewJoker(Global.CARDSORT_JOKER_STAT);
        if (res == -1)
        {
            return;
        }

        RefreshJoker(res);
    }

    void OnSortRarityJKAttr()
    {
        int res = PlayerPawn.Instance.SortCardViewJoker(Global.CARDSORT_JOKER_ATTR);
        if (res == -1)
        {
            return;
        }

        RefreshJoker(res);
    }

    void OnSortRarityJKGrade()
    {
        int res = PlayerPawn.Instance.SortCardViewJoker(Global.CARDSORT_JOKER_GRADE);
        if (res == -1)
        {
            return;
        }

        RefreshJoker(res);
    }

    void OnSortRarityJoker()
    {
        int res = PlayerPawn.Instance.SortCardViewJoker(Global.CARDSORT_JOKER);
        if (res == -1)
        {
            return;
        }

        RefreshJoker(res);
    }

    void OnSortRarityTicket()
    {
        int res = PlayerPawn.Instance.SortCardViewJoker(Global.CARDSORT_TICKET);
        if (res == -1)
        {
            return;
        }

        RefreshJoker(res);
    }

    void OnSortRarityCardPack()
    {
        int res = PlayerPawn.Instance.SortCardViewJoker(Global.CARDSORT_CARDPACK);
        if (res == -1)
        {
            return;
        }

        RefreshJoker(res);
    }

    /// <summary>
    /// Shows the job-group filter mask on nine buttons: the "all" value turns every button on,
    /// otherwise button 0 is off and buttons 1–8 follow their bits.
    /// </summary>
    void RefreshJobGroup(int inOption)
    {
        // Exact match only, as in RefreshRace.
        if (inOption == Global.CARDSORT_JOBGROUP_ALL)
        {
            for (int i = 0; i < 9; i++)
            {
                NGUITools.SetActiveSelf(JobGroupBtnObject[i].transform.Find("SelectOn").gameObject, true);
            }

            return;
        }

        // Each button from 1 to 8 checks one job group bit in the order the JobGroupBtnObject
        // array is laid out.
        NGUITools.SetActiveSelf(JobGroupBtnObject[0].transform.Find("SelectOff").gameObject, true);

        if ((inOption & Global.CARDSORT_JOBGROUP_WARRIOR) != 0)
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[1].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[1].transform.Find("SelectOff").gameObject, true);
        }

        if ((inOption & Global.CARDSORT_JOBGROUP_THIEF) != 0)
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[2].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[2].transform.Find("SelectOff").gameObject, true);
        }

        if ((inOption & Global.CARDSORT_JOBGROUP_HUNTER) != 0)
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[3].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[3].transform.Find("SelectOff").gameObject, true);
        }

        if ((inOption & Global.CARDSORT_JOBGROUP_WIZARD) != 0)
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[4].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[4].transform.Find("SelectOff").gameObject, true);
        }

        if ((inOption & Global.CARDSORT_JOBGROUP_WARLOCK) != 0)
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[5].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[5].transform.Find("SelectOff").gameObject, true);
        }

        if ((inOption & Global.CARDSORT_JOBGROUP_PALADIN) != 0)
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[6].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[6].transform.Find("SelectOff").gameObject, true);
        }

        if ((inOption & Global.CARDSORT_JOBGROUP_PRIEST) != 0)
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[7].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[7].transform.Find("SelectOff").gameObject, true);
        }

        if ((inOption & Global.CARDSORT_JOBGROUP_SHAMAN) != 0)
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[8].transform.Find("SelectOn").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(JobGroupBtnObject[8].transform.Find("SelectOff").gameObject, true);
        }
    }

    /// <summary>
    /// Job-group handlers follow the same pattern as the race handlers: PlayerPawn returns the new
    /// mask, or -1 to keep the buttons as they are.
    /// </summary>
    void OnSortJobGroupAll()
    {
        int res = PlayerPawn.Instance.SortCardViewJobGroup(Global.CARDSORT_JOBGROUP_ALL);
        if (res == -1)
        {
            return;
        }

        RefreshJobGroup(res);
    }

    void OnSortJobGroupWA()
    {
        int res = PlayerPawn.Instance.SortCardViewJobGroup(Global.CARDSORT_JOBGROUP_WARRIOR);
        if (res == -1)
        {
            return;
        }

        RefreshJobGroup(res);
    }

    void OnSortJobGroupTH()
    {
        int res = PlayerPawn.Instance.SortCardViewJobGroup(Global.CARDSORT_JOBGROUP_THIEF);
        if (res == -1)
        {
            return;
        }

        RefreshJobGroup(res);
    }

    void OnSortJobGroupHT()
    {
        int res = PlayerPawn.Instance.SortCardViewJobGroup(Global.CARDSORT_JOBGROUP_HUNTER);
        if (res == -1)
        {
            return;
        }

        RefreshJobGroup(res);
    }

    void OnSortJobGroupWZ()
    {
        int res = PlayerPawn.Instance.SortCardViewJobGroup(Global.CARDSORT_JOBGROUP_WIZARD);
        if (res == -1)
        {
            return;
        }

        RefreshJobGroup(res);
    }

    void OnSortJobGroupWL()
    {
        int res = PlayerPawn.Instance.SortCardViewJobGroup(Global.CARDSORT_JOBGROUP_WARLOCK);
        if (res == -1)
        {
            return;
        }

        RefreshJobGroup(res);
    }

    void OnSortJobGroupPA()
    {
        int res = PlayerPawn.Instance.SortCardViewJobGroup(Global.CARDSORT_JOBGROUP_PALADIN);
        if (res == -1)
        {
            return;
        }

        RefreshJobGroup(res);
    }

    void OnSortJobGroupPR()
    {
        int res = PlayerPawn.Instance.SortCardViewJobGroup(Global.CARDSORT_JOBGROUP_PRIEST);
        if (res == -1)
        {
            return;
        }

        RefreshJobGroup(res);
    }

    void OnSortJobGroupSH()
    {
        int res = PlayerPawn.Instance.SortCardViewJobGroup(Global.CARDSORT_JOBGROUP_SHAMAN);
        if (res == -1)
        {
            return;
        }

        RefreshJobGroup(res);
    }

    /// <summary>
    /// Sends the sell request, leaves sell mode through OnCardSellCancel, recalculates power
    /// points, then shows the unselected sell button again on every regular card tile with a
    /// positive id.
    /// </summary>
    void OnCardSell()
    {
        NetworkManager.RPGMInterface.SendSellCard();
        // Cancel restores the deck edit type, clears PlayerPawn's sell list and resets the price
        // label.
        OnCardSellCancel();

        RefreshPartyPowerPoint();

        // Tiles of sold cards may still be in the grid here; the PlayerPawn lookup returning null
        // skips them.
        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            GameObject param = CardListGrid.transform.GetChild(i).gameObject;

            RPGMDragDropItem dragItem = param.GetComponent<RPGMDragDropItem>();

            if (dragItem && dragItem.itemType == EDeckEditorItemType.Card && dragItem.itemId > 0)
            {
                PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(dragItem.itemId);

                if (card != null && Global.IsSpecialCard(card.GetRace()) == false)
                {
                    NGUITools.SetActiveSelf(param.transform.Find("CardBase").gameObject.transform.Find("Button_DeSelect").gameObject, true);
                }
            }
        }
    }

    /// <summary>
    /// A trade needs at least six selected cards, all with the rarity of the first one; otherwise
    /// an alert is shown and nothing is sent.
    /// </summary>
    void OnCardTrade()
    {
        List<long> SelectedList = PlayerPawn.Instance.GetCardTradeList();

        // Example: five selected cards show the "need more card" alert; six cards where one
        // differs in rarity show the "wrong grade" alert.
        if (SelectedList.Count < 6)
        {
            PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_CARD_TRADE_NEED_MORE_CARD", "STR_POPUP_TITL_ALERT",
                2);

            return;
        }

        // The first card's rarity is the reference; the loop starts at 1 because card 0 would
        // always match itself.
        PlayerCard firstCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(SelectedList[0]);

        for (int i = 1; i < SelectedList.Count; ++i)
        {
            PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(SelectedList[i]);

            if (card.GetRarity() != firstCard.GetRarity())
            {
                PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_CARD_TRADE_SELECT_WRONG_GRADE", "STR_POPUP_TITL_ALERT",
                    2);

                return;
            }
        }

        // The request reads the trade selection on the network side; the list gathered here is
        // used only for the checks.
        NetworkManager.RPGMInterface.SendPktCardTradeSystem();
        RefreshPartyPowerPoint();
    }

    /// <summary>
    /// Leaves sell mode: restores the previous deck tab, hides the sell buttons on regular cards,
    /// clears PlayerPawn's sell list, resets the price label and hides the per-rarity summaries.
    /// </summary>
    void OnCardSellCancel()
    {
        // BackupDeckEditType is never CardSell, so the screen returns to the deck tab that was
        // open before.
        CurrentDeckEditType = this.BackupDeckEditType;

        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            GameObject param = CardListGrid.transform.GetChild(i).gameObject;

            RPGMDragDropItem dragItem = param.GetComponent<RPGMDragDropItem>();

            if (dragItem && dragItem.itemType == EDeckEditorItemType.Card)
            {
                PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(dragItem.itemId);

                if (card != null && Global.IsSpecialCard(card.GetRace()) == false)
                {
                    NGUITools.SetActiveSelf(param.transform.Find("CardBase").gameObject.transform.Find("Button_DeSelect").gameObject, false);
                    NGUITools.SetActiveSelf(param.transform.Find("CardBase").gameObject.transform.Find("Button_Select").gameObject, false);
                }
            }
        }

        // The price label is updated after clearing, so it shows the empty list's total.
        PlayerPawn.Instance.RemoveAllCardForSell();

        UILabel tg_Price = GameObject.FindWithTag("TotalCardSellPrice").GetComponent("UILabel") as UILabel;
        tg_Price.text = PlayerPawn.Instance.GetTotalCardSellPrice().ToString();

        // Hides all five per-rarity count rows, matching rarity indices 0–4.
        for (int i = 0; i < 5; i++)
        {
            NGUITools.SetActiveSelf(RarityObjectForSell[i].gameObject, false);
        }
    }

    /// <summary>
    /// Leaves trade mode like OnCardSellCancel, but clears the trade list and doesn't touch the
    /// price label or rarity rows.
    /// </summary>
    void OnCardTradeCancel()
    {
        CurrentDeckEditType = this.BackupDeckEditType;

        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            GameObject param = CardListGrid.transform.GetChild(i).gameObject;

            RPGMDragDropItem dragItem = param.GetComponent<RPGMDragDropItem>();

            if (dragItem && dragItem.itemType == EDeckEditorItemType.Card)
            {
                PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(dragItem.itemId);

                if (card != null && Global.IsSpecialCard(card.GetRace()) == false)
                {
                    NGUITools.SetActiveSelf(param.transform.Find("CardBase").gameObject.transform.Find("Button_DeSelect").gameObject, false);
                    NGUITools.SetActiveSelf(param.transform.Find("CardBase").gameObject.transform.Find("Button_Select").gameObject, false);
                }
            }
        }

        PlayerPawn.Instance.RemoveAllCardTrade();
    }

    /// <summary>
    /// Enters sell mode and shows the unselected sell button on every regular card tile; special
    /// cards get no button and can't be selected.
    /// </summary>
    void OnCallCardSellMenu()
    {
        // Setting CardSell here also makes SetCardInGrid add sell buttons to tiles filled later.
        CurrentDeckEditType = EDeckEditType.CardSell;

        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            GameObject param = CardListGrid.transform.GetChild(i).gameObject;

            RPGMDragDropItem dragItem = param.GetComponent<RPGMDragDropItem>();

            if (dragItem && dragItem.itemType == EDeckEditorItemType.Card)
            {
                PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(dragItem.itemId);

                if (card != null && Global.IsSpecialCard(card.GetRace()) == false)
                {
                    NGUITools.SetActiveSelf(param.transform.Find("CardBase").gameObject.transform.Find("Button_DeSelect").gameObject, true);
                    NGUITools.SetActiveSelf(param.transform.Find("CardBase").gameObject.transform.Find("Button_Select").gameObject, false);
                }
            }
        }
    }

    /// <summary>
    /// Enters trade mode, which needs an inventory limit of at least 100. It clicks the configured
    /// trade buttons, activates trade objects, shows sell buttons, resets the counter to 0 of 6 and
    /// filters the view to common cards.
    /// </summary>
    void OnCallCardTradeMenu()
    {
        // The shared CardSell mode isn't entered when this check fails.
        if (PlayerPawn.Instance.MaxInventoryCount < 100)
        {
            PopupManager.GetInstance().PushPopupDialog(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_LOCKED_6TO1"), string.Empty, 2, -250.0f);

            return;
        }

        // Sends OnClick to each configured object as if the user had pressed it.
        for (int i = 0; i < TradeBtnClickObject.Length; ++i)
        {
            TradeBtnClickObject[i].SendMessage("OnClick");
        }

        for (int i = 0; i < TradeBtnActivateObject.Length; ++i)
        {
            NGUITools.SetActive(TradeBtnActivateObject[i], true);
        }

        // Trade uses CardSell mode, so tile buttons and the cancel restore work the same way as in
        // selling.
        CurrentDeckEditType = EDeckEditType.CardSell;

        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            GameObject param = CardListGrid.transform.GetChild(i).gameObject;

            RPGMDragDropItem dragItem = param.GetComponent<RPGMDragDropItem>();

            if (dragItem && dragItem.itemType == EDeckEditorItemType.Card)
            {
                PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(dragItem.itemId);

                if (card != null && Global.IsSpecialCard(card.GetRace()) == false)
                {
                    NGUITools.SetActiveSelf(param.transform.Find("CardBase").gameObject.transform.Find("Button_DeSelect").gameObject, true);
                    NGUITools.SetActiveSelf(param.transform.Find("CardBase").gameObject.transform.Find("Button_Select").gameObject, false);
                }
            }
        }

        // The required count of six matches the check in OnCardTrade.
        CardTradeCount.GetComponent<UILabel>().text = string.Format("0 / {0}", 6);
        TradeRewardItem.GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_TRADE_EXPERT_CARD");

        // The true argument marks this as the forced filter of trade mode; -1 leaves the rarity
        // buttons unchanged.
        int res = PlayerPawn.Instance.SortCardViewRarity(Global.CARDSORT_RARITY_COMMON, true);
        if (res == -1)
        {
            return;
        }

        RefreshRarity(res);
    }

    /// <summary>
    /// Adds every owned regular card of rarity 0 that isn't used in a deck to the sell list, marks
    /// its tile selected, then updates the total price label.
    /// </summary>
    void OnSelectAllBronzeCardForSell()
    {
        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            GameObject param = CardListGrid.transform.GetChild(i).gameObject;

            RPGMDragDropItem dragItem = param.GetComponent<RPGMDragDropItem>();

            if (dragItem && dragItem.itemType == EDeckEditorItemType.Card)
            {
                PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(dragItem.itemId);
                if (card == null)
                {
                    continue;
                }
                
                if (Global.IsSpecialCard(card.GetRace()) == true)
                {
                    continue;
                }

                // Rarity 0 is the lowest rarity, as the method name indicates.
                if (card.GetRarity() != 0)
                {
                    continue;
                }
                
                // Cards in a deck are skipped so selling can't empty a deck slot.
                if (PlayerPawn.Instance.IsUsedCardInDeck(card) == true)
                {
                    continue;
                }

                PlayerPawn.Instance.AddCardForSell(dragItem.itemId);
                SetToggleCardForSell(param, dragItem.itemId, true);
            }
        }

        UILabel tg_Price = GameObject.FindWithTag("TotalCardSellPrice").GetComponent("UILabel") as UILabel;
        tg_Price.text = PlayerPawn.Instance.GetTotalCardSellPrice().ToString();
    }

    /// <summary>
    /// Sets a tile's selected or unselected sell button and updates the per-rarity count and the
    /// header label. The caller must have already added or removed the card from PlayerPawn's list.
    /// </summary>
    public void SetToggleCardForSell(GameObject inObject, long inUniqueID, bool bAdd)
    {
        PlayerCard CardforSell = PlayerPawn.Instance.GetOwnedPlayerCardByGID(inUniqueID);

        // The per-rarity count is read back from PlayerPawn's list, so it reflects the add or
        // remove the caller already made.
        RefreshCardNumForSell(CardforSell.GetRarity());
        
        if (bAdd == true)
        {
            NGUITools.SetActiveSelf(inObject.transform.Find("CardBase").gameObject.transform.Find("Button_DeSelect").gameObject, false);
            NGUITools.SetActiveSelf(inObject.transform.Find("CardBase").gameObject.transform.Find("Button_Select").gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(inObject.transform.Find("CardBase").gameObject.transform.Find("Button_Select").gameObject, false);
            NGUITools.SetActiveSelf(inObject.transform.Find("CardBase").gameObject.transform.Find("Button_DeSelect").gameObject, true);
        }

        UILabel tg_Price = GameObject.FindWithTag("TotalCardSellPrice").GetComponent("UILabel") as UILabel;

        // The same tagged label shows the sell price in sell mode and "count / 6" in trade mode;
        // when neither panel is active it is left alone.
        if (SceneManager.Instance.GetSceneInstance().CardSellObj.activeSelf == true)
        {
            tg_Price.text = PlayerPawn.Instance.GetTotalCardSellPrice().ToString();
        }
        else if (SceneManager.Instance.GetSceneInstance().CardTradeObj.activeSelf == true)
        {
            int Count = PlayerPawn.Instance.GetCardTradeList().Count;
            tg_Price.text = string.Format("{0} / {1}", Count, 6);
        }
    }

    /// <summary>
    /// Shows or hides the count row for one rarity from PlayerPawn's sell list; inRarity indexes
    /// RarityObjectForSell directly, so it must be 0–4.
    /// </summary>
    void RefreshCardNumForSell(int inRarity)
    {
        int inNum = PlayerPawn.Instance.GetRarityCardNumForSell(inRarity);

        // Example: two cards of rarity 1 selected gives inNum 2, and row 1 shows the localized
        // format filled with 2.
        if (inNum > 0)
        {
            if (RarityObjectForSell[inRarity].gameObject.activeSelf == false)
            {
                NGUITools.SetActiveSelf(RarityObjectForSell[inRarity].gameObject, true);
            }

            UILabel label = RarityObjectForSell[inRarity].gameObject.transform.Find("Num").gameObject.GetComponent<UILabel>();
            label.text = string.Format(RPGMLocalization.instance.Get(0, "STR_CARD_SELL_DESC_BY_RARITY"), inNum);
        }
        else
        {
            NGUITools.SetActiveSelf(RarityObjectForSell[inRarity].gameObject, false);
        }
    }
#endregion

#region SkillResult

    /// <summary>
    /// Refreshes or empties the deck slot holding this GID after a skill result. It does nothing
    /// when no slot holds the GID or the card is no longer owned.
    /// </summary>
    public void UpdateCardSlot(long gid, bool Isdelete)
    {
        // Slots are compared by GID text, since UniqueID is stored as a string.
        int Index = -1;
        for (int i = 0; i < DeckSlots.Count; ++i)
        {
            if (DeckSlots[i].UniqueID == gid.ToString())
            {
                Index = i;
                break;
            }
        }

        if (Index == -1)
        {
            return;
        }

        PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(gid);

        // A card that is no longer owned leaves the slot unchanged, even when Isdelete is true.
        if (card != null)
        {
            if (Isdelete == true)
            {
                StartCoroutine(UpdateCardSlot(Index, null));
            }
            else
            {
                StartCoroutine(UpdateCardSlot(Index, card));
            }

            // The used mark, grade and attribute icons are set directly here, in the same frame,
            // before UpdateCardSlot's atlas load completes.
            SetUsedMarkOnInventory(Index, card, !Isdelete);
            SceneManager.SetLevelGradeOnCard(card.GetRarity(), card.GetLevel(), DeckSlots[Index].Slot, !Isdelete);
            SceneManager.SetAttributeIconOnCard(card, DeckSlots[Index].Slot, !Isdelete);
        }
    }

    /// <summary>
    /// Writes the card into the same slot index of the play deck and saves the deck as the new
    /// origin, so a later revert or scene exit keeps this card.
    /// </summary>
    public void AutoSaveToGID(long gid)
    {
        int Index = -1;
        for (int i = 0; i < DeckSlots.Count; ++i)
        {
            if (DeckSlots[i].UniqueID == gid.ToString())
            {
                Index = i;
                break;
            }
        }

        if (Index == -1)
        {
            return;
        }

        PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(gid);

        if (card == null)
        {
            return;
        }
        stPlayerDeck playDeck = PlayerPawn.Instance.GetPlayDeck();

        // Index comes from DeckSlots and is used as the SlotCards index, which assumes both use
        // the same slot order.
        playDeck.SlotCards[Index] = card;
        PlayerPawn.Instance.SaveDeckOriginAt();
    }

#endregion

#region GridArchitecture

    /// <summary>
    /// Rebuilds the storage from the current positions of all used grid items. It does nothing
    /// until InitGridStorage has set a positive item distance.
    /// </summary>
    private void ResetGridStorage()
    {
        // The distance is 0 before initialization, so this also keeps storage empty until Update
        // has run InitGridStorage.
        if (mGridItemDistance > 0.0f)
        {
            mGridStorage.ClearAllGridItem();

            // Child 0's offset from the recorded base position is the scroll shift; subtracting it
            // stores each item at its unscrolled position. Example: base x 100, child 0 now at 40,
            // item at 340 is stored at 400.
            Vector3 posShift = CardListGrid.transform.GetChild(0).position - mGridFirstItemBasePosition;

            for (int i = 0; i < CardListGrid.transform.childCount; ++i)
            {
                Transform t = CardListGrid.transform.GetChild(i);
                if (t != null)
                {
                    if (!IsGridItemUsed(t.gameObject))
                    {
                        continue;
                    }

                    Vector3 basePos = t.position - posShift;
                    
                    mGridStorage.AddGridItem(t, basePos);
                }
            }

            // Forces the next UpdateGridVisibility to rebuild its previous list from active
            // children.
            mGridVisibleList = null;
        }
    }

    /// <summary>
    /// Drives the delayed storage setup: the timer runs once a reposition sets it to 0, and storage
    /// is built on the first frame the timer is above 0.
    /// </summary>
    void Update()
    {
        // Once started, the timer keeps counting; only the init below depends on it.
        if (mGridRepositionTime >= 0.0f)
        {
            mGridRepositionTime += Time.deltaTime;
        }

        // After init the storage's own flag stops further setup here; later rebuilds come from
        // RemoveGridItem and RefreshGridItem.
        if (!mGridStorage.bInit)
        {
            if (mGridRepositionTime > 0.0f)
            {
                InitGridStorage();
                ResetGridStorage();
            }
        }
    }


    /// <summary>
    /// Measures item spacing from the first two used grid items and sets up storage spanning from
    /// the panel's left edge across the whole pool, on the inventory collider's y and z.
    /// </summary>
    private void InitGridStorage()
    {
        Transform inventoryTrm = this.transform.Find("Inventory");
        Collider invCollider = inventoryTrm.collider;

        int firstIndex = -1;
        int secondIndex = -1;

        // Finds the lowest two used indices; the loop stops once the second is found.
        for (int i = 0; i < mbGridItemUsed.Length; ++i)
        {
            if (mbGridItemUsed[i])
            {
                if (firstIndex < 0)
                {
                    firstIndex = i;
                }
                else if (secondIndex < 0)
                {
                    secondIndex = i;
                    break;
                }
            }
        }

        // Example: used items at x 100 and x 250 give a distance of 150, whichever order they are
        // in.
        if (firstIndex != -1 && secondIndex != -1)
        {
            mGridFirstItemBasePosition = CardListGrid.transform.GetChild(firstIndex).position;

            mGridItemDistance = CardListGrid.transform.GetChild(firstIndex).position.x - CardListGrid.transform.GetChild(secondIndex).position.x;
            mGridItemDistance = Mathf.Abs(mGridItemDistance);
        }
        else
        {
            // With fewer than two used items the spacing can't be measured, so 200 is used.
            mGridItemDistance = 200.0f;
            Debug.LogError("Can't get grid distance. Now try to use default value.");
        }
        
        if (mGridItemDistance == 0.0f)
        {
            Debug.Log("Deck Culling Box Error");
        }

        // The panel's local bounds minimum is converted to world space as the storage's left edge.
        Vector3 panelPosInWorld = CardDragPanel.transform.TransformPoint(CardDragPanel.bounds.min);

        // The right edge is the full pool width: 150 spacing with 40 pooled items adds 6000 to the
        // left edge.
        mGridStorage.Init(panelPosInWorld.x,
            panelPosInWorld.x + mGridItemDistance * mStaticGridItemCount,
            invCollider.bounds.center.y,
            invCollider.bounds.center.z,
            20);
    }

    /// <summary>
    /// Reactivates every used item, including ones culled by UpdateGridVisibility; unused items
    /// stay hidden.
    /// </summary>
    private void EnableAllActiveGridItem()
    {
        for (int i = 0; i < CardListGrid.transform.childCount; ++i)
        {
            Transform t = CardListGrid.transform.GetChild(i);
            if (t != null)
            {
                if (IsGridItemUsed(t.gameObject))
                {
                    t.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Get amount of how far the grid has moved.
    /// </summary>
    private Vector3 GetGridMoveAmountInLocal()
    {
        // The offsets are subtracted per axis from the panel's current local position, giving the
        // movement in panel-local units.
        Vector3 newPos = CardListPanel.transform.localPosition;        
        
        newPos.x -= 240;                              
        newPos.y -= -645;                                   // if it's new, need tweaking.
        newPos.z -= -36.79523f;

        return newPos;
    }

    /// <summary>
    /// Culls grid items by position: the inventory area is moved into the storage's unscrolled
    /// frame, items overlapping it are activated, and items shown by the previous pass that no
    /// longer overlap are deactivated.
    /// </summary>
    public void UpdateGridVisibility()
    {
        Transform inventoryTrm = transform.Find("Inventory");
        Collider invCollider = inventoryTrm.collider;

        // The inventory center is taken into the panel's local space so the scroll amount can be
        // subtracted there.
        Vector3 centerInInventory = CardListPanel.transform.InverseTransformPoint(invCollider.bounds.center);

        Vector3 pAmount = GetGridMoveAmountInLocal();
        Vector3 boundMove = centerInInventory - pAmount;

        Vector3 newInvWorldCenter = CardListPanel.transform.TransformPoint(boundMove);

        // The test box keeps the inventory collider's size and uses the shifted center.
        Bounds boundsToTest = new Bounds(invCollider.bounds.center, invCollider.bounds.size);
        boundsToTest.center = newInvWorldCenter;

        // Storage holds unscrolled positions from ResetGridStorage, which is why the box is
        // shifted rather than the items.
        List<Transform> aVisibleList = mGridStorage.OverlappingTest(boundsToTest);

        // After a reset, every active child counts as previously visible, so anything outside the
        // new box gets hidden.
        if (mGridVisibleList == null)
        {
            mGridVisibleList = new List<Transform>();
            for (int i = 0; i < CardListGrid.transform.childCount; ++i)
            {
                Transform t = CardListGrid.transform.GetChild(i);
                if (t.gameObject.activeSelf)
                {
                    mGridVisibleList.Add(t);
                }
            }
        }

        // Activating through SetActive leaves mbGridItemUsed unchanged.
        foreach (Transform t in aVisibleList)
        {
            if (!t.gameObject.activeSelf)
            {
                t.gameObject.SetActive(true);
            }
        }

        // Only items from the previous pass are deactivated, so other items are left alone.
        foreach (Transform t in mGridVisibleList)
        {
            int index = aVisibleList.IndexOf(t);
            if (index < 0)
            {
                t.gameObject.SetActive(false);
            }
        }

        // Kept as the previous list for the next pass.
        mGridVisibleList = aVisibleList;
    }
#endregion

#region PartyPowerPoint

    /// <summary>
    /// Recalculates the five phase gauges from the cards currently shown in main slots 0–4, each
    /// phase with its own threshold table.
    /// </summary>
    public void RefreshPartyPowerPoint()
    {
        
        for (int i = 0; i < 5; ++i)
        {
            if (i == 0)
            {
                SetPPGrade(GetPPinParty(i), i, PPGRADETABLE_1);
            }

            else if (i == 1)
            {
                SetPPGrade(GetPPinParty(i), i, PPGRADETABLE_2);
            }
            else if (i == 2)
            {
                SetPPGrade(GetPPinParty(i), i, PPGRADETABLE_3);
            }
            else if (i == 3)
            {
                SetPPGrade(GetPPinParty(i), i, PPGRADETABLE_4);
            }
            else if (i == 4)
            {
                SetPPGrade(GetPPinParty(i), i, PPGRADETABLE_5);
            }
        }
    }

    /// <summary>
    /// Same as RefreshPartyPowerPoint, but reads the play deck's SlotCards; OnEnable uses it before
    /// DeckSlots has been filled.
    /// </summary>
    public void RefreshFirstPartyPowerPoint()
    {
        for (int i = 0; i < 5; ++i)
        {
            if (i == 0)
            {
                SetPPGrade(GetFirstPPinParty(i), i, PPGRADETABLE_1);
            }

            else if (i == 1)
            {
                SetPPGrade(GetFirstPPinParty(i), i, PPGRADETABLE_2);
            }
            else if (i == 2)
            {
                SetPPGrade(GetFirstPPinParty(i), i, PPGRADETABLE_3);
            }
            else if (i == 3)
            {
                SetPPGrade(GetFirstPPinParty(i), i, PPGRADETABLE_4);
            }
            else if (i == 4)
            {
                SetPPGrade(GetFirstPPinParty(i), i, PPGRADETABLE_5);
            }
        }
    }

    /// <summary>
    /// Averages the phase power points of the cards in main slots 0–4, skipping empty slots and
    /// cards no longer owned. Example: two cards with 800 and 1200 give 1000; no cards give 0.
    /// </summary>
    private float GetPPinParty(int inPhase)
    {
        int realcardnumber = 0;
        float ret = 0;
        for (int i = 0; i < 5; ++i)
        {
            // Sub deck slots 5–9 never count toward the party power.
            if (DeckSlots[i].UniqueID == string.Empty)
            {
                continue;
            }
            PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(long.Parse(DeckSlots[i].UniqueID));
            
            if (card != null)
            {
                card.RefreshCardPP();
                ret += card.GetPowerPoint(inPhase);
                realcardnumber++;
            }
        }

        // Dividing by the number of real cards, not by 5, keeps a partly filled deck from being
        // averaged down by empty slots.
        return realcardnumber == 0 ? 0f : ret / realcardnumber;
    }

    /// <summary>
    /// Averages over the play deck's first five SlotCards entries, skipping nulls; the result is 0
    /// when all are null.
    /// </summary>
    private float GetFirstPPinParty(int inPhase)
    {
        int realcardnumber = 0;
        float ret = 0;

        // Each card's power points are refreshed before being read, as in GetPPinParty.
        stPlayerDeck playDeck = PlayerPawn.Instance.GetPlayDeck();
        for (int i = 0; i < 5; ++i)
        {
            if (playDeck.SlotCards[i] != null)
            {
                playDeck.SlotCards[i].RefreshCardPP();
                ret += playDeck.SlotCards[i].GetPowerPoint(inPhase);
                realcardnumber++;
            }
        }

        return realcardnumber == 0 ? 0f : ret / realcardnumber;
    }

    /// <summary>
    /// Sets one phase gauge: the bar is the power as a fraction of the table's top value, and one
    /// rank label from S down to F is shown.
    /// </summary>
    private void SetPPGrade(float inPP, int inPhase, float[] inTable)
    {
        UISlider ProgressBar_BaseCon = PartyPPObject[inPhase].transform.Find("ProgressBar_BaseCon").gameObject.GetComponent<UISlider>();
        float SetValue = 0f;

        // Example with table 1 (1500, 1200, 900, 600, 300): power 1000 gives a bar of about 0.667
        // and rank B, since 1000 is below 1200 but at least 900.
        if (inPP >= inTable[0])
        {
            SetValue = 1.0f;
        }
        else
        {
            SetValue = inPP / inTable[0];
        }

        // Clamp keeps a negative power from giving a negative bar value.
        SetValue = Mathf.Clamp01(SetValue);

        ProgressBar_BaseCon.sliderValue = SetValue;

        // All six rank labels are hidden first so exactly one stays visible.
        NGUITools.SetActiveSelf(PartyPPObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find("05_RankS").gameObject, false);
        NGUITools.SetActiveSelf(PartyPPObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find("04_RankA").gameObject, false);
        NGUITools.SetActiveSelf(PartyPPObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find("03_RankB").gameObject, false);
        NGUITools.SetActiveSelf(PartyPPObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find("02_RankC").gameObject, false);
        NGUITools.SetActiveSelf(PartyPPObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find("01_RankD").gameObject, false);
        NGUITools.SetActiveSelf(PartyPPObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find("00_RankF").gameObject, false);

        // Below the last threshold, 300 in table 1, the rank is F.
        string StringList = string.Empty;
        if (inPP >= inTable[0])
        {
            StringList = "05_RankS";
        }
        else if (inPP >= inTable[1])
        {
            StringList = "04_RankA";
        }
        else if (inPP >= inTable[2])
        {
            StringList = "03_RankB";
        }
        else if (inPP >= inTable[3])
        {
            StringList = "02_RankC";
        }
        else if (inPP >= inTable[4])
        {
            StringList = "01_RankD";
        }
        else
        {
            StringList = "00_RankF";
        }

        // The chosen label name must match a child under RankLabel.
        NGUITools.SetActiveSelf(PartyPPObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find(StringList).gameObject, true);
    }

#endregion

#region UICardTutorial
    /// <summary>
    /// Starts the insert tutorial for slot inSlot; inCode isn't stored, so IsAddedDeck accepts any
    /// card on that slot.
    /// </summary>
    public void SetDragCardToturial(string inCode, int inSlot)
    {
        mTutorialType = EDeckTutorialType.InsertCardtoDeck;
        mTutorialSlotIndex = inSlot;
    }

    /// <summary>
    /// True until a correct tutorial drop in IsAddedDeck resets the type to None.
    /// </summary>
    public bool IsInDeckTutorial()
    {
        if (mTutorialType == EDeckTutorialType.InsertCardtoDeck)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Starting with an empty delegate lets IsAddedDeck invoke it without a null check when no
    /// handler is added.
    /// </summary>
    public FinishedTutorialHandler OnFinishedTutorial = delegate { };

#endregion

    /// <summary>
    /// Switches the help content to the leader topic when the disposition area is clicked.
    /// </summary>
    void OnDeckDispositionClick()
    {
        SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_LEADER);
    }

    /// <summary>
    /// Discards unsaved edits before deck selection opens, so the previously saved deck is what
    /// gets switched away from.
    /// </summary>
    void OnDeckSelectClick()
    {
        // The modified flag and save buttons aren't reset here; they change only on the next
        // SetDeckModified call.
        PlayerPawn.Instance.RevertOriginDeckAt();
        SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_CHANGE);
    }
}
