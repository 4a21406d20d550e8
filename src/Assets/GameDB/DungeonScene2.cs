/*
 * Runs the floor-selection carousel for the dungeon picked on the previous screen. InitFloorGrid
 * clears the grid and starts a short delay. When it runs out, Update fills the grid with one panel
 * per floor (with a boss-card variant for boss rush) or with three wanted panels, then scrolls to
 * the remembered floor. A static table of floor indices per difficulty and dungeon holds that
 * remembered floor: it is seeded from saved clear data and advanced after battles. Each frame
 * Update reads which panel UICenterOnChild has centered, moves the selection marker and writes
 * that floor back to CurFloorIndex and the table. Panels are found again by the name "prefab name
 * + floor index".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DungeonScene2 : MonoBehaviour
{
	/// <summary>
	/// Number of monster slots per floor panel: GetFloorMonsterInfo sizes its arrays to this, and
	/// AddPanelToGrid looks up children with the suffixes 1 through 5.
	/// </summary>
	private const int MAX_CARDS_IN_SLOT = 5;

	// 주요 object 이름
	private const string GO_NAME_DUNGEON_MAIN = "Label_Main";					// 던전 이름
	private const string GO_NAME_LARGE_DUNGEON = "Label_DungeonName";			// 특정 던전 난이도별 이름
	private const string GO_NAME_FLOOR_NUMBER = "Label_StageNumber/Label_StageNumber";	// 층수
	private const string GO_NAME_TICKET = "Label_Ticket";						// 티켓 갯수 표시
	/// <summary>
	/// This path and GO_NAME_MONSTER_NAME get a 1-based slot number appended, e.g. "Job Icon/Sprite
	/// (th2)3" for the third slot.
	/// </summary>
	private const string GO_NAME_MONSTER_ICON = "Job Icon/Sprite (th2)";		// 첫번째 몬스터 직업 아이콘 그림
	private const string GO_NAME_MONSTER_NAME = "MonsterName/Label_MonsterName";	// 등장하는 몬스터 이름
	/// <summary>
	/// These three are resolved under a panel clone as "&lt;prefab name&gt;&lt;floor
	/// index&gt;/&lt;path&gt;", so they only work after the panel has been given that name.
	/// </summary>
	private const string GO_NAME_SELECTED = "Image_CardSelected";				// 선택됨 표시 object
	private const string GO_NAME_LOCKED = "Image_DungeonLock";					// 잠김 표시 object
	private const string GO_NAME_CLEAR_MARK = "Ribon_Clear";

	// UI 오브젝트 래퍼런스
	private UIPanel MainPanel;
	public GameObject SlotGridGameObject;
	public GameObject SlotPrefab;
	public GameObject WantedSlotPrefab;
	public GameObject BossPrefab;
	private UIGrid SlotListGrid;
	private UITable SlotListTable;
	private UICenterOnChild SlotCentered;

	/// <summary>
	/// InitFloorGrid copies this into CurInitDelayTime and Update counts it down. Setting it to 0
	/// makes InitFloorGrid build the grid at once instead.
	/// </summary>
	private float MaxInitDelayTime = 0.3f;
	private float CurInitDelayTime = 0;

	/// <summary>
	/// -1 means no panel has been centered yet. Both build methods reset it so that Update treats
	/// the first centered panel as a new selection.
	/// </summary>
	private int LastCenterIndex = -1;
	/// <summary>
	/// The initial -2 never equals a valid table entry, so the first monster build always
	/// auto-scrolls. OnClickGoToDungeon refuses to start when this is -1.
	/// </summary>
	private int CurFloorIndex = -2; // static 층값과 비교후, 다를시 갱신  -2: 캐쉬 비움 -1: 캐쉬만 비움
	private int CurDungeonIndex = 0;
	private int CurDungeonDifficulty = 0;

	/// <summary>
	/// Dungeon and difficulty of the last monster build. If they are unchanged and CurFloorIndex
	/// still matches the table, the rebuild only recenters instead of auto-scrolling.
	/// </summary>
	private int LastDungeounIndex = -1;
	private int LastDungeonDifficulty = -1;

	/// <summary>
	/// Chooses between a plain Recenter and MoveGridToOrigin plus DoAutoScroll at the end of each
	/// build. Both build methods clear it once used.
	/// </summary>
	private bool bNeedAutoScroll = false;

	// static
	// 난이도별 층정보 인덱스를 저장 [5] 난이도,  [1] 던전인덱스 int List container의 index는 던전인덱스
	private class FloorIndexData
	{
		/// <summary>
		/// Filled in dungeon index order by InitStaticFloorIndex, so position i belongs to dungeon
		/// i.
		/// </summary>
		public List<int> FloorIndexListOfDeungen = new List<int>();
	}
	/// <summary>
	/// Null until InitStaticFloorIndex runs; indexed by difficulty. AdvanceStaticFloorIndex and
	/// SetStaticFloorIndex dereference it without a null check, so InitStaticFloorIndex must run
	/// before them.
	/// </summary>
	private static FloorIndexData[] StaticFloorIndexList = null;
	/// <summary>
	/// Last-cleared floor, captured when a battle is started directly. AdvanceStaticFloorIndex
	/// compares it with the saved value to tell whether that battle cleared a new floor.
	/// </summary>
	public static int StaticLastClearFloor = 0;

	/// <summary>
	/// Builds the table once and fills it only while it is empty, so repeated calls add no
	/// duplicates. Each entry is the floor after the last cleared one, clamped to the dungeon's
	/// range. Example: last clear -1 (nothing cleared) gives 0, and 2 gives 3. With FloorCount 5, a
	/// last clear of 4 gives 5, which is clamped to 4.
	/// </summary>
	public static void InitStaticFloorIndex()
	{
		if (StaticFloorIndexList == null)
		{
			StaticFloorIndexList = new FloorIndexData[(int)EDUNGEON_DIFFICULTY.MAX];
			for (int i = 0; i < StaticFloorIndexList.Length; ++i)
				StaticFloorIndexList[i] = new FloorIndexData();
		}
		// Only difficulty 0 is checked because one pass appends to every difficulty's list for
		// each dungeon, so the lists are always filled together.
		if (StaticFloorIndexList[0].FloorIndexListOfDeungen.Count == 0)
		{
			int nDungeonCount = DataDungeon.GetDataCount();
			for (int i = 0; i < nDungeonCount; ++i)
			{
				int nFloorCount = (int)PlayerPawn.Instance.GetSavedData().DungeonClearData[i].FloorCount;			
				for (int j = 0; j < (int)EDUNGEON_DIFFICULTY.MAX; ++j)
				{
					EDUNGEON_DIFFICULTY curDiff = (EDUNGEON_DIFFICULTY)j;

					int nFloorIndex = PlayerPawn.Instance.GetSavedData().DungeonClearData[i].GetLastClearFloor((int)curDiff);
					if (nFloorIndex == -1)
					{
						nFloorIndex = 0;
					}
					else
					{
						++nFloorIndex;
					}
					nFloorIndex = Mathf.Clamp(nFloorIndex, 0, nFloorCount - 1);
					StaticFloorIndexList[j].FloorIndexListOfDeungen.Add(nFloorIndex);
				}
			}
		}
	}

	/// <summary>
	/// Moves the table entry for DungeonScene1's selected dungeon and difficulty to the floor after
	/// the saved last clear. Example: snapshot 2 and saved 3 set the entry to 4, clamped to
	/// FloorCount - 1.
	/// </summary>
	public static void AdvanceStaticFloorIndex()
	{
		int nDungeonIndex = DungeonScene1.SelectedDungeounIndex;
		int nDifficulty = DungeonScene1.SelectedDungeounDifficulty;
		Debug.Log ("lastDungeon : " + nDungeonIndex + " lastDifficulty : " + nDifficulty);
		// A dungeon index beyond the table is ignored rather than indexed.
		if (nDungeonIndex >= StaticFloorIndexList[nDifficulty].FloorIndexListOfDeungen.Count)
			return;

		// 클리어 하는 층이 던전 클리어층이 아니면...
		int nFloorCount = (int)PlayerPawn.Instance.GetSavedData().DungeonClearData[nDungeonIndex].FloorCount;
		int nCurFloorIndex = PlayerPawn.Instance.GetSavedData().DungeonClearData[nDungeonIndex].GetLastClearFloor(nDifficulty);
		// An unchanged last-clear floor means the battle cleared nothing new, so the remembered
		// floor stays where the player left it.
		if (StaticLastClearFloor == nCurFloorIndex)
			return;

		// 다음층 진행.
		++nCurFloorIndex;
		nCurFloorIndex = Mathf.Clamp(nCurFloorIndex, 0, nFloorCount - 1);
		
		StaticFloorIndexList[nDifficulty].FloorIndexListOfDeungen[nDungeonIndex] = nCurFloorIndex;
	}

	/// <summary>
	/// Overwrites one table entry directly. Dungeon indices beyond the table and floors at or above
	/// the dungeon's FloorCount are ignored.
	/// </summary>
	public static void SetStaticFloorIndex(int dungeon, int difficulty, int floor)
	{		
		if (dungeon >= StaticFloorIndexList[difficulty].FloorIndexListOfDeungen.Count)
			return;

		int nFloorCount = (int)PlayerPawn.Instance.GetSavedData().DungeonClearData[dungeon].FloorCount;			
		if ( (int)floor < nFloorCount )
			StaticFloorIndexList[difficulty].FloorIndexListOfDeungen[dungeon] = (int)floor;
	}
	

	/// <summary>
	/// Table entry for the current dungeon and difficulty. The getter returns 0 when the table is
	/// not built or the indices are out of range, and the setter then does nothing.
	/// </summary>
	int StaticFloorIndex
	{
		get 
		{
			int nDungeonIndex = CurDungeonIndex;
			int difficulty = (int)CurDungeonDifficulty;

			if(StaticFloorIndexList != null  && difficulty < StaticFloorIndexList.Length && nDungeonIndex < StaticFloorIndexList[difficulty].FloorIndexListOfDeungen.Count) 
				return StaticFloorIndexList[difficulty].FloorIndexListOfDeungen[nDungeonIndex];
			return 0;
		}

		set
		{
			int nDungeonIndex = CurDungeonIndex;
			int difficulty = (int)CurDungeonDifficulty;
			if(StaticFloorIndexList != null && difficulty < StaticFloorIndexList.Length && nDungeonIndex < StaticFloorIndexList[difficulty].FloorIndexListOfDeungen.Count)
				StaticFloorIndexList[difficulty].FloorIndexListOfDeungen[nDungeonIndex] = value;
		}
	}

	// Use this for initialization
	void Awake ()
	{
	}

	void Start ()
	{
		
	}

	/// <summary>
	/// Finishes the delayed build once the countdown crosses zero. Both build methods zero
	/// CurInitDelayTime, so the build runs once per InitFloorGrid.
	/// </summary>
	void Update ()
	{
		if(CurInitDelayTime > 0)
		{
			CurInitDelayTime -= Time.deltaTime;
			if(CurInitDelayTime <= 0)
			{
				if(SceneManager.Instance.DungeonScene1.DungeonType == EDUNGEON_TYPE.EDT_MONSTER)
					InternalInitFloorGrid();
				else if(SceneManager.Instance.DungeonScene1.DungeonType == EDUNGEON_TYPE.EDT_WANTED)
					InternalInitWantedFloorGrid();
			}
		}
		
		if(SlotCentered != null && SlotCentered.centeredObject != null)
		{
			// Int param 0 is the floor index stored on each panel when it was created.
			int nCenterIndex = SlotCentered.centeredObject.GetComponent<UICommonParam>().GetIntParam(0);
			// Acts only on a change, so the markers are not toggled every frame while the same
			// panel stays centered.
			if(nCenterIndex >= 0 && nCenterIndex != LastCenterIndex)
			{
				if(LastCenterIndex != -1)
					SetSelectFloor(LastCenterIndex, false);
				
				SetSelectFloor(nCenterIndex, true);
				
				CurFloorIndex = nCenterIndex;
				// Writing the table here makes the next build of this dungeon and difficulty open
				// on the same floor.
				StaticFloorIndex = CurFloorIndex;
			}
			
			LastCenterIndex = nCenterIndex;
			
			// The title label is rewritten every frame while a panel is centered. For wanted,
			// dungeon 1 and centered index 2 give the key "STR_GUILD_NAME_ORGANIZATION02_GROUP03".
			if(SceneManager.Instance.DungeonScene1.DungeonType == EDUNGEON_TYPE.EDT_MONSTER)	
			{
				transform.Find(GO_NAME_LARGE_DUNGEON).GetComponent<UILabel>().text = PVEManager.Instance.GetDifficultyFloorString(CurDungeonDifficulty, LastCenterIndex);
			}
			else if(SceneManager.Instance.DungeonScene1.DungeonType == EDUNGEON_TYPE.EDT_WANTED)
			{
				SetLocalizedUILabel(transform.Find(GO_NAME_LARGE_DUNGEON), "STR_GUILD_NAME_ORGANIZATION0" + (CurDungeonIndex+1) + "_GROUP0" + (LastCenterIndex+1));	
			}
		}
		
	}

	/// <summary>
	/// Set by OnApplicationQuit so that OnDisable skips grid clearing and SceneManager access once
	/// quitting has started.
	/// </summary>
	bool isShuttingDown = false;
	void OnApplicationQuit()
	{
		isShuttingDown = true;
	}
	
	// Deactive 될때 호출.
	void OnDisable()
	{
		if (!isShuttingDown)
		{
			ClearGrid();
			
			// Paired with OnEnable, which sets the flag back to false.
			SceneManager.Instance.DungeonScene1.StopPVETheme = true;
		}
	}
	
	// Active 될때 호출
	void OnEnable()
	{
		if(SceneManager.Instance.DungeonScene1.DungeonType == EDUNGEON_TYPE.EDT_MONSTER)
			SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_FLOOR);
		else if(SceneManager.Instance.DungeonScene1.DungeonType == EDUNGEON_TYPE.EDT_WANTED)
			SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_GUILD2);
		
		// The theme plays only if the last location is already Dungeon2. On a first entry from
		// Dungeon1 it is not yet, because the build methods set it to Dungeon2 later.
		if (SceneManager.Instance.LastMenuLocation == EMainMenuLocation.MainMenu_Dungeon2)
			SceneManager.Instance.OnPlayPVETheme();
		Debug.Log ("SceneManager.Instance.LastMenuLocation : " + SceneManager.Instance.LastMenuLocation);
		
		SceneManager.Instance.DungeonScene1.StopPVETheme = false;
	}
	
	// 던전 정보(몬스터 릇)에서 종족명, 직업 아이콘 취합
	private void CollectMonsterRaceInfo(DataRandomMonster mon, HashSet<string> nameSet, int indexOfSlot, ref string jobIcon, ref string firstCardCode)
	{
		// Adds the monster's race name id to the set, so duplicate races across slots count once.
		// Only the monster at index 0 within a slot supplies the icon and card code. If the card
		// lookup fails, nothing is written and the slot keeps the caller's values. Race uid 10
		// uses the bare job icon name; others append rarity+1, e.g. rarity 2 adds "3".
		string strMonCode = mon.GetCardCode();
		CardData cardData = new CardData();
		if(RPGMCombatSystem.FindCardData(strMonCode, cardData))
		{
			DataCardRace dRace = DatabaseManager.Instance.GetDataCardRaceByUID(cardData.Brief.Race);
			nameSet.Add(dRace.GetNameStrID());
		
			// 한마리 가져오기.
			if(indexOfSlot == 0)
			{
				firstCardCode = cardData.Brief.Code;
				
				DataCardJob dJob = DatabaseManager.Instance.GetDataCardJobByUID(cardData.Brief.JobGroup);
				// 평민 직업이라면 아이콘 처리 따로
				bool isObscura = (dRace.GetUniqueID() == 10) ? true : false;
				if(dJob != null)
				{
					if (isObscura)
						jobIcon = dJob.GetJobIconName();
					else 
						jobIcon = string.Format("{0}{1}",dJob.GetJobIconName(), cardData.Brief.Rarity+1);
				}
				else
				{
					Debug.LogWarning("RCF에 카드 없음 (직업) : " + strMonCode);
				}
			}
		}
	}

	/// <summary>
	/// Unrolled over the five slots. Each slot's icon starts as empty so that an empty slot hides
	/// its sprite. A card code stays null when a slot has no monster or its lookup fails, which
	/// AddBossPanelToGrid checks.
	/// </summary>
	private void GetFloorMonsterInfo(uint dataFloorIdx, out List<string> nameList, out string[] jobIcons, out string[] cardCodes)
	{
		nameList = new List<string>();
		HashSet<string> nameSet = new HashSet<string>();
		jobIcons = new string[MAX_CARDS_IN_SLOT];
		cardCodes = new string[MAX_CARDS_IN_SLOT];

		DataDungeonFloor   dDungeonFloor = DataDungeonFloor.GetByID (dataFloorIdx);
		int nSlotIndex = 0;
		jobIcons[nSlotIndex] = string.Empty;
		for(int i=0;i<dDungeonFloor.GetMonsterSlot1Count();++i)
		{
			DataRandomMonster mon = dDungeonFloor.GetMonsterSlot1(i);
			CollectMonsterRaceInfo(mon, nameSet, i, ref jobIcons[nSlotIndex], ref cardCodes[nSlotIndex]);
		}
		++nSlotIndex;
		jobIcons[nSlotIndex] = string.Empty;
		for(int i=0;i<dDungeonFloor.GetMonsterSlot2Count();++i)
		{
			DataRandomMonster mon = dDungeonFloor.GetMonsterSlot2(i);
			CollectMonsterRaceInfo(mon, nameSet, i,ref jobIcons[nSlotIndex], ref cardCodes[nSlotIndex]);
		}
		++nSlotIndex;
		jobIcons[nSlotIndex] = string.Empty;
		for(int i=0;i<dDungeonFloor.GetMonsterSlot3Count();++i)
		{
			DataRandomMonster mon = dDungeonFloor.GetMonsterSlot3(i);
			CollectMonsterRaceInfo(mon, nameSet, i,ref jobIcons[nSlotIndex], ref cardCodes[nSlotIndex]);
		}
		++nSlotIndex;
		jobIcons[nSlotIndex] = string.Empty;
		for(int i=0;i<dDungeonFloor.GetMonsterSlot4Count();++i)
		{
			DataRandomMonster mon = dDungeonFloor.GetMonsterSlot4(i);
			CollectMonsterRaceInfo(mon, nameSet, i,ref jobIcons[nSlotIndex], ref cardCodes[nSlotIndex]);
		}
		++nSlotIndex;
		jobIcons[nSlotIndex] = string.Empty;
		for(int i=0;i<dDungeonFloor.GetMonsterSlot5Count();++i)
		{
			DataRandomMonster mon = dDungeonFloor.GetMonsterSlot5(i);
			CollectMonsterRaceInfo(mon, nameSet, i,ref jobIcons[nSlotIndex], ref cardCodes[nSlotIndex]);
		}
		
		// Names are per floor, not per slot: one localized name per distinct race, in HashSet
		// order. AddPanelToGrid shows name i under label i, so names need not line up with the
		// icons.
		foreach(string nameID in nameSet)
		{
			string raceName = RPGMLocalization.instance.Get(LocalizationConstant.ROOT, nameID);
			nameList.Add(raceName);
		}
	}
	
	
	// 객체 레퍼런스 구하기.
	private void InitUIObjectReference()
	{
		// The grid, table and centering components all come from SlotGridGameObject. BossPrefab is
		// replaced here by the scene child "Card_Boss", whatever was assigned in the inspector.
		SlotListGrid = SlotGridGameObject.GetComponent<UIGrid>();
		SlotListTable = SlotGridGameObject.GetComponent<UITable>();
		SlotCentered = SlotGridGameObject.GetComponent<UICenterOnChild>();
		BossPrefab = transform.Find("Card_Boss").gameObject;
	}
	
	// 그리드 아이템 삭제
	private void ClearGrid()
	{
		// 기존 객체 삭제	
		var children = new List<Transform>();
		// Children are listed first and destroyed afterwards, so the index loop does not depend on
		// whether destruction detaches them from the parent immediately.
		Transform gridTF = SlotListGrid.transform;
		for(int i=0; i<gridTF.childCount;++i)
		{
			Transform child = gridTF.GetChild(i);
			children.Add(child);
		}
		
		foreach(Transform child in children)
		{
			NGUITools.Destroy(child.gameObject);
		}
	}
	
	/// <summary>
	/// Starts a build: blanks both title labels, copies the selected dungeon and difficulty from
	/// DungeonScene1's statics, drops old panels and arms the delay. RefreshGameUserInfo runs at
	/// once, even though the panels appear later.
	/// </summary>
	void InitFloorGrid()
	{		
		Debug.Log ("### InitFloorGrid() : " + SceneManager.Instance.DungeonScene1.DungeonType);
		
		SetLocalizedUILabel(transform.Find(GO_NAME_DUNGEON_MAIN), string.Empty);
		SetLocalizedUILabel(transform.Find(GO_NAME_LARGE_DUNGEON), string.Empty);
		
		// 뷰 활성화는 연출을 위해 딜레이 후에 이루어짐
		CurInitDelayTime = MaxInitDelayTime;
		
		CurDungeonIndex = DungeonScene1.SelectedDungeounIndex;
		CurDungeonDifficulty = (int) DungeonScene1.SelectedDungeounDifficulty;
	
		InitUIObjectReference();
		ClearGrid();
		
		if(MaxInitDelayTime == 0.0f)
		{
			if(SceneManager.Instance.DungeonScene1.DungeonType == EDUNGEON_TYPE.EDT_MONSTER)
				InternalInitFloorGrid();
			else if(SceneManager.Instance.DungeonScene1.DungeonType == EDUNGEON_TYPE.EDT_WANTED)
				InternalInitWantedFloorGrid();
		}
		
		SceneManager.Instance.RefreshGameUserInfo();
	}
	
	// 업데이트 지연 호출.
	void InternalInitFloorGrid()
	{
		
		NGUITools.SetActiveSelf(transform.Find("WantedNotice").gameObject, false);
		
		// A rebuild with the same dungeon, difficulty and floor keeps the current scroll. Any
		// change, including the first build after -2, auto-scrolls to the remembered floor.
		if(LastDungeounIndex == CurDungeonIndex && LastDungeonDifficulty == CurDungeonDifficulty && CurFloorIndex == StaticFloorIndex)
		{
			bNeedAutoScroll = false;
		}
		else
		{	
			bNeedAutoScroll = true;
		}
		LastDungeounIndex = CurDungeonIndex;		
		LastDungeonDifficulty = CurDungeonDifficulty;

		// Menu history gets Dungeon1 → Dungeon2 only on the move from Dungeon1. Rebuilds that
		// happen while already on Dungeon2 push nothing.
		if (SceneManager.Instance.LastMenuLocation == EMainMenuLocation.MainMenu_Dungeon1)
		{
			SceneManager.Instance.PushMenuLocation(EMainMenuLocation.MainMenu_Dungeon1, EMainMenuLocation.MainMenu_Dungeon2);
		}
		SceneManager.Instance.LastMenuLocation = EMainMenuLocation.MainMenu_Dungeon2;

		// Zeroing the countdown stops Update from starting this build again.
		CurInitDelayTime = 0;
		LastCenterIndex = -1;

		SetLocalizedUILabel(transform.Find(GO_NAME_DUNGEON_MAIN), PVEManager.Instance.GetDungeonNameTag(CurDungeonIndex));
		SetLocalizedUILabel(transform.Find(GO_NAME_LARGE_DUNGEON), PVEManager.Instance.GetDungeonDifficultyTag((EDUNGEON_DIFFICULTY)CurDungeonDifficulty));

		DataDungeon dDungeon = DataDungeon.GetByID((uint) CurDungeonIndex);
		DataDungeonLevel dDungeonLevel = DatabaseManager.Instance.GetDungeonLevel((int) CurDungeonIndex, (int)(EDUNGEON_DIFFICULTY)CurDungeonDifficulty);

		for (int i=0;i<dDungeonLevel.GetFloorsCount();++i)
		{
			DataDungeonFloor   dDungeonFloor = dDungeonLevel.GetFloors(i);
		
			List<string> monsterNames;
			string[] jobIcons;
			string[] cardCodes;
			GetFloorMonsterInfo(dDungeonFloor.GetID(), out monsterNames, out jobIcons, out cardCodes);

			// Pads the distinct race names to five entries, because AddPanelToGrid reads indices 0
			// to 4. Example: two races become [a, b, "", "", ""].
			for (int j=0;j<MAX_CARDS_IN_SLOT;++j)
			{
				if(j >= monsterNames.Count)
					monsterNames.Add(string.Empty);
			}

			// Panels are created with the clear mark on. The second loop below applies the saved
			// clear state after Reposition.
			bool bClear = true;
			bool bOpen = PlayerPawn.Instance.IsUnlockedDungeonFloor(CurDungeonIndex, (int)(EDUNGEON_DIFFICULTY)CurDungeonDifficulty, i);

			if((EDUNGEON_DIFFICULTY)CurDungeonDifficulty == EDUNGEON_DIFFICULTY.BOSSRUSH)
				AddBossPanelToGrid(i, cardCodes, dDungeonFloor.GetTicket(), bClear, bOpen);
			else
				AddPanelToGrid(i, (DatabaseManager.Instance.IsDifficultyLimit((int)(EDUNGEON_DIFFICULTY)CurDungeonDifficulty)) ? dDungeon.GetLimitBG2() : dDungeon.GetFloorBG(), monsterNames, jobIcons, dDungeonFloor.GetTicket(), bClear, bOpen);
		}

		// Layout must run before Recenter or the scroll, since both rely on the panels' positions.
		SlotListTable.Reposition();

		

		// 클리어 표시.
		for (int i=0;i<dDungeonLevel.GetFloorsCount();++i)
		{
			bool bClear = PlayerPawn.Instance.IsClearDungeonFloor(CurDungeonIndex, (int)(EDUNGEON_DIFFICULTY)CurDungeonDifficulty, i);
			SetClearDungeon(i, bClear);
			// AddBossPanelToGrid turns every boss panel's marker on, so all are turned off here
			// and Update selects whichever panel gets centered.
			if((EDUNGEON_DIFFICULTY)CurDungeonDifficulty == EDUNGEON_DIFFICULTY.BOSSRUSH)
				SetSelectFloor(i, false);
		}
		
		if (!bNeedAutoScroll)
		{
			SlotCentered.Recenter ();
		}
		else
		{
			bNeedAutoScroll = false;
			
			// 자동 이동 처리
			MoveGridToOrigin();
			
			// A negative count scrolls forward by whole panels. Example: floor 3 gives -3, i.e. a
			// single jump of 3 × 419.5 = 1258.5 units (279.0004 per floor for boss rush).
			float AmountToMove = -StaticFloorIndex;
			StartCoroutine(DoAutoScroll(AmountToMove, 0, 0));
		}
	}
	
	void InternalInitWantedFloorGrid()
	{		
		// Wanted mode always shows three fixed panels, indexed 0 to 2, instead of the dungeon's
		// floors.
		NGUITools.SetActiveSelf(transform.Find("WantedNotice").gameObject, true);
		
		LastDungeounIndex = CurDungeonIndex;
		
		if (SceneManager.Instance.LastMenuLocation == EMainMenuLocation.MainMenu_Dungeon1)
		{
			SceneManager.Instance.PushMenuLocation(EMainMenuLocation.MainMenu_Dungeon1, EMainMenuLocation.MainMenu_Dungeon2);
		}
		SceneManager.Instance.LastMenuLocation = EMainMenuLocation.MainMenu_Dungeon2;
		
		CurInitDelayTime = 0;
		LastCenterIndex = -1;
		
		SetLocalizedUILabel(transform.Find(GO_NAME_DUNGEON_MAIN), "STR_GUILD_NAME_ORGANIZATION0" + (CurDungeonIndex+1));
		
		// Each coroutine adds its panel before its first yield, so all three exist when Reposition
		// runs below. The portrait, quest text, clear mark, floor param and clone name are filled
		// in only after the atlas loads. Until then Update and SetSelectFloor cannot find the
		// panel by name.
		for(int i=0; i<3; ++i)
		{
			StartCoroutine(AddWantedPanelToGrid(i));
		}
			
		SlotListTable.Reposition();
		if (!bNeedAutoScroll)
		{
			SlotCentered.Recenter();	// 중앙 카드가 클릭이 되버려서 약간 이동
		}
		else
		{
			bNeedAutoScroll = false;
			
			// 자동 이동 처리
			MoveGridToOrigin();
			
			float AmountToMove = -StaticFloorIndex;
			StartCoroutine(DoAutoScroll(AmountToMove, 0, 0));
			
		}
	}
	
	/// <summary>
	/// An empty key clears the label instead of being looked up.
	/// </summary>
	void SetLocalizedUILabel(Transform trans, string stringKey)
	{
		if(!string.IsNullOrEmpty(stringKey))
			trans.GetComponent<UILabel>().text = RPGMLocalization.instance.Get (LocalizationConstant.ROOT, stringKey);
		else
			trans.GetComponent<UILabel>().text = string.Empty;
	}

	/// <summary>
	/// Writes the floor's values into the SlotPrefab template itself and then clones it, so each
	/// clone carries them. The template keeps the values of the last floor added.
	/// </summary>
	void AddPanelToGrid(int index, string inImageName, List<string> inMonsterNameList, string[] jobIcons, int nTicket, bool bClear, bool bUnlocked)
	{
		//씬 값 설정.
		SetLocalizedUILabel(SlotPrefab.transform.Find(GO_NAME_FLOOR_NUMBER), (index + 1).ToString());
		string strTicketValue = string.Empty;
		// The ticket cost is shown only on unlocked floors that cost at least one ticket.
		if(bUnlocked && nTicket > 0)
		{
			strTicketValue = string.Format(RPGMLocalization.instance.Get(LocalizationConstant.ROOT, "STR_MSG_REQUIRE_TICKET_NUMBER"), nTicket);
			SlotPrefab.transform.Find(GO_NAME_TICKET).gameObject.SetActive(true);
			SlotPrefab.transform.Find(GO_NAME_TICKET).GetComponent<UILabel>().text = strTicketValue;
		}
		else
		{
			SlotPrefab.transform.Find(GO_NAME_TICKET).gameObject.SetActive(false);
		}
		
		for(int i=0; i<MAX_CARDS_IN_SLOT; ++i)
		{
			string CardIndex = (i+1).ToString();
			
			UISprite jobSprite = SlotPrefab.transform.Find(GO_NAME_MONSTER_ICON + CardIndex).GetComponent<UISprite>();
			jobSprite.enabled = true;
			if(!string.IsNullOrEmpty(jobIcons[i]))
			{
				jobSprite.spriteName = jobIcons[i];
			}
			else
			{
				jobSprite.enabled = false;
			}
		
			SetLocalizedUILabel(SlotPrefab.transform.Find(GO_NAME_MONSTER_NAME + CardIndex), inMonsterNameList[i]);
		}
		
		GameObject newObj = NGUITools.AddChild(SlotListGrid.gameObject, SlotPrefab);
		newObj.GetComponent<UICommonParam>().SetIntParam(0, index);					// 층 인덱스 값 존재
		newObj.GetComponent<UICommonParam>().SetIntParam(1, nTicket);					// 필요 티켓
		// This name is what SetSelectFloor, SetLockDungeon and SetClearDungeon search for.
		newObj.name = SlotPrefab.name + index.ToString();

		// 던전 배경
		bool bDungeonLimit = DatabaseManager.Instance.IsDifficultyLimit((int)(EDUNGEON_DIFFICULTY)CurDungeonDifficulty);
		if(bDungeonLimit)
		{
			DataDungeon data = DataDungeon.GetByID((uint) CurDungeonIndex);
			// The limit tint is stored as 0–255 channels, e.g. 128 becomes about 0.502.
			newObj.transform.Find("Image_Stage").GetComponent<UISprite>().color = new Color(data.GetLimitBG_R()/255f, data.GetLimitBG_G()/255f, data.GetLimitBG_B()/255f, data.GetLimitBG_A()/255f);
		}
		newObj.transform.Find("Image_Stage").GetComponent<UISprite>().spriteName = inImageName;

		SetSelectFloor(index, false);
		// 잠김 표시 on/off
		SetLockDungeon(index, !bUnlocked);
		// 클리어 완료 표시 on/off
		SetClearDungeon(index, bClear);
	}
	
	/// <summary>
	/// Unlike AddPanelToGrid, the ticket cost is shown whether or not the floor is unlocked.
	/// </summary>
	void AddBossPanelToGrid(int index, string[] monCardCodes, int nTicket, bool bClear, bool bUnlocked)
	{
		//씬 값 설정.
		if(nTicket > 0)
		{
			string strTicketValue = string.Format(RPGMLocalization.instance.Get(LocalizationConstant.ROOT, "STR_MSG_REQUIRE_TICKET_NUMBER"), nTicket);
			BossPrefab.transform.Find(GO_NAME_TICKET).gameObject.SetActive(true);
			BossPrefab.transform.Find(GO_NAME_TICKET).GetComponent<UILabel>().text = strTicketValue;
		}
		else
		{
			BossPrefab.transform.Find(GO_NAME_TICKET).gameObject.SetActive(false);
		}

		GameObject newObj = NGUITools.AddChild(SlotListGrid.gameObject, BossPrefab);
		newObj.GetComponent<UICommonParam>().SetIntParam(0, index);					// 층 인덱스 값 존재
		newObj.GetComponent<UICommonParam>().SetIntParam(1, nTicket);					// 필요 티켓
		// Boss panels get SlotPrefab's name, not BossPrefab's, so the shared lookups that build
		// paths from SlotPrefab.name find them.
		newObj.name = SlotPrefab.name + index.ToString();


		// Null when the first monster slot was empty or its card lookup failed. The boss image and
		// name are then left as in the template.
		if(monCardCodes[0] != null)
		{
			string monName = string.Empty;
			CardData cardData = new CardData();
			if(RPGMCombatSystem.FindCardData(monCardCodes[0], cardData))
			{
				monName = RPGMLocalization.instance.Get(LocalizationConstant.CARD, "STR_" +  monCardCodes[0]);
			}
			
			// The first four characters of the card code are the sprite name in this dungeon's
			// boss-rush atlas.
			string cardCode = monCardCodes[0].Substring(0,4);		

			newObj.transform.Find("Image_Boss").GetComponent<UISprite>().atlas = UITextureManager.Instance.GetBossRushDungeonAtlas(CurDungeonIndex);
			newObj.transform.Find("Image_Boss").GetComponent<UISprite>().spriteName = cardCode;
			newObj.transform.Find("MonsterName/Label_MonsterName1").GetComponent<UILabel>().text = monName;
		}
		SetSelectFloor(index, true);
		// 잠김 표시 on/off
		SetLockDungeon(index, !bUnlocked);
		// 클리어 완료 표시 on/off
		SetClearDungeon(index, bClear);
	}

	/// <summary>
	/// Fills one wanted panel for group index. It has to run as a coroutine because the portrait
	/// atlas is loaded asynchronously.
	/// </summary>
	IEnumerator AddWantedPanelToGrid(int index)
	{
		GameObject newObj = NGUITools.AddChild(SlotListGrid.gameObject, WantedSlotPrefab);
		
		UILabel name = newObj.transform.Find("Label_StageName").gameObject.GetComponent<UILabel>();
		name.text = RPGMLocalization.instance.Get (LocalizationConstant.ROOT, "STR_GUILD_NAME_ORGANIZATION0" + (CurDungeonIndex+1) + "_GROUP0" + (index+1));
		
		for(int i=0; i<5; ++i)
		{
			UISprite sp = (newObj.transform.Find(GO_NAME_MONSTER_ICON+(i+1)).gameObject).GetComponent<UISprite>();
			sp.spriteName = WantedData.GetWantedDungeonFloorLineUp(CurDungeonIndex, index, i);
		}
		
		UISprite emblem = (newObj.transform.Find("Image_Emblem")).gameObject.GetComponent<UISprite>();
		// Built from the dungeon index, e.g. index 0 gives "emblem01".
		emblem.spriteName = "emblem0"+(CurDungeonIndex+1);
		emblem.MakePixelPerfect();


		// 카드 아틀라스 포인트 처리 추가
		string dungeonCard = WantedData.GetWantedDungeonFloorLineUpName(CurDungeonIndex, index, 0);
		UISprite image = (newObj.transform.Find("Image_Portrait")).gameObject.GetComponent<UISprite>();
		// Waits for the atlas to load before assigning it, so the portrait never points at an
		// unloaded atlas.
		yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas (dungeonCard));
		image.atlas = UITextureManager.Instance.GetCardAtlas(dungeonCard);
		

		
		// 하단 텍스트
		DataQuest dq = DatabaseManager.Instance.GetDataQuesstByWantedIndex(WantedData.GetDungeonQuestIndex(CurDungeonIndex)); // 던전 인덱스로 퀘스트 텍스트 가져오기
		UILabel qtitle = (newObj.transform.Find("Label_Special")).gameObject.GetComponent<UILabel>();
		qtitle.text = RPGMLocalization.instance.Get(LocalizationConstant.QUEST, dq.GetOBJ1TEXT());
	
		// 클리어 마크
		int clear = WantedData.GetWantedDungeonFloorClearInfo(CurDungeonIndex, index);
		
		// Any positive clear count shows the clear ribbon.
		if(clear > 0)
		{				
			NGUITools.SetActiveSelf((newObj.transform.Find(GO_NAME_CLEAR_MARK)).gameObject, true);
		}
		else
		{
			NGUITools.SetActiveSelf((newObj.transform.Find(GO_NAME_CLEAR_MARK)).gameObject, false);
		}
		
		newObj.GetComponent<UICommonParam>().SetIntParam(0, index);					// 층 인덱스 값 존재
		newObj.name = WantedSlotPrefab.name + index.ToString();
		
		SetSelectFloor(index, false);
	}

	/// <summary>
	/// Builds the marker path from the template that matches the current dungeon type. A panel that
	/// does not exist yet is skipped, which covers wanted panels still loading.
	/// </summary>
	public void SetSelectFloor(int idx, bool bSel)
	{
		string strCaseClosed = string.Empty;
		
		if(SceneManager.Instance.DungeonScene1.DungeonType == EDUNGEON_TYPE.EDT_MONSTER)
		{
			strCaseClosed = SlotPrefab.name + idx.ToString() + "/" + GO_NAME_SELECTED;
		}
		else if(SceneManager.Instance.DungeonScene1.DungeonType == EDUNGEON_TYPE.EDT_WANTED)
		{
			strCaseClosed = WantedSlotPrefab.name + idx.ToString() + "/" + GO_NAME_SELECTED;
		}
		
		if(SlotGridGameObject.transform.Find(strCaseClosed) != null)
			NGUITools.SetActiveSelf(SlotGridGameObject.transform.Find(strCaseClosed).gameObject, bSel);
	}
	
	// 잠김 표시 on/off
	void SetLockDungeon(int idx, bool bLock)
	{
		// Has no null check: the panel must already exist under the SlotPrefab-based name.
		string strCaseClosed = SlotPrefab.name + idx.ToString() + "/" + GO_NAME_LOCKED;
		NGUITools.SetActiveSelf(SlotGridGameObject.transform.Find(strCaseClosed).gameObject, bLock);
	}

	// 클리어 완료 표시 on/off
	void SetClearDungeon(int idx, bool bClear)
	{
		// Same as SetLockDungeon: the Find result is used directly.
		string strCaseClosed = SlotPrefab.name + idx.ToString() + "/" + GO_NAME_CLEAR_MARK;
		NGUITools.SetActiveSelf(SlotGridGameObject.transform.Find(strCaseClosed).gameObject, bClear);
	}
	
	// 버튼 활성화
	public void SetGoToDungeonButton(bool bSet)
	{
	}

	void OnClickDungeon(GameObject go)
	{
		// Clicking another panel scrolls it to the centre; clicking the one already centred enters
		// it. Example: centred 1 and clicked 3 give -2, i.e. 839 units tweened over 0.25 s.
		int nDungeonIndex = go.GetComponent<UICommonParam>().GetIntParam(0);
		
		if(nDungeonIndex != CurFloorIndex)
		{
			float AmountToMove = CurFloorIndex - nDungeonIndex;
			StartCoroutine(DoAutoScroll(AmountToMove, 0, 0.25f));
		}
		else
		{
			if(SceneManager.Instance.DungeonScene1.DungeonType == EDUNGEON_TYPE.EDT_MONSTER)
				OnClickGoToDungeon();
			else if(SceneManager.Instance.DungeonScene1.DungeonType == EDUNGEON_TYPE.EDT_WANTED)
				OnClickGoToWantedDungeon();
		}
	}
	
	/// <summary>
	/// Puts the panel at a fixed horizontal position (a different one for boss rush) before
	/// DoAutoScroll moves from there in whole-panel steps. Only x is corrected.
	/// </summary>
	void MoveGridToOrigin()
	{
		Vector3 amount;
		if((EDUNGEON_DIFFICULTY)CurDungeonDifficulty == EDUNGEON_DIFFICULTY.BOSSRUSH)
			amount = new Vector3(-139.4998f, 0, 0) - transform.Find("Panel_StageSelect").localPosition;
		else
			amount = new Vector3(-199.9998f, 0, 0) - transform.Find("Panel_StageSelect").localPosition;
		amount.y = 0;
		amount.z = 0;
		transform.Find("Panel_StageSelect").GetComponent<UIDraggablePanel>().MoveRelative(amount);
		transform.Find("Panel_StageSelect/UIGrid").GetComponent<UICenterOnChild>().Recenter();
	}
		
	/// <summary>
	/// Scrolls by moveAmount panel widths. An optional waitT delays the start; a tweenT of 0 moves
	/// in one jump.
	/// </summary>
	IEnumerator DoAutoScroll(float moveAmount, float waitT, float tweenT)
	{
		// 대기
		if(waitT > 0.0f)
			yield return new WaitForSeconds(waitT);

		// The spring is disabled during the manual move so it does not pull the panel back, then
		// enabled again afterwards.
		SpringPanel spring = transform.Find("Panel_StageSelect").GetComponent<SpringPanel>();
		if( null != spring)
			spring.enabled = false;
		
		float fDir = 1.0f;
		float deltaX = ((EDUNGEON_DIFFICULTY)CurDungeonDifficulty == EDUNGEON_DIFFICULTY.BOSSRUSH ? 279.0004f : 419.5f) * moveAmount;		// 코드에서 직접 넣어줌.
		if(deltaX < 0)
			fDir = -1.0f;
		deltaX = Mathf.Abs(deltaX);
		
		// Each frame moves deltaX·dt/tweenT until the total reaches deltaX. Example: 839 units
		// over 0.25 s at dt 0.016 is about 53.7 per frame, roughly 16 frames. The last step can
		// overshoot slightly, and the final Recenter absorbs it. A moveAmount of 0 skips the loop.
		float current = deltaX;
		if(tweenT > 0.0f)
		{
			while(current > 0.0f)
			{
				// 눈에 실제 보이는 한프레임사이에 이동거리를 보여줌.
				yield return new WaitForEndOfFrame();
				float t = deltaX * Time.deltaTime / tweenT;
				current -= t;
				
				Vector3 delta = new Vector3(t*fDir, 0, 0);
				transform.Find("Panel_StageSelect").GetComponent<UIDraggablePanel>().MoveRelative(delta);
			}
		}
		else
		{
			Vector3 delta = new Vector3(deltaX*fDir, 0, 0);
			transform.Find("Panel_StageSelect").GetComponent<UIDraggablePanel>().MoveRelative(delta);
		}

		if( null != spring)
			spring.enabled = true;
		
		transform.Find("Panel_StageSelect/UIGrid").GetComponent<UICenterOnChild>().Recenter();		
	}

	/// <summary>
	/// Writes through StaticFloorIndex, so it has an effect only when the table is built and the
	/// current dungeon and difficulty are in range.
	/// </summary>
	public void Init_TUT_03()
	{
		StaticFloorIndex = 0;
	}

	public void Init_TUT_21()
	{
		StaticFloorIndex = 1;
	}

	/// <summary>
	/// Forces CurDungeonDifficulty to 4, then runs the normal entry checks for the current dungeon
	/// and floor.
	/// </summary>
	public void Test001()
	{
		CurDungeonDifficulty = 4;
		OnClickGoToDungeon();

	}
	
	/// <summary>
	/// Checks that a floor is selected and unlocked and that the deck can battle. Ticket floors
	/// store the choice with PVEManager and open the ticket popup instead of starting.
	/// </summary>
	public void OnClickGoToDungeon()
	{
		if (CurFloorIndex == -1)	// -1은 층을 선택 못한다.
			return;
		// 잠겨있으면 선택 못한다.
		if(!PlayerPawn.Instance.IsUnlockedDungeonFloor(CurDungeonIndex, CurDungeonDifficulty, CurFloorIndex))
			return;
		
		// 덱이 이상하면 입장할 수 없음.
		if (!(PlayerPawn.Instance.GetPlayDeck().IsAbleToPVEBattle()))
		{
			PopupManager.Instance.PushPopupDialogLocalized ("STR_POPUP_MSG_BATTLE_ERROR_CHECK_DECK", "STR_POPUP_TITL_CONFIRM", PopupUIManager.eStyle.ONE_OPTION);
			return;
		}
			
		
		DataDungeonLevel dDungeonLevel = DatabaseManager.Instance.GetDungeonLevel((int) CurDungeonIndex, CurDungeonDifficulty);
		DataDungeonFloor   dDungeonFloor = dDungeonLevel.GetFloors(CurFloorIndex);
		
		// 티켓 소비가 있는 경우에 팝업 보이기
		if (dDungeonFloor.GetTicket() > 0 && PopupScene.Instance != null)
		{
			string floorName = PVEManager.Instance.GetDungeonDifficultyFloorString(CurDungeonIndex, CurDungeonDifficulty, CurFloorIndex);
			PVEManager.Instance.SetPlayDungeon(CurDungeonIndex, CurDungeonDifficulty, CurFloorIndex);		
			PopupScene.Instance.ShowTicketPopup(floorName, dDungeonFloor.GetTicket());			
			return;
		}
		else
		{
			// The button is disabled before the start attempt and enabled again if
			// StartFirstBattle reports failure.
			SetGoToDungeonButton(false);
			
			// 층 입장 시작.
			if (!PlayerPawn.Instance.StartFirstBattle(CurDungeonIndex, CurDungeonDifficulty, CurFloorIndex, 0, 0))
				SetGoToDungeonButton(true);
		}
		
		// The ticket branch returns before this point, so the snapshot used by
		// AdvanceStaticFloorIndex is taken only on the direct-start path.
		StaticLastClearFloor = PlayerPawn.Instance.GetSavedData().DungeonClearData[CurDungeonIndex].GetLastClearFloor(CurDungeonDifficulty);
		
	}
	
	/// <summary>
	/// Wanted entry checks only the selection and the deck: there is no unlock or ticket check
	/// here.
	/// </summary>
	private void OnClickGoToWantedDungeon()
	{
		if (CurFloorIndex == -1)	// -1은 층을 선택 못한다.
			return;
		
		// 덱이 이상하면 입장할 수 없음.
		if (!(PlayerPawn.Instance.GetPlayDeck().IsAbleToPVEBattle()))
		{
			PopupManager.Instance.PushPopupDialogLocalized ("STR_POPUP_MSG_BATTLE_ERROR_CHECK_DECK", "STR_POPUP_TITL_CONFIRM", PopupUIManager.eStyle.ONE_OPTION);
			return;
		}
			
		SetGoToDungeonButton(false);
		// 층 입장 시작.
		if (!PlayerPawn.Instance.StartFirstBattleWanted(CurDungeonIndex, CurFloorIndex))
			SetGoToDungeonButton(true);
	}
	
	
	private void OnClickCancel()
	{
		
	}
}
