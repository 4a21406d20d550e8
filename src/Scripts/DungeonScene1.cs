/*
 * Drives a horizontally scrolling dungeon-selection screen with two modes: monster dungeons and 8
 * fixed wanted cards. Both builds clear the grid, clone slot prefabs under it and position them.
 * The first build is held back by a 0.5 s countdown in Update, and later builds run at once. Each
 * frame Update watches which card UICenterOnChild has centered and moves the selection highlight,
 * header labels and side cards to it. Clicks record the chosen index and difficulty in static
 * fields, then either scroll the clicked card to the center or send "OnClick" to
 * TriggerNextDungeon2. DoAutoScroll moves the draggable panel by a whole number of card steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DungeonScene1 : MonoBehaviour {

    /// <summary>
    /// Per-difficulty button states passed to SetDifficultyDungeon. Each picks which one of the
    /// 01_Lock, 02_Open or 03_Clear children stays active.
    /// </summary>
    private const int DIFFICULTY_LOCKED     = 0;
    private const int DIFFICULTY_UNLOCKED   = 1;
    private const int DIFFICULTY_CLEAR      = 2;

    /// <summary>
    /// Child paths resolved with Transform.Find. Some are relative to this object and some to a
    /// slot clone.
    /// </summary>
    private const string GO_NAME_DUNGEON_MAIN = "Label_Main";
    private const string GO_NAME_LARGE_DUNGEON_NAME = "Label_DungeonName";
    private const string GO_NAME_MONSTER_NAME = "MonsterName/Label_MonsterName";
    private const string GO_NAME_SELECTED   = "Image_CardSelected";
    private const string GO_NAME_LOCKED     = "Image_DungeonLock";
    private const string GO_NAME_CLEAR_MARK = "Ribon_Clear";

    private UIPanel MainPanel;

    public GameObject SlotGridGameObject;
    public GameObject SlotPrefab;
    public GameObject TriggerNextDungeon2;

    public GameObject BossRushGridGameObject;
    public GameObject BossRushPrefab;

    public GameObject WantedSlotPrefab;


    public EDUNGEON_TYPE DungeonType = EDUNGEON_TYPE.EDT_MONSTER;

    private UIGrid SlotListGrid;
    private UITable SlotListTable;
    private UICenterOnChild SlotCentered;
    /// <summary>
    /// Static, so the last chosen dungeon and difficulty outlive this component and can be read
    /// through the properties below without holding a reference.
    /// </summary>
    private static int mDungeonIndex = 0;
    private static int mDungeonDifficulty = 0;
    /// <summary>
    /// While above zero, Update counts this down and builds the grid when it reaches zero.
    /// MaxInitDelayTime is set to zero after the first build, so only the first entry waits.
    /// </summary>
    private float CurInitDelayTime = 0f;
    private float MaxInitDelayTime = 0.5f;

    /// <summary>
    /// -2 differs from every valid index and from the -1 reset value, so the first centered card
    /// seen by Update always counts as a change.
    /// </summary>
    private int LastCenterIndex = -2;
    private bool bNeedAutoScroll = true;
    /// <summary>
    /// Index of the dungeon the scroll view should show. -1 means not yet computed, and
    /// InitStaticDungeonIndex fills it lazily.
    /// </summary>
    private static int StaticDungeonIndex = -1;

    public static int SelectedDungeounIndex{ get{ return mDungeonIndex;} set{ mDungeonIndex = value;} }
    public static int SelectedDungeounDifficulty{ get{ return mDungeonDifficulty;} set{ mDungeonDifficulty = value;} }

	private bool bStopPVETheme = false;
	public bool StopPVETheme { get { return bStopPVETheme; } set { bStopPVETheme = value; } }

    /// <summary>
    /// Picks the highest index in an unbroken run of unlocked dungeons starting at 0. For example,
    /// with 0–3 unlocked and 4 locked, Count ends at 3. If dungeon 0 is locked it stays 0. It runs
    /// only while the value is still -1.
    /// </summary>
    public static void InitStaticDungeonIndex()
    {
        if (StaticDungeonIndex == -1)
        {
            int Count = 0;
            for (int I = 0; I < PlayerPawn.Instance.MyNormalMaxDungeonId; ++I)
            {
                if (PlayerPawn.Instance.IsUnlockedDungeon(I) == false)
                    break;

                Count = I;
            }

            StaticDungeonIndex = Mathf.Clamp(Count, 0, PlayerPawn.Instance.MyNormalMaxDungeonId-1);
        }
    }

    private void Awake()
    {
    }

    // Use this for initialization
    void Start () 
	{
	}

    // Update is called once per frame
    void Update()
    {
        // Deferred first build: CurInitDelayTime is loaded by the init methods, and the build
        // fires on the frame it crosses zero.
        if (CurInitDelayTime > 0)
        {
            CurInitDelayTime -= Time.deltaTime;
            if (CurInitDelayTime <= 0)
            {
                InternalInitDungeonGrid();
            }
        }

        // Centered-card tracking. Work runs only when the centered slot's stored index (param 0)
        // differs from the last one seen, so highlights and labels are not rewritten every frame.
        if (SlotCentered != null && SlotCentered.centeredObject != null)
        {
            int dungeonIndex = SlotCentered.centeredObject.GetComponent<UICommonParam>().GetIntParam(0);

            if (dungeonIndex >= 0 && dungeonIndex != LastCenterIndex)
            {
                // Clears the previous highlight before setting the new one. LastCenterIndex is
                // negative before the first selection or after a reset, and then there is nothing
                // to clear.
                if (LastCenterIndex >= 0)
                    SetSelectDungeon(LastCenterIndex, false);

                SetSelectDungeon(dungeonIndex, true);

                int difficulty = SlotCentered.centeredObject.GetComponent<UICommonParam>().GetIntParam(1);
                if (DungeonType == EDUNGEON_TYPE.EDT_MONSTER)
                    UpdateLargeDungeonName(PVEManager.Instance.GetDungeonNameTag(dungeonIndex), PVEManager.Instance.GetDungeonDifficultyTag(difficulty));
                else if (DungeonType == EDUNGEON_TYPE.EDT_WANTED)
                    UpdateLargeDungeonName("STR_GUILD_TITLE_GUILD", "STR_GUILD_NAME_ORGANIZATION0" + (dungeonIndex + 1));

                // Records the centered dungeon so the boss-rush and limit buttons and later
                // rebuilds use it.
                StaticDungeonIndex = dungeonIndex;
                RefreshBossRush(dungeonIndex);
                RefreshDungeonLimit(dungeonIndex);
            }

            LastCenterIndex = dungeonIndex;
        }

        // Side cards never apply to wanted mode, so they are forced hidden every frame they show
        // up.
        if (DungeonType == EDUNGEON_TYPE.EDT_WANTED)
        {
            if (IsVisibleExtraButton())
                HideExtraDungeonButton();
        }
    }

    private void OnEnable()
    {
        // Plays the PVE theme unless the player came back from the second dungeon screen, where it
        // is presumably already playing. Arriving from the main menu marks StopPVETheme, so
        // OnDisable restores the main theme.
        NetworkManager.Instance.OnEnterDungeon();
        
        if(SceneManager.Instance.LastMenuLocation != EMainMenuLocation.MainMenu_Dungeon2)
            SceneManager.Instance.OnPlayPVETheme();

		if (SceneManager.Instance.LastMenuLocation == EMainMenuLocation.MainMenu)
			StopPVETheme = true;
    }

    /// <summary>
    /// Set by OnApplicationQuit so OnDisable skips UI teardown and music changes while the
    /// application is closing.
    /// </summary>
    bool isShuttingDown;
    
    void OnApplicationQuit()
    {
        isShuttingDown = true;
    }

    private void OnDisable()
    {
        // During quit the grid and scene objects are being torn down anyway, so only the network
        // leave notification runs.
        if (!isShuttingDown)
        {
            ClearGrid();
            ClearAllBossRushGrid();
            HideExtraDungeonButton();

            if (StopPVETheme)
            {
                SceneManager.Instance.OnPlayMainThemeStatic();
            }
        }
	
        // Runs in both cases, pairing with OnEnterDungeon in OnEnable.
        NetworkManager.Instance.OnLeaveDungeon();
    }

    /// <summary>
    /// Caches grid components from SlotGridGameObject. Every build path calls this first, because
    /// the clear and lookup methods depend on these fields.
    /// </summary>
    private void InitUIObjectReference()
    {
        SlotListGrid    = SlotGridGameObject.GetComponent<UIGrid>();
        SlotListTable   = SlotGridGameObject.GetComponent<UITable>();
        SlotCentered    = SlotGridGameObject.GetComponent<UICenterOnChild>();
    }

    /// <summary>
    /// Snapshots the children into a list before destroying them. This keeps the loop independent
    /// of any change destruction makes to the child list.
    /// </summary>
    private void ClearGrid()
    {
        List<Transform> destroyList = new List<Transform>();
        Transform gridTransform = SlotListGrid.transform;

        for (int i = 0; i < gridTransform.childCount; ++i)
        {
            Transform child = gridTransform.GetChild(i);
            destroyList.Add(child);
        }

        foreach (Transform child in destroyList)
        {
            NGUITools.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Chooses the build for the current mode. Wanted mode builds directly from already-received
    /// clear info rather than sending a request.
    /// </summary>
    private void InitDungeon()
    {
        if (DungeonType == EDUNGEON_TYPE.EDT_MONSTER)
        {       
            InitDungeonGrid();
        }
        else if (DungeonType == EDUNGEON_TYPE.EDT_WANTED)
        {
            OnRecievedWantedDungeonClearInfo();
        }
    }

    private void InitDungeonGrid()
    {
		Debug.Log ("### InitDungeonGrid()");

        // Coming from wanted mode, the remembered index and center belong to wanted cards. They
        // are reset, and the index is recomputed from unlocked dungeons, forcing an auto-scroll.
        if (DungeonType == EDUNGEON_TYPE.EDT_WANTED)
        {
            StaticDungeonIndex = -1;
            LastCenterIndex = -1;
            InitStaticDungeonIndex();
            bNeedAutoScroll = true;
        }
        else
        {
            // In monster mode the view only needs scrolling if the target dungeon is not the one
            // already centered.
            if (StaticDungeonIndex != LastCenterIndex)
            {
                bNeedAutoScroll = true;
            }
            else
            {
                bNeedAutoScroll = false;
            }
        }

        DungeonType         = EDUNGEON_TYPE.EDT_MONSTER;
        // With MaxInitDelayTime at 0.5 on the first call, this starts the countdown and the check
        // below does not fire. Later calls set it to zero and build immediately.
        CurInitDelayTime    = MaxInitDelayTime;

        InitUIObjectReference();

        // Hides the wanted-mode notice, which OnRecievedWantedDungeonClearInfo turns on.
        GameObject goBG = transform.Find("WantedNotice").gameObject;
        NGUITools.SetActiveSelf(goBG, false);

        ClearGrid();
        ClearAllBossRushGrid();

        if (MaxInitDelayTime == 0.0f)
        {
            InternalInitDungeonGrid();
        }

        SceneManager.Instance.RefreshGameUserInfo();

        MaxInitDelayTime = 0.0f;

        // Reapplies highlight and header for a card that is still centered, for example when the
        // grid was rebuilt immediately.
        if(SlotCentered.centeredObject != null)
        {
            int dungeonIndex    = SlotCentered.centeredObject.GetComponent<UICommonParam>().GetIntParam(0);
            int difficulty      = SlotCentered.centeredObject.GetComponent<UICommonParam>().GetIntParam(1);

            SetSelectDungeon(dungeonIndex, true);
            UpdateLargeDungeonName(PVEManager.Instance.GetDungeonNameTag(dungeonIndex), PVEManager.Instance.GetDungeonDifficultyTag(difficulty));
        }
    }

    /// <summary>
    /// Switches to wanted mode and asks the server for wanted clear data. A player with MyRating at
    /// or below zero gets a popup instead, and no request is sent.
    /// </summary>
    private void InitWantedGrid()
    {
        Debug.Log("InitWantedGrid");
        DungeonType = EDUNGEON_TYPE.EDT_WANTED;

        InitUIObjectReference();

        if (SlotCentered.centeredObject != null)
        {
            int dungeonIndex = SlotCentered.centeredObject.GetComponent<UICommonParam>().GetIntParam(0);
            UpdateLargeDungeonName("STR_GUILD_TITLE_GUILD", "STR_GUILD_NAME_ORGANIZATION" + (dungeonIndex + 1).ToString("00"));
        }

        // Wanted mode starts from the first card.
        StaticDungeonIndex = 0;

		if(PlayerPawn.Instance.MyRating <= 0 )
		{
			PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_WANTED_REFRESH", "STR_POPUP_TITL_ALERT", 2);
			return;
		}
        NetworkManager.RPGMInterface.SendPktRequestWantedDungeonClear();
    }

    /// <summary>
    /// Builds the wanted grid with the same delay logic as InitDungeonGrid. It does not set
    /// DungeonType, so it relies on InitWantedGrid having already switched to EDT_WANTED.
    /// </summary>
    public void OnRecievedWantedDungeonClearInfo()
    {
        HideExtraDungeonButton();

        CurInitDelayTime = MaxInitDelayTime;

        // Always scrolls to StaticDungeonIndex once the cards are built.
        bNeedAutoScroll = true;

        InitUIObjectReference();

        GameObject goBG = transform.Find("WantedNotice").gameObject;
        NGUITools.SetActiveSelf(goBG, true);

        ClearGrid();
        ClearAllBossRushGrid(); 

        if (MaxInitDelayTime == 0.0f)
        {
            InternalInitDungeonGrid();
        }

        SceneManager.Instance.RefreshGameUserInfo();

        MaxInitDelayTime = 0.0f;

        // When the build was deferred the slot does not exist yet, the lookup in SetSelectDungeon
        // finds nothing, and Update's centering check highlights it later.
        SetSelectDungeon(StaticDungeonIndex, true);
    }

    /// <summary>
    /// Builds the slot clones for the current mode, then either recenters in place or scrolls to
    /// StaticDungeonIndex.
    /// </summary>
    private void InternalInitDungeonGrid()
    {
        SceneManager.Instance.LastMenuLocation = EMainMenuLocation.MainMenu_Dungeon1;

        CurInitDelayTime = 0.0f;

        if (DungeonType == EDUNGEON_TYPE.EDT_MONSTER)
        {
            SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_DUNGEON);

            for (int I = 0; I < PlayerPawn.Instance.MyNormalMaxDungeonId; ++I)
            {
                DataDungeon data = DataDungeon.GetByID(I);
                if (data == null)
                    continue;

                // Slots are first added with the clear mark on and the lock off, since only
                // unlocked dungeons get a slot. The second pass below sets the real clear state.
                bool bClear = true;
                bool bUnlocked = PlayerPawn.Instance.IsUnlockedDungeon(I);

                int difficulty = GetDungeonDifficulty(I);
                if (bUnlocked)
                {
                    string dungeonNameString = PVEManager.Instance.GetDungeonNameDifficultyString(I, difficulty);
                    AddPanelToGrid(I, dungeonNameString, data.GetDungeonBG(), data.GetBossName1(), data.GetBossName2(), data.GetBossName3(), data.GetBossName4(), bClear, bUnlocked);
                }
            }

            // Lays the clones out before the second pass and before any scrolling, which depends
            // on their positions.
            SlotListTable.Reposition();

            for (int I = 0; I < PlayerPawn.Instance.MyNormalMaxDungeonId; ++I)
            {
                bool bClear = PlayerPawn.Instance.IsClearDungeon(I);

                bool bUnlocked = PlayerPawn.Instance.IsUnlockedDungeon(I);
                if (bUnlocked == false)
                    continue;

                // SetClearDungeon returns false when no slot exists for this index, for example
                // when DataDungeon had no entry, so difficulty buttons are set only on slots that
                // were built.
                if (SetClearDungeon(I, bClear) == false)
                    continue;

                // Difficulties 0–2. Clear takes priority over unlocked, and anything else shows
                // locked.
                for (int J = 0; J < 3; ++J)
                {
                    if (PlayerPawn.Instance.IsClearDungeonDifficulty(I, J))
                    {
                        SetDifficultyDungeon(I, J, DIFFICULTY_CLEAR);
                    }
                    else if (PlayerPawn.Instance.IsUnlockedDungeonDifficulty(I, J))
                    {
                        SetDifficultyDungeon(I, J, DIFFICULTY_UNLOCKED);
                    }
                    else
                    {
                        SetDifficultyDungeon(I, J, DIFFICULTY_LOCKED);
                    }
                }
            }
        }
        else if (DungeonType == EDUNGEON_TYPE.EDT_WANTED)
        {
            SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_GUILD1);

            // Wanted mode always shows 8 cards, indexed 0–7.
            for (int I = 0; I < 8; ++I)
            {
                AddWantedPanelToGrid(I);
            }

            SlotListTable.Reposition();
        }

        // No scroll needed: snap to the nearest card. LastCenterIndex is reset to -1 so Update
        // treats the centered card as new and reapplies highlight and labels.
        if (bNeedAutoScroll == false)
        {
            SlotCentered.Recenter();
            LastCenterIndex = -1;
        }

        if (bNeedAutoScroll)
        {
            bNeedAutoScroll = false;

            if (StaticDungeonIndex != -1)
            {
                // The step count is how far StaticDungeonIndex is from the last centered index,
                // negated so a higher index moves the panel left. For example, target 3 after a
                // reset to -1 gives -(3 - (-1)) = -4. The move is instant, since tweenT is 0.
                float moveAmount = -(StaticDungeonIndex - LastCenterIndex);
				Debug.Log("### moveAmount = "+moveAmount+", " + StaticDungeonIndex + ","+LastCenterIndex);
                StartCoroutine(DoAutoScroll(moveAmount, 0f, 0f));
            }

        }
    }

    /// <summary>
    /// A null or empty key blanks the label rather than showing a lookup result.
    /// </summary>
    private void SetLocalizedUILabel(Transform trans, string stringKey)
    {
        if(false == string.IsNullOrEmpty(stringKey))
        {
            trans.GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, stringKey);
        }
        else
        {
            trans.GetComponent<UILabel>().text = string.Empty;
        }
    }

    /// <summary>
    /// The labels and name are written into SlotPrefab itself before cloning, so the clone copies
    /// them. Each call overwrites the prefab's text for the next slot.
    /// </summary>
    private void AddPanelToGrid(int index, string inDungeonName,string inImageName, string inBossName1, string inBossName2, string inBossName3, string inBossName4, bool bClear, bool bUnlocked)
    {
        SlotPrefab.transform.Find(GO_NAME_LARGE_DUNGEON_NAME).GetComponent<UILabel>().text = inDungeonName;

        SetLocalizedUILabel(SlotPrefab.transform.Find("MonsterName/Label_MonsterName1"), inBossName1);
        SetLocalizedUILabel(SlotPrefab.transform.Find("MonsterName/Label_MonsterName2"), inBossName2);
        SetLocalizedUILabel(SlotPrefab.transform.Find("MonsterName/Label_MonsterName3"), inBossName3);
        SetLocalizedUILabel(SlotPrefab.transform.Find("MonsterName/Label_MonsterName4"), inBossName4);

        GameObject go = NGUITools.AddChild(SlotListGrid.gameObject, SlotPrefab);
        // Param 0 holds the dungeon index and param 1 the difficulty to show. Update and the click
        // handlers read these back from the centered or clicked slot.
        go.GetComponent<UICommonParam>().SetIntParam(0, index);


        int difficulty = GetDungeonDifficulty(index);
        go.GetComponent<UICommonParam>().SetIntParam(1, difficulty);

        // The clone's name is the prefab name plus the index. SetSelectDungeon, SetLockDungeon,
        // SetClearDungeon and SetDifficultyDungeon find slots by rebuilding this path.
        go.name = SlotPrefab.name + index;

        // The same background sprite goes under all three difficulty images. ActivateDungeonImage
        // then shows only one of them.
        go.transform.Find("Image/01_Normal/Image_Dn").GetComponent<UISprite>().spriteName = inImageName;
        go.transform.Find("Image/02_Night/Image_Dn").GetComponent<UISprite>().spriteName = inImageName;
        go.transform.Find("Image/03_Hell/Image_Dn").GetComponent<UISprite>().spriteName = inImageName;

        // These lookups use the name set above, so they must follow the rename.
        SetSelectDungeon(index, false);
        SetLockDungeon(index, !bUnlocked);
        SetClearDungeon(index, bClear);

        ActivateDungeonImage(go, difficulty);
    }

    /// <summary>
    /// Builds one wanted card. Its title key and emblem name come from the index plus one, for
    /// example index 7 gives "STR_GUILD_NAME_ORGANIZATION08" and "emblem08".
    /// </summary>
    private void AddWantedPanelToGrid(int index)
    {
        GameObject go = NGUITools.AddChild(SlotListGrid.gameObject, WantedSlotPrefab);

        SetLocalizedUILabel(go.transform.Find("Label_Name"), "STR_GUILD_NAME_ORGANIZATION0"+(index+1));

        UISprite emblem = go.transform.Find("Image_Emblem").gameObject.GetComponent<UISprite>();
        emblem.spriteName = "emblem0" + (index + 1);
        emblem.MakePixelPerfect();

        // The Complete parent is switched on so its Normal and Special children decide what shows.
        NGUITools.SetActiveSelf(go.transform.Find("Complete").gameObject, true);

		int normalFlag = 0;
		int specialFlag = 0;
		WantedData.GetWantedDungeonClearInfo((int)index, out normalFlag, out specialFlag);


		// Flag 0 hides both the complete mark and the reward button, 1 shows the claim button, and
		// 2 shows the complete mark. Other values leave the prefab's own state.
		if(normalFlag == 0)
		{
			NGUITools.SetActiveSelf(go.transform.Find("Complete/Normal").gameObject, false);
			NGUITools.SetActiveSelf(go.transform.Find("Button_Reward_Normal").gameObject, false);
		}
		else if(normalFlag == 1)
		{
			NGUITools.SetActiveSelf(go.transform.Find("Complete/Normal").gameObject, false);
			NGUITools.SetActiveSelf(go.transform.Find("Button_Reward_Normal").gameObject, true);
		}
		else if(normalFlag == 2)
		{
			NGUITools.SetActiveSelf(go.transform.Find("Complete/Normal").gameObject, true);
			NGUITools.SetActiveSelf(go.transform.Find("Button_Reward_Normal").gameObject, false);
		}

		if(specialFlag == 0)
		{
			NGUITools.SetActiveSelf(go.transform.Find("Complete/Special").gameObject, false);
			NGUITools.SetActiveSelf(go.transform.Find("Button_Reward_Special").gameObject, false);
		}
		else if(specialFlag == 1)
		{
			NGUITools.SetActiveSelf(go.transform.Find("Complete/Special").gameObject, false);
			NGUITools.SetActiveSelf(go.transform.Find("Button_Reward_Special").gameObject, true);
		}
		else if(specialFlag == 2)
		{
			NGUITools.SetActiveSelf(go.transform.Find("Complete/Special").gameObject, true);
			NGUITools.SetActiveSelf(go.transform.Find("Button_Reward_Special").gameObject, false);
		}

        UILabel rewardLabel = go.transform.Find("Reward/Normal/Label_Reward").gameObject.GetComponent<UILabel>();
        rewardLabel.text = WantedData.GetWantedRewardGold(index).ToString();

        UILabel specialLabel = go.transform.Find("Reward/Special/Label_Reward").gameObject.GetComponent<UILabel>();
        // The special reward count is always shown as 1.
        specialLabel.text = "1";

        go.GetComponent<UICommonParam>().SetIntParam(0, (int)index);

        go.name = WantedSlotPrefab.name + index;
        SetSelectDungeon((int)index, false);
    }

    /// <summary>
    /// Toggles the highlight child of the slot named prefab name plus index. It quietly does
    /// nothing if that slot does not exist, which happens for unbuilt or locked dungeons.
    /// </summary>
    private void SetSelectDungeon(int balst_idx, bool bSel)
    {
        if (DungeonType == EDUNGEON_TYPE.EDT_MONSTER)
        {
            string slot_name = SlotPrefab.name + balst_idx + "/" + GO_NAME_SELECTED;

            if(SlotGridGameObject.transform.Find(slot_name)!=null)
                NGUITools.SetActiveSelf(SlotGridGameObject.transform.Find(slot_name).gameObject, bSel);
        }
        else if(DungeonType == EDUNGEON_TYPE.EDT_WANTED)
        {
            string slot_name = WantedSlotPrefab.name + balst_idx + "/" + "Image_WantedSelected";

			if(SlotGridGameObject.transform.Find(slot_name)!=null)
            	NGUITools.SetActiveSelf(SlotGridGameObject.transform.Find(slot_name).gameObject, bSel);
        }
    }

    /// <summary>
    /// Unlike SetSelectDungeon and SetClearDungeon, this does not check the lookup, so the slot
    /// must already exist.
    /// </summary>
    private void SetLockDungeon(int balst_idx, bool bLock)
    {
        string slot_name = SlotPrefab.name + balst_idx + "/" + GO_NAME_LOCKED;
        NGUITools.SetActiveSelf(SlotGridGameObject.transform.Find(slot_name).gameObject, bLock);
    }

    /// <summary>
    /// Returns false when no slot with this index exists. The second pass in
    /// InternalInitDungeonGrid uses that to skip missing slots.
    /// </summary>
    private bool SetClearDungeon(int balst_idx, bool bClear)
    {
        string slot_name = SlotPrefab.name + balst_idx + "/" + GO_NAME_CLEAR_MARK;

        if (SlotGridGameObject.transform.Find(slot_name) == null)
            return false;

        NGUITools.SetActiveSelf(SlotGridGameObject.transform.Find(slot_name).gameObject, bClear);

        return true; 
    }

    /// <summary>
    /// Reaches the difficulty button under the slot's selection frame. Exactly one of its three
    /// state children is active for a known status, and all three are off for any other value.
    /// </summary>
    private void SetDifficultyDungeon(int balst_idx, int difficulty, int status)
    {
        string difficult_name = string.Empty;
        if (difficulty == 0)
        {
            difficult_name = "01_Normal";
        }
        else if(difficulty == 1)
        {
            difficult_name = "02_Night";
        }
        else if (difficulty == 2)
        {
            difficult_name = "03_Hell";
        }

        string slot_name = SlotPrefab.name + balst_idx + "/" + GO_NAME_SELECTED + "/" + "Button/" + difficult_name;

        string slot_name_lock = slot_name + "/" + "01_Lock";
        string slot_name_open = slot_name + "/" + "02_Open";
        string slot_name_clear = slot_name + "/" + "03_Clear";

        bool b0 = false;
        bool b1 = false;
        bool b2 = false;

        if (status == DIFFICULTY_LOCKED)
        {
            b0 = true;
            b1 = false;
            b2 = false;
        }
        else if (status == DIFFICULTY_UNLOCKED)
        {
            b0 = false;
            b1 = true;
            b2 = false;
        }
        else if (status == DIFFICULTY_CLEAR)
        {
            b0 = false;
            b1 = false;
            b2 = true;
        }

        NGUITools.SetActiveSelf(SlotGridGameObject.transform.Find(slot_name_lock).gameObject, b0);
        NGUITools.SetActiveSelf(SlotGridGameObject.transform.Find(slot_name_open).gameObject, b1);
        NGUITools.SetActiveSelf(SlotGridGameObject.transform.Find(slot_name_clear).gameObject, b2);
    }

    private void OnPlayGame()
    {
    }

    /// <summary>
    /// The clicked object's grandparent is normally the slot. A click on the "00_Selected" child
    /// sits two levels deeper, so it climbs two more. The difficulty comes from the slot's param 1,
    /// set by InternalClickDifficulty, not from which button was pressed.
    /// </summary>
    private void OnClickDungeonNormal(GameObject go)
    {
        GameObject goSlot = go.transform.parent.parent.gameObject;
        if (go.name == "00_Selected")
            goSlot = goSlot.transform.parent.parent.gameObject;
        mDungeonDifficulty = goSlot.GetComponent<UICommonParam>().GetIntParam(1);

        InternalClickDungeon(goSlot);
    }

    private void OnClickDungeonNight(GameObject go)
    {
        GameObject goSlot = go.transform.parent.parent.gameObject;
        if (go.name == "00_Selected")
            goSlot = goSlot.transform.parent.parent.gameObject;
        mDungeonDifficulty = goSlot.GetComponent<UICommonParam>().GetIntParam(1);

        InternalClickDungeon(goSlot);
    }

    private void OnClickDungeonHell(GameObject go)
    {
        GameObject goSlot = go.transform.parent.parent.gameObject;
        if (go.name == "00_Selected")
            goSlot = goSlot.transform.parent.parent.gameObject;
        mDungeonDifficulty = goSlot.GetComponent<UICommonParam>().GetIntParam(1);

        InternalClickDungeon(goSlot);
    }

    /// <summary>
    /// A click on an off-center card scrolls it to the center over 0.25 s. For example, centered 2
    /// and clicked 4 gives a moveAmount of 2 - 4 = -2. A click on the centered card proceeds only
    /// if the chosen difficulty is unlocked.
    /// </summary>
    private void InternalClickDungeon(GameObject go)
    {
        mDungeonIndex       = go.GetComponent<UICommonParam>().GetIntParam(0);

        if (mDungeonIndex != LastCenterIndex)
        {
            float moveAmount = LastCenterIndex - mDungeonIndex;
            StartCoroutine(DoAutoScroll(moveAmount, 0.0f, 0.25f));
        }
        else
        {
            if (PlayerPawn.Instance.IsUnlockedDungeonDifficulty(mDungeonIndex, mDungeonDifficulty))
                TriggerNextDungeon2.SendMessage("OnClick");
        }


    }

    /// <summary>
    /// Stores the chosen difficulty on the slot so the later OnClickDungeon* handlers read it back,
    /// and updates the header to match.
    /// </summary>
    private void InternalClickDifficulty(GameObject go)
    {
        mDungeonIndex = go.GetComponent<UICommonParam>().GetIntParam(0);
        go.GetComponent<UICommonParam>().SetIntParam(1, mDungeonDifficulty);

        UpdateLargeDungeonName(PVEManager.Instance.GetDungeonNameTag(mDungeonIndex), PVEManager.Instance.GetDungeonDifficultyTag(mDungeonDifficulty));
    }

    private void UpdateLargeDungeonName(string tagForTopLabel, string tagForMidLabel)
    {        
        SetLocalizedUILabel(transform.Find(GO_NAME_DUNGEON_MAIN), tagForTopLabel);
        SetLocalizedUILabel(transform.Find(GO_NAME_LARGE_DUNGEON_NAME), tagForMidLabel);
    }

    private void OnClickDifficultyNormal(GameObject go)
    {
        // Climbs four levels from the button to the slot that owns the UICommonParam.
        GameObject selectedGo = go.transform.parent.parent.parent.parent.gameObject;
        mDungeonDifficulty = (int)EDUNGEON_DIFFICULTY.ED_NORMAL;

        InternalClickDifficulty(selectedGo);
    }

    private void OnClickDifficultyNight(GameObject go)
    {
        GameObject selectedGo = go.transform.parent.parent.parent.parent.gameObject;
        mDungeonDifficulty = (int)EDUNGEON_DIFFICULTY.ED_NIGHTMARE;

        InternalClickDifficulty(selectedGo);
    }

    private void OnClickDifficultyHell(GameObject go)
    {
        GameObject selectedGo = go.transform.parent.parent.parent.parent.gameObject;
        mDungeonDifficulty = (int)EDUNGEON_DIFFICULTY.ED_HELL;

        InternalClickDifficulty(selectedGo);
    }


    /// <summary>
    /// Sets LastCenterIndex to the first slot's index beforehand, so InternalClickDungeon skips the
    /// scroll and goes straight to the unlock check at difficulty 0.
    /// </summary>
    public void OnClick_TUT_02()
    {
        GameObject goSlot = SlotListGrid.transform.Find("Card_Dungeon0").gameObject;
        mDungeonDifficulty = 0;

        LastCenterIndex = goSlot.GetComponent<UICommonParam>().GetIntParam(0);

        InternalClickDungeon(goSlot);
    }

    public void Init_TUT_02()
    {
        // Makes the next build scroll to the first dungeon.
        StaticDungeonIndex = 0;
    }

    // normal / night / hell
    private void ActivateDungeonImage(GameObject go, int difficulty)
    {
        GameObject[] aTransImages = new GameObject[3];
        aTransImages[0] = go.transform.Find("Image/01_Normal").gameObject;
        aTransImages[1] = go.transform.Find("Image/02_Night").gameObject;
        aTransImages[2] = go.transform.Find("Image/03_Hell").gameObject;
        for(int i = 0; i <= (int)EDUNGEON_DIFFICULTY.ED_HELL; i++)
        {
            if(i == difficulty)
            {
                if(!aTransImages[i].activeSelf)
                    aTransImages[i].SetActive(true);
            }
            else
            {
                if(aTransImages[i].activeSelf)
                    aTransImages[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only scrolls the clicked card to the center, and never proceeds to the next screen.
    /// </summary>
    private void OnClickDungeon(GameObject go)
    {
        mDungeonIndex       = go.GetComponent<UICommonParam>().GetIntParam(0);

        if (mDungeonIndex != LastCenterIndex)
        {
            float moveAmount = LastCenterIndex - mDungeonIndex;
            StartCoroutine(DoAutoScroll(moveAmount, 0.0f, 0.25f));
        }
    }

    /// <summary>
    /// The clicked object's parent is the card. Entry only requests the dungeon, and
    /// OnReceivedWantedDungeon moves on to the next screen.
    /// </summary>
    private void OnClickWantedCard(GameObject go)
    {
        GameObject goSlot = go.transform.parent.gameObject;
        mDungeonIndex   = goSlot.GetComponent<UICommonParam>().GetIntParam(0);
       

        NetworkManager.RPGMInterface.SendPktRequestWantedDungeon(mDungeonIndex);
    }

    public void OnReceivedWantedDungeon()
    {
        TriggerNextDungeon2.SendMessage("OnClick");
    }

    /// <summary>
    /// Turns off the SpringPanel while moving the panel by hand, then restores it and recenters so
    /// the view settles on a card.
    /// </summary>
    private IEnumerator DoAutoScroll(float moveAmount, float waitT, float tweenT)
    {
        if (waitT > 0.0f)
            yield return new WaitForSeconds(waitT);

        SpringPanel spring = transform.Find("Panel_DungeonSelect").GetComponent<SpringPanel>();
        if (spring != null)
            spring.enabled = false;


        float fDir = 1f;
        // Converts the card step count into a horizontal offset, keeping the sign in fDir and the
        // size in deltaX. For example, moveAmount -2 gives fDir -1 and deltaX 839.9992.
        float deltaX = 419.9996f * moveAmount;
        if (deltaX < 0)
            fDir = -1f;

        deltaX = Mathf.Abs(deltaX);
        
        float current = deltaX;

        if (tweenT > 0.0f)
        {
            // Each frame moves deltaX * dt / tweenT, so the full distance takes about tweenT
            // seconds. The final step can pass the target slightly, and Recenter at the end snaps
            // to a card.
            while (current > 0f)
            {
                yield return new WaitForEndOfFrame();
                float t = deltaX * Time.deltaTime / tweenT;
                current -= t;

                Vector3 delta = new Vector3(t * fDir, 0, 0);
                transform.Find("Panel_DungeonSelect").GetComponent<UIDraggablePanel>().MoveRelative(delta);
            }
        }
        else
        {
            Vector3 delta = new Vector3(deltaX * fDir, 0, 0);
            transform.Find("Panel_DungeonSelect").GetComponent<UIDraggablePanel>().MoveRelative(delta);
        }
        
        if (spring != null)
            spring.enabled = true;

        transform.Find("Panel_DungeonSelect/UIGrid").GetComponent<UICenterOnChild>().Recenter();
    }

    private void OnClickDungeonSelectButton(GameObject go)
    {
        mDungeonIndex = LastCenterIndex;
    }

    /// <summary>
    /// Returns the highest unlocked difficulty in 0–2, or 0 when none is unlocked. For example,
    /// with 0 and 1 unlocked it returns 1.
    /// </summary>
    private int GetDungeonDifficulty(int dungeonIdx)
    {
        int difficulty = 0;
        for (int I = 0; I < 3; ++I)
        {
            if (PlayerPawn.Instance.IsUnlockedDungeonDifficulty(dungeonIdx, I))
            {
                if (I > difficulty)
                    difficulty = I;
            }
        }

        return difficulty;
    }

    public static void SetStaticDungeonIndex(int dungeonIndex)
    {
        StaticDungeonIndex = dungeonIndex;
    }

	/// <summary>
	/// Sends the claim, updates local wanted data, and swaps the button for the complete mark right
	/// away without waiting for a reply.
	/// </summary>
	private void OnClickWantedReward(GameObject go)
	{
		int index = go.transform.parent.GetComponent<UICommonParam>().GetIntParam(0);
        NetworkManager.RPGMInterface.SendPktRequestWantedDungeonReward(index);

        WantedData.SetWantedDungeonRewardInfo(index);
        NGUITools.SetActiveSelf(go.transform.parent.transform.Find("Button_Reward_Normal").gameObject, false);
        NGUITools.SetActiveSelf(go.transform.parent.transform.Find("Complete/Normal").gameObject, true);
	}

	private void OnClickWantedQuestReward(GameObject go)
	{
		int index = go.transform.parent.GetComponent<UICommonParam>().GetIntParam(0);
        NetworkManager.RPGMInterface.SendPktRequestWantedQuestReward(index);

        WantedData.SetWantedQuestRewardInfo(index);
        NGUITools.SetActiveSelf(go.transform.parent.transform.Find("Button_Reward_Special").gameObject, false);
        NGUITools.SetActiveSelf(go.transform.parent.transform.Find("Complete/Special").gameObject, true);
    }


    private void ClearAllBossRushGrid()
    {
    }

    private void HideBossRushCard()
    {
        transform.Find("Card_Boss").gameObject.SetActive(false);
    }

    private void HideDungeonLimitCard()
    {
        transform.Find("Card_Event").gameObject.SetActive(false);
    }

    private bool IsVisibleExtraButton()
    {
        if (transform.Find("Card_Boss").gameObject.activeSelf) return true;
        if (transform.Find("Card_Event").gameObject.activeSelf) return true;

        return false;
    }

    public void HideExtraDungeonButton()
    {
        HideBossRushCard();
        HideDungeonLimitCard();
    }



    /// <summary>
    /// Falls back to the preset code when no slot-1 monster resolves to card data. The loop stops
    /// after the first monster, so only slot 1's first entry is used.
    /// </summary>
    private string GetBossCardCodeInFloor(int dungeon,int floor)
    {
	    string bossCardCode = "OcWl";
    
        DataDungeonLevel BossRushLevel = DatabaseManager.Instance.GetLevelBossRush(dungeon, 0);
	
        DataDungeonFloor BossRushFloor = BossRushLevel.GetFloors(floor);

        for (int I = 0; I < BossRushFloor.GetMonsterSlot1Count(); ++I)
        {
            DataRandomMonster randomMonster = BossRushFloor.GetMonsterSlot1(I);
            string monsterCode = randomMonster.GetCardCode();

		    CardData monsterCDLCard = new CardData();
		    if (RPGMCombatSystem.FindCardData(monsterCode, monsterCDLCard))
		    {
			    bossCardCode = monsterCDLCard.Brief.Code;
		    }

            if(I == 0)
                break;
	    }

	    return bossCardCode;
    }

    

    /// <summary>
    /// Shows the boss-rush card only when boss-rush floors exist for the dungeon, its difficulty is
    /// unlocked and the dungeon is below MyBossRushMaxDungeonId.
    /// </summary>
    private void RefreshBossRush(int dungeon)
    {
        if (DungeonType == EDUNGEON_TYPE.EDT_WANTED)
            return;

        int floorCount = DatabaseManager.Instance.GetBossRushFloorCount(dungeon, 0);
        if (floorCount > 0 && PlayerPawn.Instance.IsUnlockedDungeonDifficulty(dungeon, (int)EDUNGEON_DIFFICULTY.ED_BOSSRUSH) && dungeon < PlayerPawn.Instance.MyBossRushMaxDungeonId)
        {
            int floor = PlayerPawn.Instance.GetSavedData().DungeonClearData[dungeon].GetLastClearFloor((int)EDUNGEON_DIFFICULTY.ED_BOSSRUSH);
            // Targets the floor after the last cleared one, capped at the final floor. For
            // example, last clear 4 with BossFloorCount 5 gives 5, clamped to 4.
            floor += 1;
            floor = Mathf.Clamp(floor, 0, PlayerPawn.Instance.GetSavedData().DungeonClearData[dungeon].BossFloorCount - 1);
            string bossCardCode = GetBossCardCodeInFloor(dungeon, floor);
            transform.Find("Card_Boss/Image_BossRoom").GetComponent<UISprite>().atlas = UITextureManager.Instance.GetBossRushDungeonAtlas(dungeon);
            // The sprite name is the first four characters of the boss's card code, taken from the
            // dungeon's boss-rush atlas.
            transform.Find("Card_Boss/Image_BossRoom").GetComponent<UISprite>().spriteName = bossCardCode.Substring(0, 4);

            transform.Find("Card_Boss").gameObject.SetActive(true);
        }
        else
        {
            HideBossRushCard();
        }
    }

    private void RefreshDungeonLimit(int dungeon)
    {
        // Limited Dungeon
        if (DungeonType == EDUNGEON_TYPE.EDT_WANTED)
            return;

        int floorCount = DatabaseManager.Instance.GetLimitDungeonFloorCount(dungeon);
        // Shows the limit card when limit floors exist, the limit difficulty is unlocked and
        // MyLimitedDungeonOpen is set. Its image is the dungeon's first limit background.
        if (floorCount > 0 && PlayerPawn.Instance.IsUnlockedDungeonDifficulty(dungeon, (int)EDUNGEON_DIFFICULTY.ED_LIMIT_INFINITE) && PlayerPawn.Instance.MyLimitedDungeonOpen)
        {
            int floor = PlayerPawn.Instance.GetSavedData().DungeonClearData[dungeon].GetLastClearFloor((int)EDUNGEON_DIFFICULTY.ED_LIMIT_INFINITE);
            floor += 1;
            floor = Mathf.Clamp(floor, 0, PlayerPawn.Instance.GetSavedData().DungeonClearData[dungeon].BossFloorCount - 1);


            transform.Find("Card_Event/Image_BossRoom").GetComponent<UISprite>().atlas = UITextureManager.Instance.GetLimitDungeonAtlas(dungeon);

            DataDungeon data = DataDungeon.GetByID(dungeon);
            transform.Find("Card_Event/Image_BossRoom").GetComponent<UISprite>().spriteName = data.GetLimitBG1();

            transform.Find("Card_Event").gameObject.SetActive(true);
        }
        else
        {
            HideDungeonLimitCard();
        }
    }

    /// <summary>
    /// Uses StaticDungeonIndex, which Update keeps equal to the centered card, and forces boss-rush
    /// difficulty before moving to the next screen.
    /// </summary>
    private void OnClickBossRushButton(GameObject go)
    {
        mDungeonIndex = StaticDungeonIndex;
        Debug.Log("OnClickBossRushButton : " + mDungeonIndex);
        mDungeonDifficulty = (int)EDUNGEON_DIFFICULTY.ED_BOSSRUSH;
        TriggerNextDungeon2.SendMessage("OnClick");
    }
    /// <summary>
    /// Same as the boss-rush button, but with the limit difficulty.
    /// </summary>
    private void OnClickDungeonLimit(GameObject go)
    {
        mDungeonIndex = StaticDungeonIndex;
        Debug.Log("OnClickDungeonLimit : " + mDungeonIndex);
        mDungeonDifficulty = (int)EDUNGEON_DIFFICULTY.ED_LIMIT_INFINITE;
        TriggerNextDungeon2.SendMessage("OnClick");
    }


}
