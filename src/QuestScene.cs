/*
 * Runs a two-level quest screen: a scrolling row of quest books, and under it a pooled row of
 * quest slots that shows the quests of whichever book is centered. Update polls the centered child
 * of each NGUI grid. A change of centered book refills the slot pool through RefreshQuestGrid, and
 * a change of centered quest moves the highlight and records that quest in the static
 * StaticQuestIndex. Slots are reused rather than recreated: CreateCardsInGrid builds the pool
 * once, and mGridItemDict together with mbGridItemUsed map quest IDs to pool slot numbers. The
 * book row is built only by InternalInitQuestBook, which InitQuest runs either at once or after a
 * countdown in Update, and which then scrolls back to the remembered quest.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


//퀘스트 씬 UI 및 스크립트
[AddComponentMenu("RPGM/Scene/QuestScene")]
public class QuestScene : MonoBehaviour
{
    /// <summary>
    /// Per-slot offset for the quest row; DoAutoScroll multiplies a signed slot count by it to get
    /// the panel move.
    /// </summary>
    private const float QUEST_GRID_TO_GRID_X = 422.5603f;
    /// <summary>
    /// The matching per-slot offset for the book row, used by DoAutoScroll when isBook is true.
    /// </summary>
    private const float QUEST_BOOK_TO_BOOK_X = 230.6f + 108.4f;

    /// <summary>
    /// Child paths looked up with Transform.Find under a book clone, or under BookPrefab before it
    /// is cloned; a path that does not match the prefab makes Find return null and the next access
    /// fail.
    /// </summary>
    private const string GO_NAME_QUEST_BOOK_NAME = "Label_QuestBookName";
    private const string GO_NAME_QUEST_BOOK_REWARD_NUM = "Label_Reward";
    private const string GO_NAME_QUEST_BOOK_REWARD_ICON = "Icon_Dia";
    private const string GO_NAME_QUEST_BOOK_REWARD_TEXT = "Label_Info";

    /// <summary>
    /// Looked up directly under this scene object, not under a book; Update writes the centered
    /// book's name here.
    /// </summary>
    private const string GO_NAME_QUEST_BOOK_NAME_CURRENT = "Label_Quest Name";
    private const string GO_NAME_QUEST_BOOK_COMPLETE = "Image_QuestComplete";
    private const string GO_NAME_QUEST_BOOK_PROGRESS = "Progress Bar";
    private const string GO_NAME_QUEST_BOOK_PROGRESS_PCT = "Progress Bar/Label_Progress";
    private const string GO_NAME_QUEST_BOOK_SELECTED = "Image_BookSelected";
    private const string GO_NAME_QUEST_BOOK_BUTTON_REWARD = "Button_Reward";

    /// <summary>
    /// Child paths under a quest slot; AddQuestToGrid appends 1 to 4 to GO_NAME_QUEST_OBJECTIVE.
    /// </summary>
    private const string GO_NAME_QUEST_NAME = "Label_QuestName";
    private const string GO_NAME_QUEST_DETAIL = "Label_Quest Info";
    private const string GO_NAME_QUEST_OBJECTIVE = "Quest/Label_Quest";
    private const string GO_NAME_QUEST_REWARD = "Label_Reward";
    private const string GO_NAME_QUEST_REWARD_ICON_DIA = "Icon_Dia";
    private const string GO_NAME_QUEST_REWARD_ICON_GOLD = "Icon_Gold";
    private const string GO_NAME_QUEST_REWARD_TEXT = "Label_Info";
    private const string GO_NAME_QUEST_CLEAR_MARK = "Ribon_Clear";
    private const string GO_NAME_QUEST_SELECTED = "Image_QuestSelected";

    public GameObject SlotGridGameObject;									// Event Grid game object reference
    public GameObject SlotPrefab;											// Prefab for each slot
    /// <summary>
    /// Cached by InitUIObjectReference and null until CreateCardsInGrid or InitQuest has run;
    /// Update uses it without a null check.
    /// </summary>
    private UIGrid SlotListGrid;											// Reference for ngui grid component
    private UITable SlotListTable;
    /// <summary>
    /// Tells which quest slot is centered; Update reads int param 0 of that child as its quest ID.
    /// </summary>
    private UICenterOnChild SlotCentered;

    public GameObject BookGridGameObject;									// Event Grid game object reference
    public GameObject BookPrefab;											// Prefab for each slot
    private UIGrid BookListGrid;											// Reference for ngui grid component
    private UITable BookListTable;
    /// <summary>
    /// Same for books; int param 0 of the centered book clone is its book index.
    /// </summary>
    private UICenterOnChild BookCentered;

    /// <summary>
    /// When true, the next change of centered book scrolls the quest row once to StaticQuestIndex;
    /// InitQuest sets it and Update clears it.
    /// </summary>
    private bool bNeedAutoScrollQuest = true;
    /// <summary>
    /// Quest ID last seen at the center, or -1 for none; GetDistanceQuest counts from it.
    /// </summary>
    private int LastQuestCenterIndex = -1;

    /// <summary>
    /// Set by InitQuest when the book holding StaticQuestIndex is not the one last centered;
    /// InternalInitQuestBook consumes it.
    /// </summary>
    private bool bNeedAutoScrollBook = true;
    /// <summary>
    /// Book index last seen centered, -1 for none; GetDistanceBook measures from it.
    /// </summary>
    private int LastBookCenterIndex = -1;
    /// <summary>
    /// Book index InternalInitQuestBook scrolls to when bNeedAutoScrollBook is set.
    /// </summary>
    private int AutoScrollBookIndex = -1;

    /// <summary>
    /// Delay before the first build of the book row; InitQuest sets it to 0 after its first call,
    /// so later calls build at once.
    /// </summary>
    private float MaxInitDelayTime = 0.5f;
    /// <summary>
    /// Countdown in seconds; Update calls InternalInitQuestBook when it reaches zero or below.
    /// </summary>
    private float CurInitDelayTime = 0.0f;

    /// <summary>
    /// Static, so it outlives this component and is shared by every instance: the quest the next
    /// InitQuest brings back to the center. Update overwrites it every frame a quest slot is
    /// centered.
    /// </summary>
    static int StaticQuestIndex = 0;

    // 퀘스트 셀 오브젝트 관련
    private int mStaticGridItemCount = 0;							// slot GridItem COUNT. 
    private bool[] mbGridItemUsed = null;							// item GridItem에 해당 인덱스의 Slot이 활성화 상태 표시.
    /// <summary>
    /// Keys must be unique, because SetGridItemActive adds entries with Dictionary.Add, which
    /// throws on a key already present; the dictionary is therefore cleared before a book's quests
    /// are laid out.
    /// </summary>
    private Dictionary<int, int> mGridItemDict = new Dictionary<int, int>();// <퀘스트 index, item#> 형태로 현재 item이 활성화된 상태인지 찾기 읿해 관리.

    /// <summary>
    /// Panel x seen in the previous Update; any difference triggers culling. Resetting it to 0
    /// forces a recheck unless the panel sits exactly at x 0.
    /// </summary>
    private float mLastQuestGridPositionX = 0.0f;
    private float mLastBookGridPositionX = 0.0f;

    /// <summary>
    /// Set in OnApplicationQuit so OnDisable skips grid teardown and the theme change while the
    /// application exits.
    /// </summary>
    private bool isShuttingDown = false;

    private void OnApplicationQuit()
    {
        isShuttingDown = true;
    }


    /// <summary>
    /// On enable, tells NetworkManager the quest screen was entered, sets quest help status and
    /// calls OnPlayShopTheme.
    /// </summary>
    void OnEnable()
    {        
        NetworkManager.Instance.OnEnterQuest();
        SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_QUEST);

        SceneManager.Instance.OnPlayShopTheme(); //2015-08-16: 열릴 때 다시 재생
    }

    /// <summary>
    /// Destroys the book clones, returns every quest slot to the pool and calls
    /// OnPlayMainThemeStatic; all three are skipped during application quit, while OnLeaveShop runs
    /// in either case.
    /// </summary>
    void OnDisable()
    {
        if (isShuttingDown == false)
        {
            ClearBookGrid();
            DisableAllQuestGrid();
            SceneManager.Instance.OnPlayMainThemeStatic();
        }

        NetworkManager.Instance.OnLeaveShop();
    }

    /// <summary>
    /// Each frame: finishes the deferred build, reacts to a change of centered book and then of
    /// centered quest, and reruns culling for any panel that moved.
    /// </summary>
    void Update()
    {        
        // Deferred first build scheduled by InitQuest; it runs once, on the frame the countdown
        // drops to zero or below.
        if (CurInitDelayTime > 0.0f)
        {
            CurInitDelayTime -= Time.deltaTime;
            if (CurInitDelayTime <= 0.0f)
            {
                InternalInitQuestBook();
            }
        }

        if (BookCentered != null && BookCentered.centeredObject != null)
        {
            // Book index stored in int param 0 by AddBookToGrid. A negative value triggers nothing
            // but is still recorded as LastBookCenterIndex below.
            int CurBookCenterIndex = BookCentered.centeredObject.GetComponent<UICommonParam>().GetIntParam(0);

            if (CurBookCenterIndex >= 0 && CurBookCenterIndex != LastBookCenterIndex)
            {
                // Turn off the previous book's highlight before the quest row is refilled for the
                // new book.
                if (LastBookCenterIndex != -1)
                {
                    SetSelectBook(LastBookCenterIndex, false);
                }

                RefreshQuestGrid(CurBookCenterIndex);

                // Runs only for the first book change after InitQuest asked for it. The quest
                // panel is snapped to its start, then moved GetDistanceQuest slots from
                // LastQuestCenterIndex, which InitQuest set to the book's first visible quest.
                // Example: first visible quest 10, StaticQuestIndex 13, quests 11 to 13 visible:
                // distance 3, moveAmount -3, and DoAutoScroll moves the panel by -3 ×
                // QUEST_GRID_TO_GRID_X in one step.
                if (bNeedAutoScrollQuest)
                {
                    bNeedAutoScrollQuest = false;

                    MoveQuestGridToOrigin();
					
                    float moveAmount = -GetDistanceQuest(StaticQuestIndex);
                    Debug.Log("### moveAmount=" + moveAmount);
                    if (moveAmount != 0.0f)
                    {
                        StartCoroutine(DoAutoScroll(false, moveAmount, 0.0f, 0.0f));
                    }
                    else
                    {
						SetSelectQuest(LastQuestCenterIndex, true);
                    }
                }
                SetSelectBook(CurBookCenterIndex, true);
                SetLocalizedUILabel(transform.Find(GO_NAME_QUEST_BOOK_NAME_CURRENT), DataQuestBook.GetByID(CurBookCenterIndex).GetBookName());
            
            }
            LastBookCenterIndex = CurBookCenterIndex;
        }

        // Quest selection follows the centered slot; its int param 0 is its quest ID, -1 for an
        // empty slot.
        if (SlotCentered != null && SlotCentered.centeredObject != null)
        {
            int CurQuestCenterIndex = SlotCentered.centeredObject.GetComponent<UICommonParam>().GetIntParam(0);

            if (CurQuestCenterIndex >= 0 && CurQuestCenterIndex != LastQuestCenterIndex)
            {
                if (LastQuestCenterIndex != -1)
                {
                    SetSelectQuest(LastQuestCenterIndex, false);
                }

                SetSelectQuest(CurQuestCenterIndex, true);
            }
            
            LastQuestCenterIndex = CurQuestCenterIndex;

            // Recorded every frame a slot is centered, whatever quest ID that slot holds.
            StaticQuestIndex = CurQuestCenterIndex;
        }

        // Culling reruns only when a panel's world x changed since the last frame; the exact
        // comparison counts any movement, however small.
        Transform questGridPanel = SlotListGrid.transform.parent;
        float delta = mLastQuestGridPositionX - questGridPanel.position.x;
        if (Mathf.Abs(delta) > 0.0f)
        {
            mLastQuestGridPositionX = questGridPanel.position.x;
            UpdateQuestGridVisibility();
        }

        Transform bookGridPanel = BookListGrid.transform.parent;
        delta = mLastBookGridPositionX - bookGridPanel.position.x;
        if (Mathf.Abs(delta) > 0.0f)
        {
            mLastBookGridPositionX = bookGridPanel.position.x;
            UpdateBookGridVisibility();
        }
    }

    // 초기 UI 오브젝트 레퍼런스 세팅
    private void InitUIObjectReference()
    {
        // Caches the NGUI components of both grid objects; a missing component leaves its field
        // null.
        SlotListGrid = SlotGridGameObject.GetComponent<UIGrid>();
        SlotListTable = SlotGridGameObject.GetComponent<UITable>();
        SlotCentered = SlotGridGameObject.GetComponent<UICenterOnChild>();

        BookListGrid = BookGridGameObject.GetComponent<UIGrid>();
        BookListTable = BookGridGameObject.GetComponent<UITable>();
        BookCentered = BookGridGameObject.GetComponent<UICenterOnChild>();
    }

    // 퀘스트 책 Grid 초기화
    private void ClearBookGrid()
    {
        // Children are collected first and destroyed in a second pass, so destruction never runs
        // while the index loop walks the child list.
        List<Transform> removeList = new List<Transform>();

        Transform gridTr = BookListGrid.transform;
        for (int idx = 0; idx < gridTr.childCount; idx++)
        {
            Transform objTr = gridTr.GetChild(idx);
            removeList.Add(objTr);
        }

        foreach (Transform t in removeList)
        {
            NGUITools.Destroy(t.gameObject);
        }
    }

    // 새 퀘스트책 grid가 불러질 때 이전 퀘스트 책의 cell 오브젝트를 비활성화하는 용도.
    public void DisableAllQuestGrid()
    {
        // Deactivates every pooled slot through SetGridItemActive, which also clears the slot's
        // used flag and quest ID, then empties the quest-to-slot map.
        for (int childIdx = 0; childIdx < SlotListGrid.transform.childCount; childIdx++)
        {
            Transform slotTr = SlotListGrid.transform.GetChild(childIdx);
            if (slotTr == null)
            {
                continue;
            }

            GameObject slotObj = slotTr.gameObject;
            if (slotObj == null)
            {
                continue;
            }

            SetGridItemActive(slotObj, false);
        }

        ClearGridQuestDict();
    }

    private void InitQuest()
    {
        // The first call leaves a 0.5 s countdown for Update; later calls find MaxInitDelayTime at
        // 0 and build the book row at the end of this method.
        CurInitDelayTime = MaxInitDelayTime;

        InitUIObjectReference();
        
        // Old book clones are removed here; InternalInitQuestBook adds fresh ones.
        ClearBookGrid();

        // When the remembered quest differs from the last centered one, LastQuestCenterIndex is
        // reset to the first visible quest of the book holding StaticQuestIndex, the point
        // GetDistanceQuest later counts from. A book scroll is requested only when that book is
        // not the one last centered. If the book has no visible quest, LastQuestCenterIndex keeps
        // its old value.
        if (LastQuestCenterIndex != StaticQuestIndex)
        {
            bNeedAutoScrollQuest = true;

            int BookIndex = DatabaseManager.Instance.GetBookIndexOfQuest(StaticQuestIndex);
            DataQuestBook bookData = DataQuestBook.GetByID(BookIndex);
            
            for (int iQuest = 0; iQuest < bookData.GetQuestsCount(); iQuest++)
            {
                DataQuest Quest = bookData.GetQuests(iQuest);
                int QuestID = (int)Quest.GetID();

                if (IsQuestVisible(QuestID))
                {
                    LastQuestCenterIndex = QuestID;
                    break;
                }
            }
            
            if (BookIndex != LastBookCenterIndex)
            {
                bNeedAutoScrollBook = true;
                AutoScrollBookIndex = BookIndex;
            }
            else
            {
                bNeedAutoScrollBook = false;
            }
        }
        else 
        {
            // Quest and book already match the remembered ones, so neither row auto-scrolls.
            bNeedAutoScrollQuest = false;
            bNeedAutoScrollBook = false;
        }

        if (MaxInitDelayTime == 0.0f)
        {
            InternalInitQuestBook();
        }

        SceneManager.Instance.RefreshGameUserInfo();
        // From here on, InitQuest builds without delay.
        MaxInitDelayTime = 0.0f;
    }

    /// <summary>
    /// Orders books ascending by unique ID for List.Sort; the difference is negative, zero or
    /// positive.
    /// </summary>
    private static int CompareBook(DataQuestBook bookA, DataQuestBook bookB)
    {
        return bookA.GetUniqueID() - bookB.GetUniqueID();
    }

    private void InternalInitQuestBook()
    {                
        CurInitDelayTime = 0.0f;
        // Resetting the cached x makes the next Update treat the book panel as moved, so book
        // culling runs once after the rebuild.
        mLastBookGridPositionX = 0.0f;

        // NGUITools.AddChild copies the template in its current active state, so BookPrefab is
        // switched on while clones are made and off again afterwards, which leaves the template
        // itself hidden.
        BookPrefab.gameObject.SetActive(true);

        SceneManager.Instance.LastMenuLocation = EMainMenuLocation.MainMenu_Quest;
        
        // Books are read by data index 0 to count-1, ordered by unique ID, and only those
        // IsBookVisible accepts get a clone.
        List<DataQuestBook> bookList = new System.Collections.Generic.List<DataQuestBook>();
        for (int bookIdx = 0; bookIdx < DataQuestBook.GetDataCount(); bookIdx++)
        {
            bookList.Add(DataQuestBook.GetByID(bookIdx));
        }
        bookList.Sort(CompareBook);
        for (int i = 0; i < bookList.Count; i++)
        {
            int bookIdx = (int)bookList[i].GetID();
            if (IsBookVisible(bookIdx))
            {
                AddBookToGrid(bookIdx);
            }
        }
        BookPrefab.gameObject.SetActive(false);

        // Lays out the new clones before any centering or distance calculation, since
        // GetDistanceBook reads their local x.
        BookListTable.Reposition();

        // With no quest scroll pending, forgetting the last centered quest makes the next centered
        // slot count as a change in Update, so it gets highlighted.
        if (!bNeedAutoScrollQuest)
        {
            LastQuestCenterIndex = -1;
        }

        // No book scroll is needed: forgetting the centered book makes Update treat the recentered
        // book as new and fill the quest row for it.
        if (!bNeedAutoScrollBook)
        {
            LastBookCenterIndex = -1;
            BookCentered.Recenter();
        }
        else
        {
            bNeedAutoScrollBook = false;
            // Distance in book slots is negated and scrolled with no tween; when no book was
            // centered yet, a fixed extra offset is subtracted as well.
            float moveAmount = -GetDistanceBook(AutoScrollBookIndex);
            if (LastBookCenterIndex == -1)
            {
                moveAmount -= 1.5145767f;
            }

            StartCoroutine(DoAutoScroll(true, moveAmount, 0.0f, 0.0f));
        }
    }

    public void Refresh()
    {
        // Forces both NGUI layout components to lay out the book row now, then snaps the book
        // panel to its nearest child.
        BookListGrid.repositionNow = true;
        BookListGrid.Reposition();
        BookListTable.repositionNow = true;
        BookListTable.Reposition();
        BookCentered.Recenter();

        Debug.Log("Refresh Quest Scene");
    }

    // 퀘스트가 보일 경우 true
    private bool IsQuestVisible(int questIndex)
    {
        // Visibility depends on where the quest takes place, derived from its dungeon floor ID.
        DataQuest quest = DataQuest.GetByID(questIndex);
        int floorId = (int)quest.GetDungeonFloor();
        
        EQUEST_LOCATION_TYPE location = Global.GetQuestLocationByFloorId(floorId);
        // Dungeon quests are visible for the request dungeon, and otherwise only once the dungeon
        // parsed from the floor's enum name is unlocked.
        if (location == EQUEST_LOCATION_TYPE.QL_DUNGEON)
        {
            if (floorId == (int)DataDungeonFloor.eDungeonFloorIds.EDF_RequestDungeon)
            {
                return true; //의뢰 던전은 별도의 Unlock 이 없음
            }

            int dungeonIndex = GetDungeonIndexFromFloorID(floorId);
            if (PlayerPawn.Instance.IsUnlockedDungeon(dungeonIndex))
            {

                return true;
            }
        }
        else if (location == EQUEST_LOCATION_TYPE.QL_TUTORIAL)
        {
            return true;
        }
        else if (location == EQUEST_LOCATION_TYPE.QL_PVP)
        {
            return true;
        }
        else if (location == EQUEST_LOCATION_TYPE.QL_WANTED)
        {
            // Wanted quests show only while their wanted index is below 1.
            int wantedIndex = (int)quest.GetWantedIndex();
            if (wantedIndex < 1)
            {
                return true;
            }
        }
        else if (location == EQUEST_LOCATION_TYPE.QL_CHALLENGE)
        {
            return true;
        }
        else if (location == EQUEST_LOCATION_TYPE.QL_SHOP)
        {
            return true;
        }
        // Any other location type, a locked dungeon, or a wanted index of 1 or more hides the
        // quest.
        return false;
    }

    // 퀘스트책이 보일 경우 true
    private bool IsBookVisible(int bookIndex)
    {
        // After the tutorial, a book with no quests stays hidden.
        bool bVisible = false;
        // During the tutorial only book indexes 0, 2, 3 and 4 are shown, whatever their quests.
        if (!TutorialManager.Instance.IsFinishedTutorial())
        {

            return (bookIndex == 0 || bookIndex == 2 || bookIndex == 3 || bookIndex == 4);
        }
        else
        {
            DataQuestBook book = DataQuestBook.GetByID(bookIndex);
            // Unique IDs of 10000 and above are never listed once the tutorial is finished.
            if (book.GetUniqueID() >= 10000)
            {
                return false;
            }

            // Otherwise a book is listed when at least one of its quests is visible.
            for (int i = 0; i < book.GetQuestsCount(); i++)
            {
                DataQuest quest = book.GetQuests(i);
                int questIndex = (int)quest.GetID();

                if (IsQuestVisible(questIndex))
                {
                    bVisible = true;
                    break;
                }
            }
        }
        return bVisible;
    }

    // 퀘스트 책을 클릭된 퀘스트 책에 맞춰서 변경함
    private void RefreshQuestGrid(int bookIndex)
    {
        // Slot i always shows the book's i-th quest and is found by the name CreateCardsInGrid
        // gave it, so the pool must hold at least as many slots as the book has quests. The map is
        // cleared first because SetGridItemActive adds keys with Add.
        ClearGridQuestDict();

		DataQuestBook book = DataQuestBook.GetByID(bookIndex);

        // Grid 초기화
        for (int i = 0; i < book.GetQuestsCount(); i++)
        {
            GameObject go = SlotListGrid.transform.Find(SlotPrefab.name + i).gameObject;

            DataQuest quest = book.GetQuests(i);
            int questIndex = (int)quest.GetID();
            // A hidden quest leaves its slot switched off and unmapped.
            if (!IsQuestVisible(questIndex))
            {
                SetGridItemActive(go,false);
                continue;
            }
          

            // 목표 설정
			int obj1Cnt = PlayerPawn.Instance.GetSavedData().GetQuestObjectiveQty(questIndex, 0);
			int obj2Cnt = PlayerPawn.Instance.GetSavedData().GetQuestObjectiveQty(questIndex, 1);
			int obj3Cnt = PlayerPawn.Instance.GetSavedData().GetQuestObjectiveQty(questIndex, 2);

            // The quest ID must be written before activation, because SetGridItemActive reads it
            // to register the quest-to-slot mapping.
            SetGridItemQuestIndex(go,questIndex);
            SetGridItemActive(go, true);
            // Prefab셋팅
            AddQuestToGrid(go, questIndex, obj1Cnt, obj2Cnt, obj3Cnt);
        }

        // 남는 슬롯은 끔
        for (int i = book.GetQuestsCount(); i < mStaticGridItemCount; ++i)
        {
            GameObject go = SlotListGrid.transform.Find(SlotPrefab.name + i).gameObject;
            SetGridItemQuestIndex(go, -1);
            SetGridItemActive(go, false);
        }

        // Recentering happens here only when no auto-scroll is pending; otherwise Update scrolls
        // the row itself right after this call.
        SlotListTable.Reposition();

        if (!bNeedAutoScrollQuest)
        {
            SlotCentered.Recenter();
        }

		// A second pass sets completion state once every visible quest is mapped. The ribbon shows
		// only when the quest is cleared and rewarded, the reward button only when it is cleared
		// but not yet rewarded, and the reward info is hidden once rewarded.
		for (int i=0; i<book.GetQuestsCount(); i++)
		{
            DataQuest quest = book.GetQuests(i);
			int questIndex = (int)quest.GetID();
            if (!IsQuestVisible(questIndex))
            {
                continue;
            }

			bool bClear = PlayerPawn.Instance.GetSavedData().CheckQuestClear(questIndex);
            bool bGotReward = PlayerPawn.Instance.GetSavedData().CheckToGetReward(questIndex);

			SetClearQuest(questIndex, bClear && bGotReward);
            SetRewardButtonQuest(questIndex, bClear && !bGotReward, bClear && bGotReward);
		}

        // Forces UpdateQuestGridVisibility on the next Update unless the panel sits exactly at x
        // 0.
        mLastQuestGridPositionX = 0.0f;
    }

	private void SetNormalUILabel(Transform trans, string text)
    {
        trans.GetComponent<UILabel>().text = text;
    }

    private void SetLocalizedUILabel(Transform trans, string stringKey)
    {
        SetLocalizedUILabel(trans, stringKey, string.Empty);
    }

    private void SetLocalizedUILabel(Transform trans, string stringKey, string appendString)
    {
        // A null or empty key blanks the label; otherwise the text from localization table 5 is
        // followed by appendString.
        if (!string.IsNullOrEmpty(stringKey))
        {
            trans.GetComponent<UILabel>().text = RPGMLocalization.instance.Get(5, stringKey) + appendString;
        }
        else
        {
            trans.GetComponent<UILabel>().text = string.Empty;
        }
    }

    // 퀘스트 책을 Grid에 추가
    private GameObject AddBookToGrid(int bookIndex)
    {
        DataQuestBook book = DataQuestBook.GetByID(bookIndex);

        // Labels and progress are written into the BookPrefab template itself and then copied by
        // AddChild below, so each clone starts with its own book's values.
        SetLocalizedUILabel(BookPrefab.transform.Find(GO_NAME_QUEST_BOOK_NAME), book.GetBookName());
        SetNormalUILabel(BookPrefab.transform.Find(GO_NAME_QUEST_BOOK_REWARD_NUM), book.GetRewardRune().ToString());
        
        float bookProgress = 0.5f;
        float totalCurrent = 0.0f;
        float totalMax = 0.0f;

        for (int i=0; i<book.GetQuestsCount(); i++)
        {
            DataQuest Quest = book.GetQuests(i);
            int questIndex = (int)Quest.GetID();
			// Progress sums current and required quantities over all the book's quests, visible or
			// not. Example: 30 of 40 gives 0.75 and a 75% label; truncation to int turns 0.999
			// into 99%.
			totalCurrent += PlayerPawn.Instance.GetSavedData().GetQuestCurrentSumQty(questIndex);
            totalMax += PlayerPawn.Instance.GetSavedData().GetQuestTotalSumQty(questIndex);
        }

        bookProgress = Mathf.Clamp01(totalCurrent / totalMax);

        int percent = (int)(bookProgress * 100.0f);
        
        // Cleared only when clamped progress reaches 1, which hides the percent label and shows
        // the complete image.
        bool bClear = (bookProgress < 1.0f ? false : true);
        
        BookPrefab.transform.Find(GO_NAME_QUEST_BOOK_PROGRESS).GetComponent<UISlider>().sliderValue = bookProgress;                       
        if (bClear)
        {
            NGUITools.SetActiveSelf(BookPrefab.transform.Find(GO_NAME_QUEST_BOOK_PROGRESS_PCT).gameObject, false);
        }
        else
        {
            NGUITools.SetActiveSelf(BookPrefab.transform.Find(GO_NAME_QUEST_BOOK_PROGRESS_PCT).gameObject, true);
            SetNormalUILabel(BookPrefab.transform.Find(GO_NAME_QUEST_BOOK_PROGRESS_PCT), percent.ToString() + "%");
        }

        NGUITools.SetActiveSelf(BookPrefab.transform.Find(GO_NAME_QUEST_BOOK_COMPLETE).gameObject, bClear);

        GameObject go = NGUITools.AddChild(BookListGrid.gameObject, BookPrefab);
        go.GetComponent<UICommonParam>().SetIntParam(0, bookIndex);
        // Clones are named by unique ID, not by book index, so every later lookup by name
        // (SetSelectBook, SetRewardButtonBook, GetDistanceBook and others) converts the index to a
        // unique ID first.
        go.name = BookPrefab.name + book.GetUniqueID();

        SetSelectBook(bookIndex, false);
            
        // The reward button shows for a cleared book whose reward is not yet taken; reward info is
        // hidden when the book is cleared and its reward already taken.
        bool bReward = false;
        if (bClear)
        {
            bReward = !PlayerPawn.Instance.GetSavedData().CheckToGetRewardBook(bookIndex);
        }
        SetRewardButtonBook(bookIndex, bReward, bClear && !bReward);
	
		RefreshUpdateMarkBook(bookIndex);

        return go;
    }

    // 퀘스트 책의 줄에 퀘스트 추가함
    private void AddQuestToGrid(GameObject go, int questIndex, int obj1Cnt, int obj2Cnt, int obj3Cnt)
    {
        GameObject questSlot = go;
        DataQuest quest = DataQuest.GetByID(questIndex);

        // Int param 0 is the quest ID, read back by Update, OnClickQuest and
        // OnClickGetQuestReward.
        questSlot.GetComponent<UICommonParam>().SetIntParam(0, questIndex);

        SetLocalizedUILabel(questSlot.transform.Find(GO_NAME_QUEST_NAME), quest.GetTITLE());
        SetLocalizedUILabel(questSlot.transform.Find(GO_NAME_QUEST_DETAIL), quest.GetDETAIL_TEXT());

        // Each objective line reads as its localized text followed by " done/required", for
        // example " 2/5"; the fourth objective line is always blanked.
        SetLocalizedUILabel(questSlot.transform.Find(GO_NAME_QUEST_OBJECTIVE + "1"), quest.GetOBJ1TEXT(), 
			string.Format(" {0}/{1}", obj1Cnt, quest.GetOBJ1QTY()));
        SetLocalizedUILabel(questSlot.transform.Find(GO_NAME_QUEST_OBJECTIVE + "2"), quest.GetOBJ2TEXT(), 
			string.Format(" {0}/{1}", obj2Cnt, quest.GetOBJ2QTY()));
        SetLocalizedUILabel(questSlot.transform.Find(GO_NAME_QUEST_OBJECTIVE + "3"), quest.GetOBJ3TEXT(), 
			string.Format(" {0}/{1}", obj3Cnt, quest.GetOBJ3QTY()));
        SetLocalizedUILabel(questSlot.transform.Find(GO_NAME_QUEST_OBJECTIVE + "4"), null);

        // Int param 2 records the reward kind, 1 for a rune reward with the diamond icon and 0 for
        // gold, so SetRewardButtonQuest can restore the right icon later.
        if (quest.GetREWARD_RUNE() > 0)
        {
            questSlot.GetComponent<UICommonParam>().SetIntParam(2, 1);
            questSlot.transform.Find(GO_NAME_QUEST_REWARD_ICON_DIA).gameObject.SetActive(true);
            questSlot.transform.Find(GO_NAME_QUEST_REWARD_ICON_GOLD).gameObject.SetActive(false);

            SetNormalUILabel(questSlot.transform.Find(GO_NAME_QUEST_REWARD), quest.GetREWARD_RUNE().ToString());
        }
        else
        {
            questSlot.GetComponent<UICommonParam>().SetIntParam(2, 0);
            questSlot.transform.Find(GO_NAME_QUEST_REWARD_ICON_DIA).gameObject.SetActive(false);
            questSlot.transform.Find(GO_NAME_QUEST_REWARD_ICON_GOLD).gameObject.SetActive(true);

            SetNormalUILabel(questSlot.transform.Find(GO_NAME_QUEST_REWARD), quest.GetREWARD_GOLD().ToString());
        }

		// Defaults for a freshly filled slot; for visible quests RefreshQuestGrid then overrides
		// the clear mark and reward button.
		SetClearQuest(questIndex, true);
        SetRewardButtonQuest(questIndex, false, false);
		SetSelectQuest(questIndex, false);
	}
    
    public void SetClearQuest(int questIndex, bool bClear)
    {
		// Looks up the slot through the quest-to-slot map, then finds the ribbon under the slot's
		// pooled name.
		int itemIdx = GetQuestGridItemIndex(questIndex);
		if (itemIdx < 0)
		{
			return;
		}
		string clearResultImgName = SlotPrefab.name + itemIdx.ToString() + "/" + GO_NAME_QUEST_CLEAR_MARK;
		NGUITools.SetActiveSelf(SlotGridGameObject.transform.Find(clearResultImgName).gameObject, bClear);
    }

    public void SetRewardButtonQuest(int questIndex, bool bShow, bool bHideRewardInfo)
    {
		int itemIdx = GetQuestGridItemIndex(questIndex);
		if (itemIdx < 0)
		{
			return;
		}

        GameObject questSlot = SlotGridGameObject.transform.Find(SlotPrefab.name + itemIdx.ToString()).gameObject;

        string rewardButtonName = SlotPrefab.name + itemIdx.ToString() + "/" + GO_NAME_QUEST_BOOK_BUTTON_REWARD;

        NGUITools.SetActiveSelf(SlotGridGameObject.transform.Find(rewardButtonName).gameObject, bShow);

        // Hiding covers the amount, the text and both icons; showing restores amount and text and
        // picks the icon from int param 2 set in AddQuestToGrid.
        if (bHideRewardInfo)
        {
            questSlot.transform.Find(GO_NAME_QUEST_REWARD).gameObject.SetActive(false);
            questSlot.transform.Find(GO_NAME_QUEST_REWARD_TEXT).gameObject.SetActive(false);

            questSlot.transform.Find(GO_NAME_QUEST_REWARD_ICON_DIA).gameObject.SetActive(false);
            questSlot.transform.Find(GO_NAME_QUEST_REWARD_ICON_GOLD).gameObject.SetActive(false);
        }
        else
        {
            questSlot.transform.Find(GO_NAME_QUEST_REWARD).gameObject.SetActive(true);
            questSlot.transform.Find(GO_NAME_QUEST_REWARD_TEXT).gameObject.SetActive(true);

            if (questSlot.GetComponent<UICommonParam>().GetIntParam(2) == 0)
            {
                questSlot.transform.Find(GO_NAME_QUEST_REWARD_ICON_DIA).gameObject.SetActive(false);
                questSlot.transform.Find(GO_NAME_QUEST_REWARD_ICON_GOLD).gameObject.SetActive(true);
            }
            else
            {
                questSlot.transform.Find(GO_NAME_QUEST_REWARD_ICON_DIA).gameObject.SetActive(true);
                questSlot.transform.Find(GO_NAME_QUEST_REWARD_ICON_GOLD).gameObject.SetActive(false);
            }
        }
    }
	
	private void SetSelectQuest(int questIndex, bool bSel)
	{
		int itemIdx = GetQuestGridItemIndex(questIndex);
		if (itemIdx < 0)
		{
			return;
		}
		
		string selSpriteName = SlotPrefab.name + itemIdx.ToString() + "/" + GO_NAME_QUEST_SELECTED;
		// Unlike the other slot lookups, a missing highlight child is tolerated here.
		Transform tf = SlotGridGameObject.transform.Find(selSpriteName);
		if (tf != null)
		{
			NGUITools.SetActiveSelf(tf.gameObject, bSel);
		}
	}

	private void SetSelectBook(int idx, bool bSel)
	{
        // Converts the book index to the unique ID that names its clone.
        idx = DataQuestBook.GetByID(idx).GetUniqueID();

        string selSpriteName = BookPrefab.name + idx.ToString() + "/" + GO_NAME_QUEST_BOOK_SELECTED;
        NGUITools.SetActiveSelf(BookGridGameObject.transform.Find(selSpriteName).gameObject, bSel);
	}

    public void SetRewardButtonBook(int idx, bool bShow, bool bHideRewardInfo)
    {
        idx = DataQuestBook.GetByID(idx).GetUniqueID();

        string RewardButtonName = BookPrefab.name + idx.ToString() + "/" + GO_NAME_QUEST_BOOK_BUTTON_REWARD;
        NGUITools.SetActiveSelf(BookGridGameObject.transform.Find(RewardButtonName).gameObject, bShow);

        // Only hides the reward info; this method never shows it again, so a clone keeps it hidden
        // until the book row is rebuilt.
        if (bHideRewardInfo)
        {
            string nameString = BookPrefab.name + idx.ToString() + "/" + GO_NAME_QUEST_BOOK_REWARD_NUM;                
            NGUITools.SetActiveSelf(BookGridGameObject.transform.Find(nameString).gameObject, false);
            
            nameString = BookPrefab.name + idx.ToString() + "/" + GO_NAME_QUEST_BOOK_REWARD_ICON;
            NGUITools.SetActiveSelf(BookGridGameObject.transform.Find(nameString).gameObject, false);

            nameString = BookPrefab.name + idx.ToString() + "/" + GO_NAME_QUEST_BOOK_REWARD_TEXT;
            NGUITools.SetActiveSelf(BookGridGameObject.transform.Find(nameString).gameObject, false);
        }
    }

    //퀘스트업데이트 마크 세팅
    public void SetUpdateMarkBook(int idx, bool bShow)
    {
        // The Label_New child under the book clone is shown or hidden according to bShow.
        idx = DataQuestBook.GetByID(idx).GetUniqueID();

        string sNewMarkName = BookPrefab.name + idx.ToString() + "/" + "Label_New";
        NGUITools.SetActiveSelf(BookGridGameObject.transform.Find(sNewMarkName).gameObject, bShow);
    }

    private void OnClickGetQuestReward(GameObject go)
    {
        // The button sits inside the slot, so the slot's UICommonParam is found by searching up
        // the parents; its int param 0 is the quest ID.
        int QuestIndex = NGUITools.FindInParents<UICommonParam>(go).GetIntParam(0);

        NetworkManager.RPGMInterface.SendGetQuestReward(QuestIndex);
    }

    private void OnClickGetQuestBookReward(GameObject go)
    {
        int BookIndex = NGUITools.FindInParents<UICommonParam>(go).GetIntParam(0);

        // The request is sent, then the book's new mark is recomputed from saved data.
        NetworkManager.RPGMInterface.SendGetQuestBookReward(BookIndex);

        RefreshUpdateMarkBook(BookIndex);
    }

    private void MoveQuestGridToOrigin()
    {
        // Target local position minus the current one gives the relative move that places the
        // quest page at a fixed origin; the grid is then recentered there.
        Vector3 moveAmount = new Vector3(-189.9438f, 0.0f, 0.0f) - transform.Find("Panel_QuestPage").localPosition;
        transform.Find("Panel_QuestPage").GetComponent<UIDraggablePanel>().MoveRelative(moveAmount);

        transform.Find("Panel_QuestPage/UIGrid").GetComponent<UICenterOnChild>().Recenter();
    }

    // 자동 스크롤 코루틴
    IEnumerator DoAutoScroll(bool isBook, float moveAmount, float waitT, float tweenT)
    {
        // isBook selects the panel and the slot spacing; moveAmount is a signed slot count.
        float itemDeltaX = 0.0f;
        string PanelName = "";
        if (false != isBook)
        {
            PanelName = "Panel_QuestBookSelect";
            itemDeltaX = QUEST_BOOK_TO_BOOK_X;
        }
        else
        {
            PanelName = "Panel_QuestPage";
            itemDeltaX = QUEST_GRID_TO_GRID_X;
        }

        if (waitT > 0.0f)
        {
            yield return new WaitForSeconds(waitT);
        }

        // The panel's SpringPanel, if present, is disabled during the manual move and re-enabled
        // afterwards.
        SpringPanel spring = transform.Find(PanelName).GetComponent<SpringPanel>();
        if (spring != null)
        {
            spring.enabled = false;
        }

        float fDir = 1.0f;
        // Slot count times spacing gives the move in panel units, split into a direction and a
        // positive size. Example: -2 quest slots gives deltaX of about 845.1 and fDir -1.
        float deltaX = itemDeltaX * moveAmount;
        if (deltaX < 0.0f) { fDir = -1.0f; }
        deltaX = Mathf.Abs(deltaX);

        float current = deltaX;

        // With tweenT above zero the move is spread over frames, each step deltaX × deltaTime /
        // tweenT, so it lasts about tweenT seconds; 845.1 over 0.25 s at 60 fps is about 56.3 per
        // frame. Otherwise the whole move is applied in one call.
        if (tweenT > 0.0f)
        {
            while (current > 0.0f)
            {
                yield return new WaitForEndOfFrame();

                float t = deltaX * Time.deltaTime / tweenT;
                current -= t;

                Vector3 panelDelta = new Vector3(t * fDir, 0.0f, 0.0f);
                transform.Find(PanelName).GetComponent<UIDraggablePanel>().MoveRelative(panelDelta);
            }
        }
        else
        {
            Vector3 panelDeltaTest = new Vector3(deltaX * fDir, 0.0f, 0.0f);
            transform.Find(PanelName).GetComponent<UIDraggablePanel>().MoveRelative(panelDeltaTest);
        }

        if (spring != null)
        {
            spring.enabled = true;
        }

        // Quest를 움직인 후에, 제일 가까운 객체를 center로 가져올 수 있도록 재정렬
        transform.Find(PanelName + "/UIGrid").GetComponent<UICenterOnChild>().Recenter();
    }

    // floorID에서 Dungeon Index 값 획득
	private int GetDungeonIndexFromFloorID(int floorID)
    {
        // Takes the floor ID's enum name, splits it on underscores and reads the second token.
        // When that token is longer than "Dungeon", the characters after its first seven are
        // parsed as a 1-based dungeon number and returned 0-based, so a token Dungeon3 yields 2; a
        // token no longer than "Dungeon" gives -1.
        string floorIDEnum = ((DataDungeonFloor.eDungeonFloorIds)floorID).ToString();
        string[] startStrings = floorIDEnum.Split('_');
        int dungeonIndex = -1;

        if (startStrings[1].Length > "Dungeon".Length)
        {
            if (int.TryParse(startStrings[1].Substring("Dungeon".Length), out dungeonIndex))
            {
                return dungeonIndex - 1; // 0베이스로 바꿈(파일상 인덱스는 1, 인게임에서 인덱스는 0)
            }
            else
            {
                return dungeonIndex;
            }
        }
        else
        {
            return dungeonIndex;
        }
    }

    // 퀘스트 클릭
    private void OnClickQuest(GameObject go)
    {
        // A click on an off-center quest only scrolls it to the center over 0.25 s. A click on the
        // centered quest, if it is not yet cleared, leaves for the place where it can be played. A
        // click on a centered, cleared quest does nothing.
        int QuestIndex = go.GetComponent<UICommonParam>().GetIntParam(0);

        DataQuest Quest = DataQuest.GetByID(QuestIndex);

        if (QuestIndex != LastQuestCenterIndex)
        {
            float moveAmount = -GetDistanceQuest(QuestIndex);
            Debug.Log("moveAmount " + moveAmount);
            StartCoroutine(DoAutoScroll(false, moveAmount, 0.0f, 0.25f));
        }
        else
        {
            if (PlayerPawn.Instance.GetSavedData().CheckQuestClear(QuestIndex) == false)
            {
                EQUEST_LOCATION_TYPE location = Global.GetQuestLocationByFloorId((int)Quest.GetDungeonFloor());
                // Closes this menu and enables the click-delay object; each branch then opens its
                // target menu with a 0.3 s delay and calls PushMenuLocation with Quest and that
                // target.
                SceneManager.Instance.TriggerMenu_Close();
                SceneManager.Instance.GetSceneInstance().transform.Find("DelayControll/ClickDelay_100").gameObject.SetActive(true);

                if(location == EQUEST_LOCATION_TYPE.QL_PVP)
                {
                    SceneManager.Instance.TriggerMenu_Ranking(0.3f);
                    SceneManager.Instance.PushMenuLocation(EMainMenuLocation.MainMenu_Quest, EMainMenuLocation.MainMenu_Ranking);
                }
                else if (location == EQUEST_LOCATION_TYPE.QL_WANTED)
                {
                    SceneManager.Instance.TriggerMenu_Enter_Wanted(0.3f);
                    SceneManager.Instance.PushMenuLocation(EMainMenuLocation.MainMenu_Quest, EMainMenuLocation.MainMenu_Wanted);
                }
                else if (location == EQUEST_LOCATION_TYPE.QL_CHALLENGE)
                {
                    SceneManager.Instance.TriggerMenu_ChallengeMode(0.3f);
                    SceneManager.Instance.PushMenuLocation(EMainMenuLocation.MainMenu_Quest, EMainMenuLocation.MainMenu_ChallengeModeLobby);
                }
                else if (location == EQUEST_LOCATION_TYPE.QL_SHOP)
                {
                    SceneManager.Instance.TriggerMenu_Shop(0.3f);
                    SceneManager.Instance.PushMenuLocation(EMainMenuLocation.MainMenu_Quest, EMainMenuLocation.MainMenu_Shop);
                }
                else if(location == EQUEST_LOCATION_TYPE.QL_DUNGEON)
                {
                    int floorId = (int)Quest.GetDungeonFloor();
                    string floorIDEnum = string.Empty;
                    int dungeonIndex = -1; //1번째 던전 = 1
                    int difficultyIndex = -1; //첫번째 난이도 = 0
                    int floorIndex = -1; //첫번째 층 = 0;
                    // Floor IDs at or above the request dungeon leave the name empty, so
                    // dungeonIndex stays -1 and the plain dungeon menu opens. For other floor IDs,
                    // two characters at offset 20 of the enum name are read as the 1-based dungeon
                    // number when the name has at least 22 characters.
                    if (floorId < (int)DataDungeonFloor.eDungeonFloorIds.EDF_RequestDungeon)
                    {
                        floorIDEnum = ((DataDungeonFloor.eDungeonFloorIds)floorId).ToString();
                    }

                    if (floorIDEnum.Length >= 22 && int.TryParse(floorIDEnum.Substring(20, 2), out dungeonIndex))            
                    {
                        dungeonIndex--;
                    }

                    // Scans every difficulty level and floor of that dungeon for the floor ID to
                    // get 0-based difficulty and floor indexes; the inner break plus the outer
                    // check stop both loops at the first match.
                    if(dungeonIndex >= 0) //던전 인덱스 기록 되어있음
                    {
                        DataDungeon dungeonData = DataDungeon.GetByID(dungeonIndex);
                        for (int iLevel = 0; iLevel < dungeonData.GetLevelsCount(); iLevel++)
                        {
                            DataDungeonLevel level = dungeonData.GetLevels(iLevel);
                            for (int iFloor = 0; iFloor < level.GetFloorsCount(); iFloor++)
                            {
                                DataDungeonFloor dungeonFloor = level.GetFloors(iFloor);
                                if (dungeonFloor.GetID() == floorId) //전체 층 id와 일치하는 걸 찾았다!
                                {
                                    difficultyIndex = iLevel;
                                    floorIndex = iFloor;
                                    break;
                                }
                            }
                            if (difficultyIndex >= 0 && floorIndex >= 0)
                            {
                                break;
                            }
                        }
                    }
                    Debug.Log(string.Format("dungeon={0}, difficulty={1}, floor={2}",
                              dungeonIndex, difficultyIndex, floorIndex));

                    SceneManager.Instance.DungeonScene1.DungeonType = EDUNGEON_TYPE.EDT_MONSTER;
                    // Without a full location the dungeon list opens. With dungeon and difficulty
                    // unlocked, the floor menu opens on that floor. Otherwise the dungeon list
                    // opens with this dungeon preselected.
                    if (dungeonIndex < 0 || difficultyIndex < 0 || floorIndex < 0) //예외 처리
                    {
                        SceneManager.Instance.TriggerMenu_Enter_Dungeon(0.3f);
                        SceneManager.Instance.PushMenuLocation(EMainMenuLocation.MainMenu_Quest, EMainMenuLocation.MainMenu_Dungeon1);
                    }
                    else if (PlayerPawn.Instance.IsUnlockedDungeon(dungeonIndex) && PlayerPawn.Instance.IsUnlockedDungeonDifficulty(dungeonIndex, difficultyIndex))
                    { //해당 던전 + 난이도가 해제 되어 있음
                        DungeonScene1.SelectedDungeounIndex = dungeonIndex;
                        DungeonScene1.SelectedDungeounDifficulty = difficultyIndex;
                        DungeonScene2.SetStaticFloorIndex(dungeonIndex, difficultyIndex, floorIndex);
                        SceneManager.Instance.TriggerMenu_Dungeon2(0.3f);
                        SceneManager.Instance.PushMenuLocation(EMainMenuLocation.MainMenu_Quest, EMainMenuLocation.MainMenu_Dungeon2);
                    }
                    else
                    { //처음 열 땐 1번 난이도로
                        DungeonScene1.SetStaticDungeonIndex(dungeonIndex);
                        SceneManager.Instance.TriggerMenu_Enter_Dungeon(0.3f);
                        SceneManager.Instance.PushMenuLocation(EMainMenuLocation.MainMenu_Quest, EMainMenuLocation.MainMenu_Dungeon1);
                    }
                }
            }
        }
    }

    // 퀘스트 책 클릭
    private void OnClickQuestBook(GameObject go)
    {
        // Clicking the centered book does nothing; any other book scrolls to the center over 0.25
        // s, and Update then refills the quest row.
        int BookIndex = go.GetComponent<UICommonParam>().GetIntParam(0);

        if (BookIndex != LastBookCenterIndex)
        {
            float moveAmount = -GetDistanceBook(BookIndex);

            StartCoroutine(DoAutoScroll(true, moveAmount, 0.0f, 0.25f));
        }
    }
    public static void SetStaticQuestIndex(int questIndex)
    {
        // Sets which quest the next InitQuest brings to the center, for every instance.
        StaticQuestIndex = questIndex;
    }

    public void Test(int d)
    {
        // Steps StaticQuestIndex by d, but once it is 600 or more the next call sets it to 0
        // instead. Example: 598 with d 5 gives 603, and the next call gives 0.
        if (StaticQuestIndex >= 600)
        {
            StaticQuestIndex = 0;
        }
        else
        {
            StaticQuestIndex += d;
        }
    }

    #region 퀘스트UI 셀 오브젝트
    // 최초에 퀘스트 셀오브젝트 블럭 생성.
	// numCards : 생성당 셀의 개수
	public void CreateCardsInGrid(int numCards)
	{
        // Builds the reusable slot pool: slot i is named SlotPrefab.name plus i, stores i in int
        // param 1, holds quest ID -1 and starts inactive. mbGridItemUsed is allocated here, so it
        // must run before any slot is activated or culled.
        InitUIObjectReference();


		mStaticGridItemCount = numCards;
		mbGridItemUsed = new bool[numCards];
    
        // Same template handling as for books: active while cloning, inactive afterwards.
        SlotPrefab.gameObject.SetActive(true);
        for (int i = 0; i < numCards; ++i)	// 초기 xx개 슬롯부터 생성시키기.
		{
            GameObject go = NGUITools.AddChild(SlotListGrid.gameObject, SlotPrefab);
			go.name = SlotPrefab.name + i;
			go.GetComponent<UICommonParam>().SetIntParam(1, i);
			SetGridItemQuestIndex(go, -1);
			SetGridItemActive(go, false);
		}
        SlotPrefab.gameObject.SetActive(false);
    }

	// 인덱스<->questIndex 제어 함수들. -- Dictionary 이용
	private void ClearGridQuestDict()
	{
		mGridItemDict.Clear();
	}
	// 퀘스트 idx에 대해 item #을 획득한다.
	private int GetQuestGridItemIndex(int questIndex)
	{
		int itemIdx = -1;
		mGridItemDict.TryGetValue(questIndex, out itemIdx);
		return itemIdx;
	}
	// grid#에 대해 item#을 획득(grid#에 대해서 중복X를 보장)한다.
	private int GetGridItemIndex(GameObject go)
	{
		// Int param 1 is the pool slot number from CreateCardsInGrid; it indexes mbGridItemUsed.
		int itemIdx = go.GetComponent<UICommonParam>().GetIntParam(1);
		return itemIdx;
	}
	// grid#에 대해 item#으로 퀘스트 idx를 획득.
	private int GetGridItemQuestIndex(GameObject go)
	{
		int questIndex = go.GetComponent<UICommonParam>().GetIntParam(0);
		return questIndex;
	}
	// grid#에 대해 item#으로 퀘스트 idx를 설정.
	private void SetGridItemQuestIndex(GameObject go, int questIndex)
	{
		go.GetComponent<UICommonParam>().SetIntParam(0, questIndex);
	}
	// grid#의 item#에 해당 하는 item을 Setting(Active 상태 지정)한다.
	private void SetGridItemActive(GameObject go, bool bSet)
	{
		// Keeps the slot, its used flag and the map in step. On activation the quest ID already in
		// param 0 is added to the map, so Add throws if that ID is already mapped. On
		// deactivation, a slot holding a quest loses its mapping and its quest ID is reset to -1;
		// a slot already at -1 only has its flag cleared.
		go.SetActive(bSet);
		int itemIdx = GetGridItemIndex(go);
		int questIndex = GetGridItemQuestIndex(go);
		mbGridItemUsed[itemIdx] = bSet;
		if (bSet)
		{
			mGridItemDict.Add(questIndex, itemIdx); // 추가
		}
		else if (questIndex != -1)
		{
			mGridItemDict.Remove(questIndex);
			SetGridItemQuestIndex(go, -1);
		}
	}

	private bool IsGridItemUsed (GameObject go)
	{
		int itemIdx = GetGridItemIndex(go);
		return mbGridItemUsed[itemIdx];
	}

    // 퀘스트 보상 이펙트
    /// <param name="isBook">책일 경우 true 퀘스트일 경우 false</param>
    public void PlayRewardEffect(int Idx, bool isBook)
    {
        // A book effect is placed on the book clone named by its unique ID; a quest effect is
        // placed on the pooled slot the map gives for the quest ID.
        GameObject Parent;
        string sSlotName;
        if (isBook)
        {
            int nUniqueID = DataQuestBook.GetByID(Idx).GetUniqueID();
            sSlotName = BookPrefab.name + nUniqueID.ToString();
            Parent = BookGridGameObject;
        }
        else
        {
            int itemIndex = GetQuestGridItemIndex(Idx);
            if (itemIndex < 0)
            {
                return;
            }
            sSlotName = SlotPrefab.name + itemIndex.ToString();
            Parent = SlotGridGameObject;
        }

        // The effect is a copy of the Quest_RewardEff object that shares this scene's parent. It
        // is moved to the slot's world position, 0.3 lower for quests, and then activated.
        GameObject goEffect = transform.parent.Find("Quest_RewardEff").gameObject;
        GameObject effect = GameObject.Instantiate(goEffect) as GameObject;
        Transform effectTrans = effect.transform;
        effectTrans.parent = transform.parent;

        Vector3 v3WorldPos = Parent.transform.Find(sSlotName).position;
        if (!isBook)
        {
            v3WorldPos.y -= 0.3f;
        }
        effectTrans.position = v3WorldPos;
        effect.SetActive(true);

        // A reward changes the book's pending-reward state, so its new mark is recomputed; for a
        // quest, the owning book is looked up first.
        if (isBook)
        {
            RefreshUpdateMarkBook(Idx);
        }
        else
        {
            int nIndex = DatabaseManager.Instance.GetBookIndexOfQuest(Idx);
            RefreshUpdateMarkBook(nIndex);
        }
        
    
    }

    // 퀘스트 Grid item 컬링 처리
    public void UpdateQuestGridVisibility()
    {
        // Culls quest slots: a ray starting 100 units behind each slot along +z is tested against
        // the bounds of this object's collider, and the slot stays active only while the ray hits.
        // Unused slots are skipped, so they stay off. SetActive is called directly here, so the
        // map and used flags are left unchanged.
        Transform clippingPlaneTr = transform;
        Vector3 dirVector = new Vector3(0.0f, 0.0f, 1.0f);
        Ray bboxRay = new Ray(dirVector, dirVector);

        Transform gridTr = SlotListGrid.transform;
        for (int idx = 0; idx < gridTr.childCount; idx++)
        {
            Transform objTr = gridTr.GetChild(idx);
            if (objTr == null)
            {
                continue;
            }
			int itemIdx = GetGridItemIndex(objTr.gameObject);
            if (mbGridItemUsed[itemIdx] == false) // 미사용 슬롯은 처리를 안함.
            {
                continue;
            }

            bboxRay.origin = objTr.position + dirVector * -100.0f;
            if (clippingPlaneTr.collider.bounds.IntersectRay(bboxRay))
            {
                if (objTr.gameObject.activeSelf == false)
                {
                    objTr.gameObject.SetActive(true);
                }
            }
            else
            {
                if (objTr.gameObject.activeSelf == true)
                {
                    objTr.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Applies the same ray-against-collider test to the children of the book grid.
    /// </summary>
    public void UpdateBookGridVisibility()
    {
        Transform clippingPlaneTr = transform;
        Vector3 dirVector = new Vector3(0.0f, 0.0f, 1.0f);
        Ray bboxRay = new Ray(dirVector, dirVector);

        Transform gridTr = BookListGrid.transform;
        for (int idx = 0; idx < gridTr.childCount; idx++)
        {
            Transform objTr = gridTr.GetChild(idx);
            if (objTr == null)
            {
                continue;
            }
			int itemIdx = GetGridItemIndex(objTr.gameObject);
			if (mbGridItemUsed[itemIdx] == false) // 미사용 슬롯은 처리를 안함.
            {
                continue;
            }

            bboxRay.origin = objTr.position + dirVector * -100.0f;
            if (clippingPlaneTr.collider.bounds.IntersectRay(bboxRay))
            {
                if (objTr.gameObject.activeSelf == false)
                {
                    objTr.gameObject.SetActive(true);
                }
            }
            else
            {
                if (objTr.gameObject.activeSelf == true)
                {
                    objTr.gameObject.SetActive(false);
                }
            }
        }
    }
    #endregion

    // 현재 중앙 퀘스트 책에서 대상 퀘스트 책까지의 칸 수
    private int GetDistanceBook(int bookIndex)
    {
        // Distance in book slots from the centered book to the target: the difference of the
        // clones' local x divided by 338.5, truncated toward zero. With no book centered it
        // measures from book index 0 and adds 1. Example: a target 677 units to the right of the
        // base gives 2.
        int targetUniqueID = DataQuestBook.GetByID(bookIndex).GetUniqueID();
        string slotName = BookPrefab.name + targetUniqueID;
        float targetX = BookGridGameObject.transform.Find(slotName).localPosition.x;

        int offset = 0;
        int baseBookIndex = LastBookCenterIndex;
        if (baseBookIndex == -1)
        {
            baseBookIndex = 0;
            offset = 1;
        }

        int baseUniqueID = DataQuestBook.GetByID(baseBookIndex).GetUniqueID();
        slotName = BookPrefab.name + baseUniqueID;
        float baseX = BookGridGameObject.transform.Find(slotName).localPosition.x;

        float distance = (targetX - baseX) / 338.5f;
        return (int)distance + offset;
    }

    // 현재 중앙 퀘스트에서 대상 퀘스트까지 보이는 퀘스트의 칸 수
    private int GetDistanceQuest(int questIndex)
    {
        // Counts visible quests, within the target's book, between the centered quest and the
        // target. Quests after LastQuestCenterIndex up to the target count positive; quests from
        // the target up to just before it count negative. Example: centered 10, target 13, quest
        // 12 hidden, gives 2; target 8 from centered 10, with 8 and 9 visible, gives -2. Equal IDs
        // give 0.
        int bookIndex = DatabaseManager.Instance.GetBookIndexOfQuest(questIndex);
        DataQuestBook book = DataQuestBook.GetByID(bookIndex);
        int distance = 0;

        if (questIndex > LastQuestCenterIndex)
        {
            for (int i = 0; i < book.GetQuestsCount(); i++)
            {
                DataQuest quest = book.GetQuests(i);
                int id = (int)quest.GetID();
                if (id >= LastQuestCenterIndex + 1 && id <= questIndex && IsQuestVisible(id))
                {
                    distance++;
                }
            }
        }
        else if (questIndex < LastQuestCenterIndex)
        {
            for (int i = 0; i < book.GetQuestsCount(); i++)
            {
                DataQuest quest = book.GetQuests(i);
                int id = (int)quest.GetID();
                if (id <= LastQuestCenterIndex - 1 && id >= questIndex && IsQuestVisible(id))
                {
                    distance--;
                }
            }
        }

        return distance;
    }

	public void RefreshUpdateMarkBook(int idx)
	{
		// The book gets a new mark when it is cleared but its own reward is untaken, or otherwise
		// when any of its quests is cleared but its reward is untaken.
		bool bUpdateNewMark = false;

		int iQuestBookIndex = idx;
		bool bIsClearedQuestBook = PlayerPawn.Instance.GetSavedData().CheckToClearBook(iQuestBookIndex);
		bool bIsGotRewardQuestBook = PlayerPawn.Instance.GetSavedData().CheckToGetRewardBook(iQuestBookIndex);
		if (true == bIsClearedQuestBook && false == bIsGotRewardQuestBook)
		{
			bUpdateNewMark = true;
		}
		
		if (!bUpdateNewMark)
		{
			DataQuestBook bookData = DataQuestBook.GetByID(idx);

			for (int iQuest = 0; iQuest < bookData.GetQuestsCount(); iQuest++)
			{
				DataQuest Quest = bookData.GetQuests(iQuest);
				int questIndex = (int)Quest.GetID();

				bIsClearedQuestBook = PlayerPawn.Instance.GetSavedData().CheckQuestClear(questIndex);
				bIsGotRewardQuestBook = PlayerPawn.Instance.GetSavedData().CheckToGetReward(questIndex);
				if (true == bIsClearedQuestBook && false == bIsGotRewardQuestBook)
				{
					bUpdateNewMark = true;
					break;
				}
			}
		}
		
		SetUpdateMarkBook(idx, bUpdateNewMark);
	}
}
