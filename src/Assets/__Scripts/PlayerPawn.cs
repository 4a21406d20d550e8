/*
 * Keeps the signed-in player's client-side state in one singleton MonoBehaviour that survives
 * scene loads: currency, league values, options, owned cards, decks, special-card stacks, dungeon
 * progress and shop purchase counts. Network handlers write into it through setters and the
 * Process/Set/Add methods, while deck and result scenes read it. Those scenes snapshot a deck into
 * DeckOrigin before editing and restore it later with the Revert methods. Normal mode and limited
 * PvE each have their own deck and card lists, and most lookups pick one by
 * SceneManager.GameModeType. Card browsing keeps four bit-mask filters that the SortCardView
 * methods toggle and SortCardList applies after ordering cards with CompareCard. Awake must run
 * first, because it creates the lists and fills the Global sort constants the filters read.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class PlayerPawn : MonoBehaviour
{
    /// <summary>
    /// Slot count of one deck. Every per-slot loop below runs to this bound, so
    /// stPlayerDeck.SlotCards must have at least this many entries.
    /// </summary>
    public const int MAX_CARDS_IN_DECK = 8;
    public const int MAX_MATCH_HISTORY_DECK = 10;
    const int MAX_INVEN_EXPANSION = 7;
    /// <summary>
    /// DEFAULT_INVEN_SIZE and CARDS_PER_EXPANSION drive SetInventoryMax: a capacity of 25 means
    /// zero expansions, and each further 25 cards adds one.
    /// </summary>
    const int DEFAULT_INVEN_SIZE = 25;
    const int CARDS_PER_EXPANSION = 25;

    int		AccountBindType;		// 어카운트의 BindType : 0 - 미등록, 1 - 페북, 2 - 구글
    int		UserId;					// PlayerData DB, UniqueId(실제 서버에서 할당 받은 유저 아이디)
    string	NickName;				// PlayerData DB, 유저 닉네임
    long	Gold;					// RESOURCE DB, 유저 소지 보유량
    long	Rune;					// RESOURCE DB, 유저 소지 보유량
    /// <summary>
    /// Reentrancy guard for the SortCardView methods. It is set before SortCardList and cleared
    /// after it, and any call that arrives while it is true returns -1 without changing a filter.
    /// </summary>
    bool	bSorting;				// 카드소팅 진행중

    int Rating;
    int LeagueGrade;
    int LeagueNumber;
    int LeagueFlag;
    bool IsRecvPVPResult;
    int WinCount;

    public bool IsGetReward { get; set; }

    /// <summary>
    /// Option values are kept in one struct. Because GameOption is a field and not a property, the
    /// OPT_ setters change it in place rather than a copy.
    /// </summary>
    struct stGameOption
    {
        public bool MainTheme;
        public bool EffectAudio;
        public EINVITE_OPTION Chatting;
        public EINVITE_OPTION Challenge;
        public EFRAME_OPTION Frame;
    }
	
    stGameOption GameOption;

    static PlayerPawn _instance = null;
    public static string ChatChannel  { get; set; }
    public static bool bFirstPurchase = false;
    public static bool bDungeonNotice4 = false;
    public static bool bShopNotice3 = false;
    public static bool bDeckNotice3 = false;
    public static bool bRewardItemTrashNotice = false;

    /// <summary>
    /// Per-dungeon and per-quest progress, indexed by position in the data tables. The Clear, Set
    /// and IsClear methods below index straight into its arrays.
    /// </summary>
    SavedPlayerData SaveData;
    public bool bLastBattlePlayerWin = true;
    /// <summary>
    /// Read by SaveDeckOriginAtResultScene to choose the follow-up battle, and by
    /// StartFirstBattle_Sub to choose retry or open. StartFirstBattle_Sub resets it to None after
    /// sending.
    /// </summary>
    public eBattleTry_Type BattleTryType = eBattleTry_Type.None;
    /// <summary>
    /// Attempt counter for the current floor. StartFirstBattle and StartFirstBattleWanted reset it
    /// to 1, and RetryBattle lets it rise to 3.
    /// </summary>
    public int BattleTryCount = 0;
    /// <summary>
    /// Normal-mode decks. AddPlayerDeck adds a twin of each deck to LimitedModeDeckList in the same
    /// order, so an index found in DeckList is also used to read the limited list.
    /// </summary>
    List<stPlayerDeck> DeckList;
    /// <summary>
    /// Snapshot of the play deck's slots and disposition, taken when the deck editor opens;
    /// RevertOriginDeckAt copies it back. DeckOriginResultScene plays the same role for the result
    /// scene.
    /// </summary>
    stDeckOrigin DeckOrigin;
    stDeckOrigin DeckOriginResultScene;

    List<stPlayerDeck> LimitedModeDeckList;

    /// <summary>
    /// PlayDeckId is the active deck. The two saved ids record which deck each snapshot came from,
    /// so the Revert methods can switch back to that deck before restoring it.
    /// </summary>
    int PlayDeckId;
    int SavedPlayDeckId = 0;
    int SavedPlayDeckId_ResultScene = 0;
    int LastBattleDeckId;

    List<PlayerCard> OwnedCardList;
    List<PlayerCard> LimitedModeCardList;
    /// <summary>
    /// Inventory counters. ModifyCardCount keeps them in step on each add or removal, and
    /// UpdateCardCount rebuilds them. NormalCardCount_Error is an extra amount that only
    /// UpdateCardCount folds into the normal count.
    /// </summary>
    int NormalCardCount;
    int NormalCardCount_Error;
    int NormalCardCountMax;
    int JokerCardCount;
    int JokerCardCountMax;
    int CardPackCount;
    int CardPackCountMax;
    int InvenExpansionCount;
    int InventoryExpansionMax;

    int NormalTicketCount;
    int PremiumTicketCount;

    /// <summary>
    /// Special-card stacks, each an nType with a count. Each stack also appears in OwnedCardList as
    /// one pseudo-card whose unique ID equals nType; see UpdateOwnedSpecialCard.
    /// </summary>
    List<stJokerCard> JokerCardList;
    List<stJokerCard> CardPackList;

    /// <summary>
    /// Remaining boost durations in seconds, counted down by Update. CashItemUdpateTime counts up
    /// and pushes these values to the UI once it passes 60.
    /// </summary>
    float ExpX2ExpiryDate;
    float GoldX2ExpiryDate;
    float TimeX2ExpiryDate;
    float CashItemUdpateTime;
    long ServerDateTick;

    public float SystemUpdateTime = 0f;

    bool LimitedPvEOpen;
    int NormalMaxDungeonId;
    int BossRushMaxDungeonId;
    bool LimitedDungeonOpen;
    int OpenWeek;

    List<PlayerCard> ForSellCardList;
    List<PlayerCard> CardTradeList;

    /// <summary>
    /// Bit masks of the active card-view filters, built from the Global.CARDSORT values. An ALL
    /// value means no filter on that axis, and a nonzero ETCSortValue switches the view to special
    /// cards only.
    /// </summary>
    int RaceSortValue;
    int RaritySortValue;
    int JobGroupSortValue;
    int ETCSortValue;

    /// <summary>
    /// Replaced wholesale by SetLevelUpSoltList and handed out by reference through
    /// GetLevelUpSoltList.
    /// </summary>
    List<Protocol.CardBrief> LevelUpSlotList = new List<Protocol.CardBrief>();

    ESCENE_STATUS BeforeScene;
    ESCENE_STATUS CurrentScene;
    int PVPBackLoadIndex;
    stPVPReward PVPRewardData;
    int RecommenedCount;
    bool bCompletedReviewEvent = false;

    List<int> OneTimeItemList;

    /// <summary>
    /// Purchase counts per shop id. Card-type items and other items are kept in separate maps, and
    /// a missing key reads as zero.
    /// </summary>
    Dictionary<int, int> mapShopId2ItemPurchaseCount = new Dictionary<int, int>();
    Dictionary<int, int> mapShopId2CardPurchaseCount = new Dictionary<int, int>();

    /// <summary>
    /// Written only by UpdateRecommendedItem; both are -1 when no purchasable entry exists.
    /// </summary>
    public int recommendedItemType { get; private set; }
    public int recommendedItemShopId { get; private set; }

    /// <summary>
    /// Builds the default state: empty lists, the main-menu scene, options off with the EFOPTION_30
    /// frame option, and the Global sort and timing constants. DontDestroyOnLoad keeps this object
    /// and its data alive across scene loads.
    /// </summary>
    public void Awake()
    {
        DontDestroyOnLoad(gameObject);

		AccountBindType			= 0;
        UserId					= -1;
        NickName				= string.Empty;
        Gold					= 0L;
        MyRune					= 0L;
        bSorting				= false;

        SaveData = new SavedPlayerData();
        DeckList = new List<stPlayerDeck>();
        LimitedModeDeckList = new List<stPlayerDeck>();
        PlayDeckId = 0;

        OwnedCardList = new List<PlayerCard>();
        LimitedModeCardList = new List<PlayerCard>();
        ForSellCardList = new List<PlayerCard>();
        CardTradeList = new List<PlayerCard>();
        JokerCardList = new List<stJokerCard>();
        CardPackList = new List<stJokerCard>();

        OneTimeItemList = new List<int>();

        DeckOrigin = new stDeckOrigin(true);
        DeckOriginResultScene = new stDeckOrigin(true);

        CurrentScene = ESCENE_STATUS.ESS_MAINMENU;
        BeforeScene = CurrentScene;

        Rating = 0;
        LeagueGrade = 0;
        LeagueNumber = 0;
        LeagueFlag = 0;
        IsRecvPVPResult = false;
        WinCount = 0;

        GameOption.MainTheme = false;
        GameOption.EffectAudio = false;
        GameOption.Chatting = EINVITE_OPTION.EIOPTION_OFF;
        GameOption.Challenge = EINVITE_OPTION.EIOPTION_OFF;
        GameOption.Frame = EFRAME_OPTION.EFOPTION_30;

        Global.MAX_CARDLEVEL = MAX_MATCH_HISTORY_DECK; // 최대 카드레벨
        Global.MAX_SKILLLEVEL = 3; // 최대 스킬레벨

        // Each filter bit is a distinct power of 16, so several can be OR-ed into one mask. Light
        // is the OR of the first three race bits (273), and Dark is the OR of the next three.
        Global.CARDSORT_RACE_HU	= 1;			// 휴먼
        Global.CARDSORT_RACE_LF	= 16;			// 엘프
        Global.CARDSORT_RACE_MT	= 256;
        Global.CARDSORT_RACE_Light= (1 | 16 | 256);// 라이트
        Global.CARDSORT_RACE_IM	= 4096;			// 임프
        Global.CARDSORT_RACE_DW	= 65536;		// 드워프
        Global.CARDSORT_RACE_TW	= 1048576;		// 트윈
        Global.CARDSORT_RACE_Dark = (4096 | 65536 | 1048576);// 다크
        Global.CARDSORT_RACE_SE	= 16777216;		// 세이렌
        Global.CARDSORT_RACE_ALL= (1 | 16 | 256 | 4096 | 65536 | 1048576 | 16777216 | 268435456);// 종족전체

        Global.CARDSORT_RARITY_COMMON  = 1;	     // 커먼
        Global.CARDSORT_RARITY_UNCOMMON= 16;	 // 엘리트
        Global.CARDSORT_RARITY_RARE	   = 256;		 // 에픽
        Global.CARDSORT_RARITY_EPIC    = 4096;		 // 레전드
        Global.CARDSORT_RARITY_LEGEND  = 65536;		 // 전설
        Global.CARDSORT_RARITY_ALL     = (1 | 16 | 256 | 4096 | 65536);// 희귀도전체

        Global.CARDSORT_JOKER_STAT  = 1;			 // 스텟조커
        Global.CARDSORT_JOKER_ATTR  = 16;			 // 속성조커
        Global.CARDSORT_JOKER_GRADE = 256;			 // 등급조커

        Global.CARDSORT_JOKER	= 1;				 // 조커분류
        Global.CARDSORT_TICKET	= 16;				 // 거룡룡 티켓
        Global.CARDSORT_CARDPACK = 256;			 // 선물상자 (CARDPACK)

        Global.CARDSORT_JOBGROUP_WARRIOR	= 1;	 // 전사
        Global.CARDSORT_JOBGROUP_THIEF		= 16;	 // 도적
        Global.CARDSORT_JOBGROUP_HUNTER		= 256;	 // 헌터
        Global.CARDSORT_JOBGROUP_WIZARD		= 4096; // 마법사
        Global.CARDSORT_JOBGROUP_WARLOCK	= 65536; // 정령사
        Global.CARDSORT_JOBGROUP_PALADIN	= 1048576; // 팔라딘
        Global.CARDSORT_JOBGROUP_PRIEST		= 16777216; // 치유사
        Global.CARDSORT_JOBGROUP_SHAMAN		= 268435456;// 주술사
        Global.CARDSORT_JOBGROUP_ALL		= (1 | 16 | 256 | 4096 | 65536 | 1048576 | 16777216 | 268435456);	 // 직업군 전체

        Global.FixedDeltaTick = 0.1f;			     // 기본 게임틱
        Global.DetectableTime = 0.5f;			     // 은신대상을 찾는 시간
        Global.PhaseGenTime = 30f;				 // 페이즈 시간
        Global.InitiativeGenTime = 1f;			 // 이니셔티브 발생시간
        Global.InfiniteTime	= 1000f;			 // 무한대
        Global.AggroSortingTime = 1f;			 // 타겟지점을 정렬하는 시간
        
        IsGetReward = false;

        // Starts with zero expansions; SetInventoryMax later derives the real count from a
        // capacity value.
        SetInventoryExpansionCount( 0 );	// 소장카드 최대치
    }

    /// <summary>
    /// Resolves the singleton lazily. It first looks for an existing PlayerPawn in the loaded
    /// scenes, and otherwise creates a GameObject carrying one, whose Awake then runs the default
    /// setup. OnApplicationQuit drops the cached reference.
    /// </summary>
    static public PlayerPawn Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PlayerPawn)) as PlayerPawn;
                if (_instance == null)
                    _instance = new GameObject("PlayerPawn", typeof(PlayerPawn)).GetComponent<PlayerPawn>();
            }
            return _instance;
        }
    }


    public long MyGold
    {
        get { return Gold; }
        set { Gold = value; }
    }

    /// <summary>
    /// Adds a signed amount and clamps the total at zero, then plays the gold effect with a gain or
    /// loss flag chosen by the sign; an amount of zero plays nothing. Example: Gold 50 with
    /// AddGold(-80) ends at 0 and plays the loss effect. SceneManager.Instance.BasicBackScene must
    /// be set when this runs.
    /// </summary>
    public void AddGold(long amount)
    {
        Gold += amount;
        if (Gold < 0) Gold = 0;
        if (amount > 0) SceneManager.Instance.BasicBackScene.PlayEffectGoldRune(true, true);
        else if (amount < 0) SceneManager.Instance.BasicBackScene.PlayEffectGoldRune(true, false);
    }

    public long MyRune
    {
        get { return Rune; }
        set { Rune = value; }
    }

    /// <summary>
    /// Same clamp and effect rule as AddGold, with the effect's first flag false instead of true.
    /// </summary>
    public void AddRune(long amount)
    {
        Rune += amount;
		if(Rune < 0) Rune = 0;
        if (amount > 0) SceneManager.Instance.BasicBackScene.PlayEffectGoldRune(false, true);
        else if (amount < 0) SceneManager.Instance.BasicBackScene.PlayEffectGoldRune(false, false);
    }

	public int MyAccountBindType
    {
        get { return AccountBindType; }
        set { AccountBindType = value; }
    }

    public int MyUserId
    {
        get { return UserId; }
        // Every assignment also passes the ID to the analytics helper.
        set { UserId = value; AnalyticsEventHelper.SetUserID(value); }
    }

    public string MyNickName
    {
        get { return NickName; }
        set { NickName = value; }
    }

    public int MyRating
    {
        get { return Rating; }
        // Values above 2500 are stored as 2500; lower values, negatives included, pass through
        // unchanged.
        set { Rating = value > 2500 ? 2500 : value; }
    }

    public int MyWinCount
    {
        get { return WinCount; }
        set { WinCount = value; }
    }

    public int MyLeagueGrade
    {
        get { return LeagueGrade; }
        set { LeagueGrade = value; }
    }

    public int MyLeagueNumber
    {
        get { return LeagueNumber; }
        set { LeagueNumber = value; }
    }

    public int MyLeagueFlag
    {
        get { return LeagueFlag; }
        set { LeagueFlag = value; }
    }

    public bool RecvPVPResult
    {
        get { return IsRecvPVPResult; }
        set { IsRecvPVPResult = value; }
    }

    public bool OPT_MainTheme
    {
        get { return GameOption.MainTheme; }
        set { GameOption.MainTheme = value; }
    }

    public bool OPT_EffectAudio
    {
        get { return GameOption.EffectAudio; }
        set { GameOption.EffectAudio = value; }
    }

    public EINVITE_OPTION OPT_Chatting
    {
        get { return GameOption.Chatting; }
        set { GameOption.Chatting = value; }
    }

    public EINVITE_OPTION OPT_Challenge
    {
        get { return GameOption.Challenge; }
        set { GameOption.Challenge = value; }
    }

    public EFRAME_OPTION OPT_Frame
    {
        get { return GameOption.Frame; }
        set { GameOption.Frame = value; }
    }

    /// <summary>
    /// Decides whether chat from gameID is accepted. OFF refuses all, FRIEND accepts only when
    /// FriendManager returns an entry whose GameId is not negative, and any other option accepts. A
    /// negative GameId from GetFriend therefore marks a non-friend.
    /// </summary>
    public bool IsChatting( int gameID )
    {
        if( OPT_Chatting == EINVITE_OPTION.EIOPTION_OFF )
        {
            return false;
        }

        if( OPT_Chatting == EINVITE_OPTION.EIOPTION_FRIEND )
        {
            if (FriendManager.Instance.GetFriend(gameID).GameId < 0)
            {
                return false;
            }
        }

        return true;
    }

    public int CurrentDeckId
    {
        get { return PlayDeckId; }
        // The value is stored even when it is 0. The log only flags it, since 0 is the id
        // ClearPlayerDeck uses for no deck.
        set
        {
            PlayDeckId = value;
            if (PlayDeckId == 0)
                Debug.LogError("DeckId = " + value);
        }
    }

    public int LastBattlePlayDeckId
    {
        get { return LastBattleDeckId; }
        set
        {
            LastBattleDeckId = value;
            if (LastBattleDeckId == 0)
                Debug.LogError("LastBattleDeckId = " + value);
        }
    }

    public int myPVPBackLoadIndex
    {
        get { return PVPBackLoadIndex; }
        set { PVPBackLoadIndex = value; }
    }

    public int MyNormalTicketCount
    {
        get { return NormalTicketCount; }
        set { NormalTicketCount = value; }
    }

    public int MyPremiumTicketCount
    {
        get { return PremiumTicketCount; }
        set { PremiumTicketCount = value; }
    }

    public int MyTicketRegenTime { get; set; }



    public float MyExpX2ExpiryDate
    {
        get { return ExpX2ExpiryDate; }
        set { ExpX2ExpiryDate = value; }
    }
    public float MyGoldX2ExpiryDate
    {
        get { return GoldX2ExpiryDate; }
        set { GoldX2ExpiryDate = value; }
    }
    public float MyTimeX2ExpiryDate
    {
        get { return TimeX2ExpiryDate; }
        set { TimeX2ExpiryDate = value; }
    }
    public long ServerDateTickTime
    {
        get { return ServerDateTick; }
        set { ServerDateTick = value; }
    }
    public int MyRecommenedCount
    {
        get { return RecommenedCount; }
        set { RecommenedCount = value; }
    }

    public bool MyCompletedReviewEvent
    {
        get { return bCompletedReviewEvent; }
        set { this.bCompletedReviewEvent = value; }
    }
    public bool MyLimitedPvEOpen
    {
        get { return LimitedPvEOpen; }
        set { LimitedPvEOpen = value; }
    }

    public int MyNormalMaxDungeonId
    {
        get { return NormalMaxDungeonId; }
        set { NormalMaxDungeonId = value; }
    }

    public int MyBossRushMaxDungeonId
    {
        get { return BossRushMaxDungeonId; }
        set { BossRushMaxDungeonId = value; }
    }

    public bool MyLimitedDungeonOpen
    {
        get { return LimitedDungeonOpen; }
        set { LimitedDungeonOpen = value; }
    }

    public int MyOpenWeek
    {
        get { return OpenWeek; }
        set { OpenWeek = value; }
    }

    /// <summary>
    /// Clears the cached reference, so a later Instance call searches again instead of returning
    /// the cached object.
    /// </summary>
    public void OnApplicationQuit()
    {
        _instance = null;
    }

    public void Start()
    {
    }

    /// <summary>
    /// Resets the card-view filters to show every race, rarity and job group, with no special-card
    /// filter. The Global constants read here are set in Awake, so this must run after it.
    /// </summary>
    public void InitPlayerData()
    {
        Debug.Log("InitPlayerData");

        RaceSortValue = Global.CARDSORT_RACE_ALL;
        RaritySortValue = Global.CARDSORT_RARITY_ALL;
        JobGroupSortValue = Global.CARDSORT_JOBGROUP_ALL;
        ETCSortValue = 0;
    }

    // 로그아웃에 의한 데이터 리셋
    public void ClearByLogout()
    {
        ClearCardList();
        ClearPlayerDeck();
        ClearDungeonClearData();
        ClearQuestData();
        ExpX2ExpiryDate = 0f;
        GoldX2ExpiryDate = 0f;
        TimeX2ExpiryDate = 0f;

        NormalCardCount = 0;
        JokerCardCount = 0;
        CardPackCount = 0;
        NormalTicketCount = 0;
        PremiumTicketCount = 0;

        Rating = 0;
        LeagueGrade = 0;
        LeagueNumber = 0;
        LeagueFlag = 0;
        IsRecvPVPResult = false;

        AccountBindType = 0;
        NickName = string.Empty;
        Gold = 0;
        Rune = 0;
    }

	/// <summary>
	/// Empties both card lists and the special stacks and zeroes the joker and pack counts.
	/// NormalCardCount is untouched here; ClearByLogout zeroes it separately.
	/// </summary>
	public void ClearCardList()
	{
        OwnedCardList.Clear();
        LimitedModeCardList.Clear();

        JokerCardCount = 0;
        JokerCardList.Clear();

        CardPackCount = 0;
        CardPackList.Clear();
    }

	/// <summary>
	/// Records the outcome in bLastBattlePlayerWin, stops the battle theme, then plays the win or
	/// lose sound.
	/// </summary>
	public void EndBattleSequence(bool bVictory)
	{
        bLastBattlePlayerWin = bVictory;
        SceneManager.Instance.OnStopBattleTheme();

        if (bVictory == true)
        {
            SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_WIN);
        }
        else
        {
            SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_LOSE);
        }
    }

    /// <summary>
    /// Clears each dungeon entry up to the data table's count, so SaveData.DungeonClearData must be
    /// at least that long.
    /// </summary>
    public void ClearDungeonClearData()
    {
        int nCount = DataDungeon.GetDataCount();
        for (int i = 0; i < nCount; i++)
        {
            SaveData.DungeonClearData[i].Clear(5);
        }
    }

    /// <summary>
    /// Clears quest entries up to the quest table's count, then empties both book-index
    /// collections.
    /// </summary>
    public void ClearQuestData()
    {
        int nCount = DataQuest.GetDataCount();
        for (int i = 0; i < nCount; i++)
        {
            SaveData.QuestClearData[i].Clear();
        }

        SaveData.BookIndexClear.Clear();
        SaveData.BookIndexGotReward.Clear();
    }

    /// <summary>
    /// Stores per-floor clear flags for one difficulty. A dungeonIndex at or past the array length
    /// is ignored without any message.
    /// </summary>
    public void SetDungeonClearData(int dungeonIndex, int difficulty, List<bool> data)
    {
        if (dungeonIndex < SaveData.DungeonClearData.Length)
        {
            SaveData.DungeonClearData[dungeonIndex].LevelClearData[difficulty].SetData(data);
        }
    }

    public SavedPlayerData GetSavedData()
    {
        return SaveData;
    }

    /// <summary>
    /// Answers from the saved entry's IsClearAllLevel. An index at or past the array end gives
    /// false.
    /// </summary>
    public bool IsClearDungeon(int dungeonIndex)
    {
        if (dungeonIndex < SaveData.DungeonClearData.Length)
        {
            return SaveData.DungeonClearData[dungeonIndex].IsClearAllLevel();
        }

        return false;
    }

    /// <summary>
    /// Answers from the saved entry's IsClearAllFloor for one difficulty, with the same
    /// out-of-range rule as IsClearDungeon.
    /// </summary>
    public bool IsClearDungeonDifficulty(int dungeonIndex, int difficulty)
    {
        if (dungeonIndex < SaveData.DungeonClearData.Length)
        {
            return SaveData.DungeonClearData[dungeonIndex].LevelClearData[difficulty].IsClearAllFloor();
        }

        return false;
    }

    public bool IsClearDungeonFloor(int dungeonIndex, int difficulty, int inFloor)
    {
        if (dungeonIndex < SaveData.DungeonClearData.Length)
        {
            return SaveData.DungeonClearData[dungeonIndex].IsClearFloor(difficulty, inFloor);
        }

        return false;
    }
    
    /// <summary>
    /// Dungeon 0 is always open. Dungeon 1 opens once dungeon 0 has difficulty 1 fully cleared,
    /// while each later dungeon only needs difficulty 0 of the one before it. Example: dungeon 3
    /// unlocks once dungeon 2 has difficulty 0 fully cleared.
    /// </summary>
    public bool IsUnlockedDungeon(int dungeonIndex)
    {
        bool unlocked = false;

        if (dungeonIndex == 0)
        {
            unlocked = true;
        }
        else if (dungeonIndex == 1)
        {
            unlocked = IsClearDungeonDifficulty(dungeonIndex - 1, 1);
        }
        else
        {
            unlocked = IsClearDungeonDifficulty(dungeonIndex - 1, 0);
        }

        return unlocked;
    }

    /// <summary>
    /// Boss-rush and limit difficulties, as DatabaseManager classifies them, depend on difficulty 1
    /// and difficulty 0 of the same dungeon. Difficulty 0 follows the dungeon's own unlock, and any
    /// other difficulty needs the one below it cleared. Example: difficulty 2 of dungeon 4, if it
    /// is neither special kind, needs difficulty 1 of dungeon 4.
    /// </summary>
    public bool IsUnlockedDungeonDifficulty(int dungeonIndex, int difficulty)
    {
        if (DatabaseManager.Instance.IsDifficultyBossRush(difficulty))
        {
            return IsClearDungeonDifficulty(dungeonIndex, 1);
        }

        if (DatabaseManager.Instance.IsDifficultyLimit(difficulty))
        {
            return IsClearDungeonDifficulty(dungeonIndex, 0);
        }

        if (difficulty == 0)
        {
            return IsUnlockedDungeon(dungeonIndex);
        }

        return IsClearDungeonDifficulty(dungeonIndex, difficulty - 1);
    }

    /// <summary>
    /// Floor 0 is unlocked together with its difficulty, and higher floors ask the saved entry's
    /// IsFloorUnlocked. The saved answer is read for every floor but used only above floor 0. A
    /// dungeon index outside the array makes the higher floors read as locked.
    /// </summary>
    public bool IsUnlockedDungeonFloor(int dungeonIndex, int difficulty, int inFloor)
    {
        bool unlocked = false;
        if (inFloor == 0)
        {
            unlocked = IsUnlockedDungeonDifficulty(dungeonIndex, difficulty);
        }

		bool unlock = false;
		if( dungeonIndex >= 0 && dungeonIndex < SaveData.DungeonClearData.Length ) {
			unlock = SaveData.DungeonClearData[dungeonIndex].IsFloorUnlocked(difficulty, inFloor);
		}

		bool return_unlock = (inFloor > 0 ? unlock : unlocked);

        return return_unlock;
    }

    /// <summary>
    /// Finds a resume point in three steps. It takes the highest dungeon index that is unlocked and
    /// has floor 0 of difficulty 0 cleared, then the highest difficulty from 0 to 2 that is
    /// unlocked there with floor 0 cleared, then that difficulty's last cleared floor. Each output
    /// defaults to 0.
    /// </summary>
    public void GetLastClearDungeonFloor(out int lastDungeon, out int lastDifficulty, out int lastFloor)
    {
        lastDungeon = 0;
        lastDifficulty = 0;
        lastFloor = 0;

        if (SaveData.DungeonClearData == null)
        {
            return;
        }

        for (int dungeon = 0; dungeon < DataDungeon.GetDataCount(); dungeon++)
        {
            if (IsUnlockedDungeon(dungeon) && IsClearDungeonFloor(dungeon, 0, 0))
            {
                lastDungeon = dungeon;
            }
        }

        for (int dif = 0; dif <= 2; dif++)
        {
            if (IsUnlockedDungeonDifficulty(lastDungeon, dif) && IsClearDungeonFloor(lastDungeon, dif, 0))
            {
                lastDifficulty = dif;
            }
        }

        lastFloor = SaveData.DungeonClearData[lastDungeon].GetLastClearFloor(lastDifficulty);

        // A negative floor from the saved data, such as -1, is reported as floor 0.
        if (lastFloor < 0)
            lastFloor = 0;
    }

    /// <summary>
    /// Loads the play deck into the deck scene and takes the DeckOrigin snapshot that
    /// RevertOriginDeckAt restores. It first clears the used-in-deck mark of every card in the
    /// mode's card list, then sends each slot to the grid with its grade and attribute icons. The
    /// index check uses DeckList even in limited mode, which relies on AddPlayerDeck keeping both
    /// deck lists in the same order.
    /// </summary>
    public void OpenCurrentDeck()
    {
        int DeckIdx = GetPlayDeckIndex();
        
        if (SceneManager.Instance.DeckScene == null)
            return;
        if (DeckIdx >= DeckList.Count || DeckIdx < 0)
        {
            Debug.LogError("DeckList ERROR [" + DeckIdx + "]/[" + DeckList.Count + "]");
            return;
        }

        stPlayerDeck pDeck = DeckList[DeckIdx];
        if (SceneManager.GameModeType == EGameMode_Type.GameMode_Normal)
        {
            foreach (PlayerCard pCard in OwnedCardList)
            {
                if(pCard != null)
                	pCard.SetUsedinDeck(-1, -1);
            }
        }
        else if (SceneManager.GameModeType == EGameMode_Type.GameMode_LimitedPVE)
        {
            pDeck = LimitedModeDeckList[DeckIdx];
            foreach (PlayerCard pCard in LimitedModeCardList)
            {
                if (pCard != null)
                    pCard.SetUsedinDeck(-1, -1);
            }
        }

        for (int i = 0; i < MAX_CARDS_IN_DECK; i++)
        {
            if (pDeck.SlotCards[i] != null)
            {
                Debug.Log("Card [" + i + "] : " + pDeck.SlotCards[i] + " SceneManager.Instance.DeckScene : " + SceneManager.Instance.DeckScene);
                StartCoroutine(SceneManager.Instance.DeckScene.UpdateCardSlot(i, pDeck.SlotCards[i]));
                SceneManager.SetLevelGradeOnCard(pDeck.SlotCards[i].GetRarity(), 
                                                 pDeck.SlotCards[i].GetLevel(),
                                                 SceneManager.Instance.DeckScene.GetGridSlot(i).Slot, true);
                SceneManager.SetAttributeIconOnCard(pDeck.SlotCards[i],
                                                 SceneManager.Instance.DeckScene.GetGridSlot(i).Slot, true);
                DeckOrigin.SlotCards[i] = pDeck.SlotCards[i];
            }
            else
            {
                StartCoroutine(SceneManager.Instance.DeckScene.UpdateCardSlot(i, null));
                SceneManager.SetLevelGradeOnCard(-1, -1, SceneManager.Instance.DeckScene.GetGridSlot(i).Slot, false);
                SceneManager.SetAttributeIconOnCard(null,
                                                 SceneManager.Instance.DeckScene.GetGridSlot(i).Slot, false);
                DeckOrigin.SlotCards[i] = null;
            }
        }
        DeckOrigin.Disposition = pDeck.Disposition;
        // Records which deck the snapshot belongs to, so a revert switches back to it even if the
        // play deck changes meanwhile.
        SavedPlayDeckId = PlayDeckId;
    }

    /// <summary>
    /// Inserts every deck of the current mode into the deck-select scene, then lays them out. In
    /// other modes nothing is inserted, but the layout still runs.
    /// </summary>
    public void OpenOwnedDeckList()
    {
        if (SceneManager.Instance.DeckSelectScene == null)
            return;
        if( SceneManager.GameModeType == EGameMode_Type.GameMode_Normal)
        {
            for (int i = 0; i < DeckList.Count; i++)
                SceneManager.Instance.DeckSelectScene.InsertDeck(DeckList[i]);
        }
        else if (SceneManager.GameModeType == EGameMode_Type.GameMode_LimitedPVE)
        {
            for (int i = 0; i < LimitedModeDeckList.Count; i++)
                SceneManager.Instance.DeckSelectScene.InsertDeck(LimitedModeDeckList[i]);
        }

        SceneManager.Instance.DeckSelectScene.RepostionDeckList();
    }

    /// <summary>
    /// Finds the deck's position in DeckList and returns the deck at that same position from the
    /// current mode's list. Returns null when the id is unknown or the mode is neither normal nor
    /// limited PvE.
    /// </summary>
    public stPlayerDeck GetDeckOfDeckId(int DeckId)
    {
        int nIndex = IndexOfDeck(DeckId);
        if (nIndex >= 0)
        {
            if (SceneManager.GameModeType == EGameMode_Type.GameMode_Normal)
            {
                return DeckList[nIndex];    
            }
            else if (SceneManager.GameModeType == EGameMode_Type.GameMode_LimitedPVE)
            {
                return LimitedModeDeckList[nIndex];
            }
        }

        return null;
    }

    public int GetPlayDeckIndex()
    {
        return IndexOfDeck(PlayDeckId);
    }

    public stPlayerDeck GetPlayDeck()
    {
        return GetDeckOfDeckId(PlayDeckId);
    }

    /// <summary>
    /// Linear search by id in DeckList; returns the first match or -1.
    /// </summary>
    public int IndexOfDeck(int DeckId)
    {
        int nIndex = -1;
        for (int i = 0; i < DeckList.Count; i++)
        {
            if (DeckList[i].DeckId == DeckId)
            {
                nIndex = i;
                break;
            }
        }
        return nIndex;
    }

    public int GetDeckCount()
    {
        return DeckList.Count;
    }

    public stPlayerDeck GetDeckAtIndex(int idx)
    {
        if (idx >= 0 && idx < DeckList.Count)
            return DeckList[idx];
        return null;
    }

    /// <summary>
    /// Makes the first limited deck with the given DeckType the play deck and fills its slots in
    /// order from the GIDs. GetOwnedPlayerCardByGID searches by game mode, so in limited PvE the
    /// cards come from LimitedModeCardList, and an unknown GID leaves a null slot. Returns false
    /// when no deck has that type.
    /// </summary>
    public bool SetLimitedPVEPlayDeck(int inDeckType, int inDisposition, List<long> inCardGIDs)
    {
        for (int i = 0; i < LimitedModeDeckList.Count; i++)
        {
            if (LimitedModeDeckList[i].DeckType == inDeckType)
            {
                PlayDeckId = LimitedModeDeckList[i].DeckId;
                LimitedModeDeckList[i].Disposition = inDisposition;

                for (int j = 0; j < inCardGIDs.Count; j++)
                {
                    Debug.Log("Card GID in DECK[" + j + "] : " + inCardGIDs[j]);
                    LimitedModeDeckList[i].SlotCards[j] = GetOwnedPlayerCardByGID(inCardGIDs[j]);
                }
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Returns the shop item's Id when some normal deck already has that DeckType; otherwise -1.
    /// </summary>
    public int TypeOfDeck(int deckShopId)
    {
        int nIndex = -1;
        stShop_ItemData item = ShopManager.Instance.GetItemDataByShopId(deckShopId);
        for (int i = 0; i < DeckList.Count; i++)
        {
            if (DeckList[i].DeckType == item.Id)
            {
                nIndex = item.Id;
                break;
            }
        }
        return nIndex;
    }

    public bool IsDeckExist(int DeckId)
    {
        bool bExist = false;
        for (int i = 0; i < DeckList.Count; i++)
        {
            if (DeckList[i].DeckId == DeckId)
            {
                bExist = true;
                break;
            }
        }
        return bExist;
    }

    /// <summary>
    /// Drops all decks in both modes and resets the play and snapshot ids to 0, the value the
    /// CurrentDeckId setter logs as an error.
    /// </summary>
    public void ClearPlayerDeck()
    {
        PlayDeckId = 0;
        SavedPlayDeckId = 0;
        SavedPlayDeckId_ResultScene = 0;

        DeckList.RemoveRange(0, DeckList.Count);
        DeckList.Clear();

        LimitedModeDeckList.RemoveRange(0, LimitedModeDeckList.Count);
        LimitedModeDeckList.Clear();
    }

    /// <summary>
    /// Resets limited PvE state: its card list, the contents of each limited deck, the static
    /// progress fields on LimitedPVEScene, and the battle winner side. The limited decks stay in
    /// their list; only Clear is called on each.
    /// </summary>
    public void ClearLimitedModeInfo()
    {
        LimitedModeCardList.RemoveRange(0, LimitedModeCardList.Count);
        LimitedModeCardList.Clear();

        for (int i = 0; i < LimitedModeDeckList.Count; i++)
        {
            for (int j = 0; j < MAX_CARDS_IN_DECK; j++)
            {
                LimitedModeDeckList[i].Clear();
            }
        }

        LimitedPVEScene.StageProcess = 0;

        LimitedPVEScene.CardPackCount = 0;

        LimitedPVEScene.Floor = 0;
        LimitedPVEScene.FailCount = 0;

        LimitedPVEScene.RankStartIndex = 1;

        SceneManager.Instance.WinnerSide = ETEAM_SIDE.ETEAMSIDE_NONE;
    }

    /// <summary>
    /// Same card and deck reset as ClearLimitedModeInfo, but LimitedPVEScene progress and the
    /// winner side are left untouched.
    /// </summary>
    public void ClearLimitedModeCardInfo()
    {
        LimitedModeCardList.RemoveRange(0, LimitedModeCardList.Count);
        LimitedModeCardList.Clear();

        for (int i = 0; i < LimitedModeDeckList.Count; i++)
        {
            for (int j = 0; j < MAX_CARDS_IN_DECK; j++)
            {
                LimitedModeDeckList[i].Clear();
            }
        }
    }

    /// <summary>
    /// Creates the deck in both modes at once with identical id, type, disposition and name, so the
    /// two lists stay index-aligned. An id already present in DeckList is ignored.
    /// </summary>
    public void AddPlayerDeck(int DeckId, int DeckType, int Disposition, string DeckName)
    {
        if (IsDeckExist(DeckId) == false)
        {
            stPlayerDeck NewDeck = new stPlayerDeck();
            NewDeck.DeckId = DeckId;
            NewDeck.DeckType = DeckType;
            NewDeck.Disposition = Disposition;
            NewDeck.DeckName = DeckName;
            DeckList.Add(NewDeck);

            stPlayerDeck NewLimitedModeDeck = new stPlayerDeck();
            NewLimitedModeDeck.DeckId = DeckId;
            NewLimitedModeDeck.DeckType = DeckType;
            NewLimitedModeDeck.Disposition = Disposition;
            NewLimitedModeDeck.DeckName = DeckName;
            LimitedModeDeckList.Add(NewLimitedModeDeck);
        }
    }

    /// <summary>
    /// Puts a card in a slot of the first normal deck with that id. The card gets its used-in-deck
    /// mark only when DeckId is the current deck.
    /// </summary>
    public void AddPlayerDeckCard(int DeckId, int inSlotIndex, PlayerCard inCard)
    {
        for (int i = 0; i < DeckList.Count; i++)
        {
            if (DeckList[i].DeckId == DeckId)
            {
                 DeckList[i].SlotCards[inSlotIndex] = inCard;
                 break;
            }
        }

        if (DeckId == CurrentDeckId)
            inCard.SetUsedinDeck(DeckId, inSlotIndex);
    }

    /// <summary>
    /// Writes a card into a slot of the current mode's play deck. Returns false only when the play
    /// deck id is not found, and true even in a mode that writes nothing.
    /// </summary>
    public bool UpdateCurrentDeckCard(int inSlot, PlayerCard inCard)
    {
        int DeckIdx = GetPlayDeckIndex();
        if (DeckIdx >= DeckList.Count || DeckIdx < 0)
        {
            Debug.LogError("UpdateCurrentDeckCard DeckIndex ERROR : [" + DeckIdx + "]/[" + DeckList.Count + "]");
            return false;
        }

        if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal)
        {
            DeckList[DeckIdx].SlotCards[inSlot] = inCard;
        }
        else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE)
        {
            LimitedModeDeckList[DeckIdx].SlotCards[inSlot] = inCard;
        }

        return true;
    }

    /// <summary>
    /// Compares by reference across every normal deck slot, so a different PlayerCard object with
    /// the same GID does not match.
    /// </summary>
    public bool IsUsedCardInDeck(PlayerCard inCard)
    {
        for (int i = 0; i < DeckList.Count; i++)
        {
            for (int j = 0; j < MAX_CARDS_IN_DECK; j++)
            {
                if (DeckList[i].SlotCards[j] == inCard)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Nulls the first slot holding the GID in each normal deck. The break leaves only the inner
    /// loop, so every deck is still scanned.
    /// </summary>
    public void DeleteCardofDeck(long inGID)
    {
        for (int i = 0; i < DeckList.Count; i++)
        {
            for (int j = 0; j < MAX_CARDS_IN_DECK; j++)
            {
                if (DeckList[i].SlotCards[j] != null && DeckList[i].SlotCards[j].GetUniqueID() == inGID)
                {
                    DeckList[i].SlotCards[j] = null;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Replaces the first slot per normal deck holding a card with the same GID, so decks point at
    /// the given PlayerCard instance.
    /// </summary>
    public void UpdateCardofDeckByGID(PlayerCard inCard)
    {
        for (int i = 0; i < DeckList.Count; i++)
        {
            for (int j = 0; j < MAX_CARDS_IN_DECK; j++)
            {
                if (DeckList[i].SlotCards[j] != null && DeckList[i].SlotCards[j].GetUniqueID() == inCard.GetUniqueID())
                {
                    DeckList[i].SlotCards[j] = inCard;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Appends without a duplicate check, then updates the counters through ModifyCardCount.
    /// </summary>
    public void AddOwnedCard(PlayerCard inCard)
    {
        Debug.Log("AddOwnedCard Code : " + inCard.GetCode());
        OwnedCardList.Add(inCard);

        ModifyCardCount(inCard, true);
    }

    public void AddLimitedModeCard(PlayerCard inCard)
    {
        LimitedModeCardList.Add(inCard);
    }

    /// <summary>
    /// Builds a pseudo-card for a special stack and adds it, counted, to the owned list. Returns
    /// null and adds nothing when a card with that GID is already owned, which makes repeated syncs
    /// idempotent, or when no card data exists for the code.
    /// </summary>
    public PlayerCard CreateSpecialCard(string inCode, long inGID)
    {
        foreach (PlayerCard oCard in OwnedCardList)
        {
            if (oCard.GetUniqueID() == inGID)
            {
                return null;
            }
        }

        NativeCardBrief pBrief = new NativeCardBrief();
        pBrief.CardCode = inCode;
        pBrief.UniqueID = inGID;

        CardData pData = new CardData();
        if (RPGMCombatSystem.FindCardData(inCode, pData) == false)
        {
            Debug.LogError("FAILED FINDCARDDATA " + inCode);
            return null;
        }

        PlayerCard pCard = new PlayerCard(pBrief, pData);
        pCard.Build(null);
        Debug.Log("CreateSpecialCard GetRace : " + pCard.GetRace());
        pCard.SetUsedinDeck(-1, -1);
        AddOwnedCard(pCard);

        return pCard;
    }

    /// <summary>
    /// Removes the first owned card with the GID; unlike RemoveOwnedCard, it leaves the counters
    /// untouched. Breaking right after Remove stops the foreach before it would step over the
    /// changed list, which would throw.
    /// </summary>
    public void RemoveSpecialCard(long inGID)
    {
        foreach (PlayerCard pCard in OwnedCardList)
        {
            if (pCard.GetUniqueID() == inGID)
            {
                OwnedCardList.Remove(pCard);
                break;
            }
        }
    }

    /// <summary>
    /// Syncs pseudo-cards with the special counts. GIDs 101 and 102 exist only while the normal or
    /// premium ticket count is positive. Each joker stack gets a card whose GID is its nType and
    /// whose code comes from Global.GetJokerCardCode. Each card pack gets one that uses its
    /// shop-card texture as the code, skipped when the data or texture is missing.
    /// </summary>
    public void UpdateOwnedSpecialCard()
    {
        if (MyNormalTicketCount > 0)
        {
            CreateSpecialCard("TiCk0101", 101L);
        }
        else
        {
            RemoveSpecialCard(101L);
        }

        if (MyPremiumTicketCount > 0)
        {
            CreateSpecialCard("TiCk0102", 102L);
        }
        else
        {
            RemoveSpecialCard(102L);
        }

        for (int i = 0; i < JokerCardList.Count; ++i)
        {
            CreateSpecialCard(Global.GetJokerCardCode(JokerCardList[i].nType), JokerCardList[i].nType);
        }

        for (int i = 0; i < CardPackList.Count; ++i)
        {
            DataShopCard cardData = DataShopCard.GetByID(CardPackList[i].nType);

            if (cardData != null)
            {
                string texture = cardData.GetTexture();
                
                if (!string.IsNullOrEmpty(texture))
                {
                    CreateSpecialCard(texture, CardPackList[i].nType);
                }
            }
        }
    }

	/// <summary>
	/// Removes the first card with the GID and decrements its counter. Returning at once keeps the
	/// foreach from continuing over the altered list. Returns false when the card is not owned.
	/// </summary>
	public bool RemoveOwnedCard(long gid)
	{
		foreach( PlayerCard pCard in OwnedCardList)
		{
			if( pCard.GetUniqueID() == gid )
			{
				OwnedCardList.Remove(pCard);
                ModifyCardCount(pCard, false);
                return true;
			}
		}

        return false;
	}

    /// <summary>
    /// A gid of -1 means no card and returns at once; otherwise this does the same removal as
    /// RemoveOwnedCard without a result.
    /// </summary>
    public void RemoveSubMixCard(long gid)
    {
        if (gid == -1) return;
        foreach (PlayerCard pCard in OwnedCardList)
        {
            if (pCard.GetUniqueID() == gid)
            {
                OwnedCardList.Remove(pCard);
                ModifyCardCount(pCard, false);
                return;
            }
        }
    }

    /// <summary>
    /// Sends the normal play deck with one GID per slot and 0 for an empty slot, which
    /// ProcessReceivedPlayerDeck also treats as empty. It indexes DeckList directly, so the play
    /// deck id must be present there.
    /// </summary>
    public void SendSavePlayerDeck()
    {
        List<long> cardGIDs = new List<long>();
        int nDeckIdx = GetPlayDeckIndex();

        int nDeckID = DeckList[nDeckIdx].DeckId;
        string strDeckName = DeckList[nDeckIdx].DeckName;
        int nDeckType = DeckList[nDeckIdx].DeckType;
        int nDisposition = DeckList[nDeckIdx].Disposition;
        for (int i = 0; i < DeckList[nDeckIdx].SlotCards.Length; ++i)
        {
            long nGid = 0;
            if (DeckList[nDeckIdx].SlotCards[i] != null)
                nGid = DeckList[nDeckIdx].SlotCards[i].GetUniqueID();
            cardGIDs.Add(nGid);
        }

        NetworkManager.RPGMInterface.SendSavePlayerDeck(nDeckID, strDeckName, nDeckType, nDisposition, cardGIDs);
    }

    /// <summary>
    /// Limited PvE version: only the deck id and the slot GIDs are sent, with 0 for empty slots.
    /// </summary>
    public void SendLimitedPVESavePlayDeck()
    {
        List<long> cardGIDs = new List<long>();
        int nDeckIdx = GetPlayDeckIndex();

        int nDeckID = LimitedModeDeckList[nDeckIdx].DeckId;
        for (int i = 0; i < LimitedModeDeckList[nDeckIdx].SlotCards.Length; ++i)
        {
            long nGid = 0;
            if (LimitedModeDeckList[nDeckIdx].SlotCards[i] != null)
                nGid = LimitedModeDeckList[nDeckIdx].SlotCards[i].GetUniqueID();
            cardGIDs.Add(nGid);
        }

        NetworkManager.RPGMInterface.SendPktLimitedPvESetCardDeck(nDeckID, cardGIDs);
    }

    /// <summary>
    /// Sends the play deck in the packet that matches the mode. In normal mode the packet also
    /// follows BattleScene.LastBattleType: PvP, dungeon and wanted each have their own, and any
    /// other type sends nothing. Limited mode sends type and disposition but no deck id.
    /// </summary>
    public void SendUpdateBattleDeck()
    {
        List<long> cardGIDs = new List<long>();
        int nDeckIdx = GetPlayDeckIndex();

        if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal)
        {
            int nDeckID = DeckList[nDeckIdx].DeckId;
            string strDeckName = DeckList[nDeckIdx].DeckName;
            int nDeckType = DeckList[nDeckIdx].DeckType;
            int nDisposition = DeckList[nDeckIdx].Disposition;
            for (int i = 0; i < DeckList[nDeckIdx].SlotCards.Length; ++i)
            {
                long nGid = 0;
                if (DeckList[nDeckIdx].SlotCards[i] != null)
                    nGid = DeckList[nDeckIdx].SlotCards[i].GetUniqueID();
                cardGIDs.Add(nGid);
            }

            if (BattleScene.LastBattleType == EBattleType.Battle_PVP)
                NetworkManager.RPGMInterface.SendUpdateBattleCardDeck(nDeckID, strDeckName, nDeckType, nDisposition, cardGIDs);
            else if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon)
                NetworkManager.RPGMInterface.SendPktUpdateDungeonCardDeck(nDeckID, strDeckName, nDeckType, nDisposition, cardGIDs);
            else if (BattleScene.LastBattleType == EBattleType.Battle_Wanted)
                NetworkManager.RPGMInterface.SendPktUpdateWantedCardDeck(nDeckID, strDeckName, nDeckType, nDisposition, cardGIDs);
        }
        else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE)
        {
            int nDeckType = LimitedModeDeckList[nDeckIdx].DeckType;
            int nDisposition = LimitedModeDeckList[nDeckIdx].Disposition;
            for (int i = 0; i < LimitedModeDeckList[nDeckIdx].SlotCards.Length; ++i)
            {
                long nGid = 0;
                if (LimitedModeDeckList[nDeckIdx].SlotCards[i] != null)
                    nGid = LimitedModeDeckList[nDeckIdx].SlotCards[i].GetUniqueID();
                cardGIDs.Add(nGid);
            }

            NetworkManager.RPGMInterface.SendPktLimitedPvEUpdateCardDeck(nDeckType, nDisposition, cardGIDs);
        }
    }

    /// <summary>
    /// Adds the deck in both modes if it is new, then places the owned card for each nonzero GID
    /// into that GID's slot through AddPlayerDeckCard. Example: GIDs {0, 57, 0, …} fill only slot
    /// 1. A GID missing from OwnedCardList leaves its slot as it was.
    /// </summary>
    public void ProcessReceivedPlayerDeck(int DeckId, int DeckType, int Disposition, string DeckName, List<long> cardGIDs)
    {
        if (IsDeckExist(DeckId) == false)
        {
            AddPlayerDeck(DeckId, DeckType, Disposition, DeckName);
        }

        for (int i = 0; i < cardGIDs.Count; ++i)
        {
            if (cardGIDs[i] != 0)
            {
                for (int j = 0; j < OwnedCardList.Count; ++j)
                {
                    if (OwnedCardList[j].GetUniqueID() == cardGIDs[i])
                    {
                        AddPlayerDeckCard(DeckId, i, OwnedCardList[j]);
                        break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Snapshots the current mode's play deck into DeckOrigin without touching the UI, for a later
    /// RevertOriginDeckAt.
    /// </summary>
    public void SaveDeckOriginAt()
    {
        SavedPlayDeckId = PlayDeckId;
        int DeckIdx = GetPlayDeckIndex();
        stPlayerDeck pDeck = DeckList[DeckIdx];
        if (SceneManager.GameModeType == EGameMode_Type.GameMode_LimitedPVE)
        {
            pDeck = LimitedModeDeckList[DeckIdx];
        }
        for (int i = 0; i < MAX_CARDS_IN_DECK; ++i)
        {
            DeckOrigin.SlotCards[i] = pDeck.SlotCards[i];
        }
        DeckOrigin.Disposition = pDeck.Disposition;
    }

    /// <summary>
    /// Snapshots the normal play deck for RevertOriginDeckInResultScene. Then, if a result scene
    /// exists, it starts the follow-up battle chosen by BattleTryType; None starts nothing.
    /// </summary>
    public void SaveDeckOriginAtResultScene()
    {
        Debug.Log("SaveDeckOriginAtResultScene");
        SavedPlayDeckId_ResultScene = PlayDeckId;
        int DeckIdx = GetPlayDeckIndex();
        for (int i = 0; i < MAX_CARDS_IN_DECK; ++i)
        {
            DeckOriginResultScene.SlotCards[i] = DeckList[DeckIdx].SlotCards[i];
        }
        DeckOriginResultScene.Disposition = DeckList[DeckIdx].Disposition;
        if (SceneManager.Instance.resultScene != null)
        {
            Debug.Log("BattleTryType : " + BattleTryType);
            if (BattleTryType == eBattleTry_Type.OneMore)
            {
                SceneManager.Instance.resultScene.OnOneMoreBattleStart();
            }
            else if (BattleTryType == eBattleTry_Type.NextFloor)
            {
                SceneManager.Instance.resultScene.OnNextFloorBattleStart();
            }
        }
    }

    /// <summary>
    /// Limited PvE snapshot for the result scene; unlike the normal version, it starts no follow-up
    /// battle.
    /// </summary>
    public void SaveLimitedPVEDeckOriginAtResultScene()
    {
        Debug.Log("SaveDeckOriginAtResultScene");
        SavedPlayDeckId_ResultScene = PlayDeckId;
        int DeckIdx = GetPlayDeckIndex();
        for (int i = 0; i < MAX_CARDS_IN_DECK; ++i)
        {
            DeckOriginResultScene.SlotCards[i] = LimitedModeDeckList[DeckIdx].SlotCards[i];
        }
        DeckOriginResultScene.Disposition = LimitedModeDeckList[DeckIdx].Disposition;
    }

    /// <summary>
    /// Restores the snapshot from OpenCurrentDeck or SaveDeckOriginAt. It switches back to
    /// SavedPlayDeckId, clears the used mark of each card now in the deck, then copies the snapshot
    /// in and marks those cards with their slots. Clearing before restoring matters: a card present
    /// both before and after editing ends marked, while one added during editing ends unmarked. UI
    /// updates run only while the deck scene is active, and without any DeckScene the data is not
    /// reverted either.
    /// </summary>
    public void RevertOriginDeckAt()
    {
        PlayDeckId = SavedPlayDeckId;
        int DeckIdx = GetPlayDeckIndex();

        bool bShowDeckObject = SceneManager.Instance.DeckScene != null && SceneManager.Instance.DeckScene.gameObject.activeInHierarchy;

        if (DeckIdx >= DeckList.Count || DeckIdx < 0)
        {
            Debug.LogError("RevertOriginDeck DeckIndex ERROR : [" + DeckIdx + "]/[" + DeckList.Count + "]");
            return;
        }

        if (SceneManager.Instance.DeckScene == null)
            return;

        for (int i = 0; i < MAX_CARDS_IN_DECK; ++i)
        {
			if( SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal )
			{
				if( DeckList[DeckIdx].SlotCards[i] != null )
				{
					DeckList[DeckIdx].SlotCards[i].SetUsedinDeck(-1, -1);
				    if (bShowDeckObject)
				    {
					    SceneManager.Instance.DeckScene.SetUsedMarkOnInventory(i, DeckList[DeckIdx].SlotCards[i], false);
				    }
				}
			}
			else if( SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE )
			{
				if( LimitedModeDeckList[DeckIdx].SlotCards[i] != null )
				{
					LimitedModeDeckList[DeckIdx].SlotCards[i].SetUsedinDeck(-1, -1);
				    if (bShowDeckObject)
				    {
					    SceneManager.Instance.DeckScene.SetUsedMarkOnInventory(i, LimitedModeDeckList[DeckIdx].SlotCards[i], false);
				    }
				}
			}
        }

        for (int i = 0; i < MAX_CARDS_IN_DECK; ++i)
        {
            if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal)
            {
                DeckList[DeckIdx].SlotCards[i] = DeckOrigin.SlotCards[i];
                if (DeckList[DeckIdx].SlotCards[i] != null)
                {
                    DeckList[DeckIdx].SlotCards[i].SetUsedinDeck(CurrentDeckId, i);
                    if (bShowDeckObject)
                    {
                        StartCoroutine(SceneManager.Instance.DeckScene.UpdateCardSlot(i, DeckList[DeckIdx].SlotCards[i]));
                        SceneManager.SetLevelGradeOnCard(DeckList[DeckIdx].SlotCards[i].GetRarity(),
                                                         DeckList[DeckIdx].SlotCards[i].GetLevel(),
                                                         SceneManager.Instance.DeckScene.GetGridSlot(i).Slot, true);
                        SceneManager.SetAttributeIconOnCard(DeckList[DeckIdx].SlotCards[i],
                                                         SceneManager.Instance.DeckScene.GetGridSlot(i).Slot, true);
                        SceneManager.Instance.DeckScene.SetUsedMarkOnInventory(i, DeckList[DeckIdx].SlotCards[i], true);
                    }
                }
                else if (bShowDeckObject)
                {
                    StartCoroutine(SceneManager.Instance.DeckScene.UpdateCardSlot(i, null));
                }
            }
            else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE)
            {
                LimitedModeDeckList[DeckIdx].SlotCards[i] = DeckOrigin.SlotCards[i];
                if (LimitedModeDeckList[DeckIdx].SlotCards[i] != null)
                {
                    LimitedModeDeckList[DeckIdx].SlotCards[i].SetUsedinDeck(CurrentDeckId, i);
                    if (bShowDeckObject)
                    {
                        StartCoroutine(SceneManager.Instance.DeckScene.UpdateCardSlot(i, LimitedModeDeckList[DeckIdx].SlotCards[i]));
                        SceneManager.SetLevelGradeOnCard(LimitedModeDeckList[DeckIdx].SlotCards[i].GetRarity(),
                                                         LimitedModeDeckList[DeckIdx].SlotCards[i].GetLevel(),
                                                         SceneManager.Instance.DeckScene.GetGridSlot(i).Slot, true);
                        SceneManager.SetAttributeIconOnCard(LimitedModeDeckList[DeckIdx].SlotCards[i],
                                                         SceneManager.Instance.DeckScene.GetGridSlot(i).Slot, true);
                        SceneManager.Instance.DeckScene.SetUsedMarkOnInventory(i, LimitedModeDeckList[DeckIdx].SlotCards[i], true);
                    }
                }
                else if (bShowDeckObject)
                {
                    StartCoroutine(SceneManager.Instance.DeckScene.UpdateCardSlot(i, null));
                }
            }
        }
        if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE)
            LimitedModeDeckList[DeckIdx].Disposition = DeckOrigin.Disposition;
        else
            DeckList[DeckIdx].Disposition = DeckOrigin.Disposition;
        if (bShowDeckObject)
        {
            SceneManager.Instance.DeckScene.SetAvatarDeckInfo();
        }
    }

    /// <summary>
    /// Same two-pass restore from the result-scene snapshot. It goes through GetPlayDeck so the
    /// current mode's deck is used, then clears the result scene's modified flag. Nothing changes
    /// unless a result scene exists.
    /// </summary>
    public void RevertOriginDeckInResultScene()
    {
        PlayDeckId = SavedPlayDeckId_ResultScene;
        int DeckIdx = GetPlayDeckIndex();
        if (DeckIdx >= DeckList.Count || DeckIdx < 0)
        {
            Debug.LogError("RevertOriginDeckInResultScene DeckIndex ERROR : [" + DeckIdx + "]/[" + DeckList.Count + "]");
            return;
        }

        if (SceneManager.Instance.resultScene == null)
            return;
        stPlayerDeck deck = GetPlayDeck();

        for (int i = 0; i < MAX_CARDS_IN_DECK; ++i)
        {
            if (deck.SlotCards[i] != null)
            {
                deck.SlotCards[i].SetUsedinDeck(-1, -1);
            }
        }

        for (int i = 0; i < MAX_CARDS_IN_DECK; ++i)
        {
            deck.SlotCards[i] = DeckOriginResultScene.SlotCards[i];
            if (deck.SlotCards[i] != null)
            {
                deck.SlotCards[i].SetUsedinDeck(CurrentDeckId, i);
            }
        }
        deck.Disposition = DeckOriginResultScene.Disposition;
        SceneManager.Instance.resultScene.SetDeckModified(false);
    }

    /// <summary>
    /// Asks each normal deck to drop the card with this GID through stPlayerDeck.RemovePlayerCard.
    /// </summary>
    public void RemoveCardonDeck(long inGID)
    {
        for (int i = 0; i < DeckList.Count; i++)
		{
            DeckList[i].RemovePlayerCard(inGID);
        }
    }
    
    /// <summary>
    /// Searches the current game mode's card list by GID. Any other mode, or no match, gives null.
    /// </summary>
    public PlayerCard GetOwnedPlayerCardByGID(long cardGID)
    {
        if (SceneManager.GameModeType == EGameMode_Type.GameMode_Normal)
        {
            for (int i = 0; i < OwnedCardList.Count; i++)
            {
                if (OwnedCardList[i].GetUniqueID() == cardGID)
                    return OwnedCardList[i];
            }
        }
        else if (SceneManager.GameModeType == EGameMode_Type.GameMode_LimitedPVE)
        {
            for (int i = 0; i < LimitedModeCardList.Count; i++)
            {
                if (LimitedModeCardList[i].GetUniqueID() == cardGID)
                    return LimitedModeCardList[i];
            }
        }
        return null;
    }

    public List<PlayerCard> GetOwnedPlayerList()
    {
        return OwnedCardList;
    }

    /// <summary>
    /// Toggles race filter bits and re-sorts. ALL or 0 sets the mask outright, a race picked while
    /// the mask is ALL replaces it, any other race flips its bit, and an empty result falls back to
    /// ALL. Example: from ALL, HU gives 1, then LF gives 17, then HU gives 16. Returns the new
    /// mask, or -1 when busy or when ALL is picked while the mask is already ALL.
    /// </summary>
    public int SortCardViewRace(int inRace)
    {
        if (bSorting == true)
            return -1;

        if (RaceSortValue == Global.CARDSORT_RACE_ALL && inRace == Global.CARDSORT_RACE_ALL)
            return -1;

        bSorting = true;

        if (inRace == Global.CARDSORT_RACE_ALL || inRace == 0)
            RaceSortValue = inRace;
        else if (RaceSortValue == Global.CARDSORT_RACE_ALL && inRace != 0)
            RaceSortValue = inRace;
        else
        {
            if ((RaceSortValue & inRace) != 0)
            {
                // Light and Dark are groups of three bits: they are added while only part of the
                // group is set and removed once all three are set. Example: from 17, Light gives
                // 273; Light again gives 0, which becomes ALL.
                if (inRace == Global.CARDSORT_RACE_Light || inRace == Global.CARDSORT_RACE_Dark)
                {
                    if ((RaceSortValue & inRace) == Global.CARDSORT_RACE_Light || (RaceSortValue & inRace) == Global.CARDSORT_RACE_Dark)
                    {
                        RaceSortValue ^= inRace;
                    }
                    else
                        RaceSortValue |= inRace;
                }
                else
                {
                    RaceSortValue ^= inRace;
                }
            }
            else
                RaceSortValue |= inRace;

            if (RaceSortValue == 0)
                RaceSortValue = Global.CARDSORT_RACE_ALL;
        }

        SortCardList();

        bSorting = false;
        
        return RaceSortValue;
    }

    /// <summary>
    /// Applies the same toggle rule to rarity, with extras. When the trade panel is open, its price
    /// label is reset, its reward text is set for the chosen rarity, pending trades are dropped,
    /// and the mask restarts from ALL; isTrade also restarts from ALL, so these picks become single
    /// choices. Any nonzero result clears ETCSortValue, which leaves the special-card view.
    /// </summary>
    public int SortCardViewRarity(int inRarity, bool isTrade)
    {
        if (bSorting == true)
            return -1;

        if (RaritySortValue == Global.CARDSORT_RARITY_ALL && inRarity == Global.CARDSORT_RARITY_ALL)
            return -1;

        bSorting = true;

        if(SceneManager.Instance.GetSceneInstance().CardTradeObj.activeSelf == true)
        {
            // The labels are found by tag, so objects with these tags must exist while the trade
            // panel is shown.
            UILabel PopupDescTotalCardPrice = GameObject.FindWithTag("TotalCardSellPrice").GetComponent("UILabel") as UILabel;
            PopupDescTotalCardPrice.text = string.Format("0 / {0}", 6);
            UILabel TradeRewardItem = GameObject.FindWithTag("TradeRewardItem").GetComponent("UILabel") as UILabel;

            if (inRarity == Global.CARDSORT_RARITY_COMMON)
            {
                TradeRewardItem.text = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_TRADE_EXPERT_CARD");
            }
            else if (inRarity == Global.CARDSORT_RARITY_UNCOMMON)
            {
                TradeRewardItem.text = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_TRADE_ELITE_CARD");
            }
            else if (inRarity == Global.CARDSORT_RARITY_RARE)
            {
                TradeRewardItem.text = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_TRADE_EPIC_CARD");
            }
            else if (inRarity == Global.CARDSORT_RARITY_EPIC)
            {
                TradeRewardItem.text = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_TRADE_LEGEND_CARD");
            }
            Instance.RemoveAllCardTrade();
            RaritySortValue = Global.CARDSORT_RARITY_ALL;
        }

        if (isTrade == true)
        {
            RaritySortValue = Global.CARDSORT_RARITY_ALL;
        }

        // A mask of 0, left by SortCardViewJoker, is replaced outright. Example: after the joker
        // filter sets 0, picking UNCOMMON gives 16.
        if (inRarity == Global.CARDSORT_RARITY_ALL ||
            inRarity == 0 || RaritySortValue == 0)
            RaritySortValue = inRarity;
        else if (RaritySortValue == Global.CARDSORT_RARITY_ALL && inRarity != 0)
            RaritySortValue = inRarity;
        else
        {
            if ((RaritySortValue & inRarity) != 0)
            {
                RaritySortValue ^= inRarity;
            }
            else
                RaritySortValue |= inRarity;

            if (RaritySortValue == 0)
                RaritySortValue = Global.CARDSORT_RARITY_ALL;
        }

        if (RaritySortValue != 0)
        {
            ETCSortValue = 0;
        }

        SortCardList();

        bSorting = false;

        return RaritySortValue;
    }

    /// <summary>
    /// Toggles the special-card mask. From 0 the bit is set, and RaritySortValue becomes 0, which
    /// SortCardViewRarity later replaces outright. An input of 0 clears the mask; otherwise the bit
    /// flips, and if the mask empties, rarity returns to ALL. There is no early return for
    /// repeating a choice. Example: TICKET gives 16, then CARDPACK gives 272, then TICKET gives
    /// 256.
    /// </summary>
    public int SortCardViewJoker(int inJoker)
    {
        if (bSorting == true)
            return -1;

        bSorting = true;

        if( ETCSortValue == 0 )
        {
            ETCSortValue |= inJoker;
            RaritySortValue = 0;
        }
		else if (inJoker == 0)
        {
            ETCSortValue = 0;
        }
        else
        {
            if ((ETCSortValue & inJoker) != 0)
            {
                ETCSortValue ^= inJoker;
            }
            else
                ETCSortValue |= inJoker;

            if (ETCSortValue == 0)
				RaritySortValue = Global.CARDSORT_RARITY_ALL;
        }

        SortCardList();

        bSorting = false;

        return ETCSortValue;
    }

    /// <summary>
    /// Toggle rule of SortCardViewRace without the Light/Dark grouping. Example: from ALL, WIZARD
    /// gives 4096; WIZARD again gives 0, which is reset to ALL.
    /// </summary>
    public int SortCardViewJobGroup(int inJobGroup)
    {
        if (bSorting == true)
            return -1;

        if (JobGroupSortValue == Global.CARDSORT_JOBGROUP_ALL && inJobGroup == Global.CARDSORT_JOBGROUP_ALL)
            return -1;

        bSorting = true;

        if (inJobGroup == Global.CARDSORT_JOBGROUP_ALL || inJobGroup == 0)
            JobGroupSortValue = inJobGroup;
        else if (JobGroupSortValue == Global.CARDSORT_JOBGROUP_ALL && inJobGroup != 0)
            JobGroupSortValue = inJobGroup;
        else
        {
            if ((JobGroupSortValue & inJobGroup) != 0)
            {
                JobGroupSortValue ^= inJobGroup;
            }
            else
                JobGroupSortValue |= inJobGroup;

            if (JobGroupSortValue == 0)
                JobGroupSortValue = Global.CARDSORT_JOBGROUP_ALL;
        }

        SortCardList();

        bSorting = false;

        return JobGroupSortValue;
    }

    /// <summary>
    /// Ranks a two-letter code fragment for CompareJokerCard: Gr is 3, At is 2, St is 1, and
    /// anything else is 0.
    /// </summary>
    public static int ConvertJokerCode(string inCode)
    {
        if (inCode == "Gr") return 3;
        if (inCode == "At") return 2;
        if (inCode == "St") return 1;

		return 0;
    }

    /// <summary>
    /// Orders race-23 cards by the rank of characters 2 and 3 of their code, higher first. Ties
    /// within rank 3 go by rarity, higher first; ties within ranks 2 and 1 go by category, lower
    /// first. Codes need at least four characters, since Substring(2, 2) throws otherwise.
    /// </summary>
    public static int CompareJokerCard(PlayerCard CardA, PlayerCard CardB)
    {
		int valueA = ConvertJokerCode(CardA.GetCode().Substring(2, 2));
        int valueB = ConvertJokerCode(CardB.GetCode().Substring(2, 2));

        if (valueA < valueB)
            return 1;
        else if (valueA > valueB)
            return -1;
		else if( valueA == 3 ) // 고급 카드
		{
			valueA = CardA.GetRarity();
			valueB = CardB.GetRarity();

			if (valueA < valueB)
				return 1;
			else if (valueA > valueB)
				return -1;
		}
        else if (valueA == 2) // 속성 카드
        {
            valueA = CardA.GetCategory();
            valueB = CardB.GetCategory();

            // 불 물 냉기 땅 바람 빛 힘 조각
            if (valueA < valueB)
                return -1;
            else if (valueA > valueB)
                return 1;
        }
        else if (valueA == 1) // 능력치 카드
        {
            valueA = CardA.GetCategory();
            valueB = CardB.GetCategory();

            // 방어 체력 기술 치유 물리
            if (valueA < valueB)
                return -1;
            else if (valueA > valueB)
                return 1;
        }

        return 0;
    }

	/// <summary>
	/// Comparison for List.Sort, where a negative result puts CardA first. Race-24 cards lead
	/// (higher rarity first among them), ordinary cards follow, and race-23 cards go last, ordered
	/// only by CompareJokerCard. Remaining ties go by rarity descending, job group ascending, race
	/// ascending, category ascending, level descending and unique ID descending. Two ordinary cards
	/// with different IDs therefore never compare equal, giving the unstable sort a fixed order.
	/// </summary>
	public static int CompareCard(PlayerCard CardA, PlayerCard CardB)
	{
		if( CardA.GetRace() == 23 )	// 조커류
		{
			if( CardB.GetRace() == 23 )
			{
				return CompareJokerCard(CardA, CardB);
			}
			else
			{
				return 1;
			}
		}
		else
		{
			if( CardB.GetRace() == 23 )
			{
				if( CardA.GetRace() != 23 )
				{
					return -1;
				}
			}
			else
			{
				if( CardA.GetRace() == 24 )	// 이용권
				{
					if( CardB.GetRace() == 24 )
					{
						if( CardA.GetRarity() < CardB.GetRarity() )
							return 1;
						else if( CardA.GetRarity() > CardB.GetRarity() )
							return -1;
						else
							return 0;
					}
					else
					{
						return -1;
					}
                }
                else
				{
					if( CardB.GetRace() == 24 )
					{
						if( CardA.GetRace() != 24 )
						{
							return 1;
						}
					}
				}
			}
		}

		int valueA = CardA.GetRarity();
		int valueB = CardB.GetRarity();

		if( valueA < valueB )
			return 1;
		else if( valueA > valueB )
			return -1;

		valueA = CardA.GetJobGroup();
		valueB = CardB.GetJobGroup();

		if( valueA < valueB )
			return -1;
		else if( valueA > valueB )
			return 1;

		valueA = CardA.GetRace();
		valueB = CardB.GetRace();

		if( valueA < valueB )
			return -1;
		else if( valueA > valueB )
			return 1;

		valueA = CardA.GetCategory();
		valueB = CardB.GetCategory();

		if( valueA < valueB )
			return -1;
		else if( valueA > valueB )
			return 1;

		valueA = CardA.GetLevel();
		valueB = CardB.GetLevel();

		if( valueA < valueB )
			return 1;
		else if( valueA > valueB )
			return -1;

		long lValueA = CardA.GetUniqueID();
		long lValueB = CardB.GetUniqueID();

		if( lValueA < lValueB )
			return 1;
		else if( lValueA > lValueB )
			return -1;

		return 0;
	}
    
	/// <summary>
	/// Sorts the current mode's card list in place with CompareCard, then fills the deck scene grid
	/// from position 0 with the cards that pass all four filters, and refreshes it. Nothing happens
	/// without a deck scene or outside normal and limited PvE modes. Because the real list is
	/// sorted, later reads of OwnedCardList see this order.
	/// </summary>
	public void SortCardList()
    {
        if (SceneManager.Instance.DeckScene == null)
            return;

        List<PlayerCard> CardList;
        if (SceneManager.GameModeType == EGameMode_Type.GameMode_Normal)
        {
            CardList = OwnedCardList;
        }
        else if( SceneManager.GameModeType == EGameMode_Type.GameMode_LimitedPVE )
        {
            CardList = LimitedModeCardList;
        }
        else
        {
            return;
        }
    
        SceneManager.Instance.DeckScene.DisableAllGridItem();

        CardList.Sort(delegate(PlayerCard a, PlayerCard b)
        {
			return CompareCard(a, b);
        }
        );
    
		int nAddedItemCount = 0;
        foreach (PlayerCard pCard in CardList)
        {
			if (!IsValidRace(pCard))
            {
                continue;
            }

            if (!IsValidRarity(pCard))
            {
                continue;
            }

            if (!IsValidJobGroup(pCard))
            {
                continue;
            }

            if( !IsValidJoker(pCard) )
            {
                continue;
            }

			SceneManager.Instance.DeckScene.SetCardInGrid(pCard, nAddedItemCount);
            nAddedItemCount++;
        }

        Debug.Log("SortCardList: Added " + nAddedItemCount + " items, Error cards: " + NormalCardCount_Error);
        SceneManager.Instance.DeckScene.RefreshGridItem();
    }
    

    public ESCENE_STATUS GetBeforeScene()
    {
        return BeforeScene;
    }

    public ESCENE_STATUS GetCurrentScene()
    {
        return CurrentScene;
    }

    /// <summary>
    /// Moves the current scene into BeforeScene and logs the new screen. It sets the boost timer to
    /// 60, so the next Update pushes past 60 and refreshes the boost display at once.
    /// </summary>
    public void SetCurrentScene(ESCENE_STATUS scene)
    {
        BeforeScene = CurrentScene;
        CurrentScene = scene;
        
        AnalyticsEventHelper.LogScreen(scene);
        
        CashItemUdpateTime = 60f;
    }

    /// <summary>
    /// Maps each race bit to a card race value: IM to 2, SE to 6, HU to 1, DW to 21, LF to 5, MT to
    /// 4, TW to 22. Light and Dark match their three races only when all three bits of the group
    /// are set. While a special-card filter is active, every card passes.
    /// </summary>
    public bool IsValidRace(PlayerCard inCard)
    {
		if( ETCSortValue != 0 )	// 조커, 이용권이 섞여 있는 부분에서는 특별히
			return true;


        if (RaceSortValue == Global.CARDSORT_RACE_ALL)
            return true;

        if ((RaceSortValue & Global.CARDSORT_RACE_IM) != 0 && inCard.GetRace() == 2)
            return true;

        if ((RaceSortValue & Global.CARDSORT_RACE_SE) != 0 && inCard.GetRace() == 6)
            return true;

        if ((RaceSortValue & Global.CARDSORT_RACE_HU) != 0 && inCard.GetRace() == 1)
            return true;

        if ((RaceSortValue & Global.CARDSORT_RACE_DW) != 0 && inCard.GetRace() == 21)
            return true;

        if ((RaceSortValue & Global.CARDSORT_RACE_LF) != 0 && inCard.GetRace() == 5)
            return true;

        if ((RaceSortValue & Global.CARDSORT_RACE_MT) != 0 && inCard.GetRace() == 4)
            return true;

        if ((RaceSortValue & Global.CARDSORT_RACE_TW) != 0 && inCard.GetRace() == 22)
            return true;

		if( (RaceSortValue & Global.CARDSORT_RACE_Light) == Global.CARDSORT_RACE_Light )
		{
			if( inCard.GetRace() == 1 || inCard.GetRace() == 5 || inCard.GetRace() == 4 )
				return true;
		}

		if( (RaceSortValue & Global.CARDSORT_RACE_Dark) == Global.CARDSORT_RACE_Dark )
		{
			if( inCard.GetRace() == 21 || inCard.GetRace() == 22 || inCard.GetRace() == 2 )
				return true;
        }

        return false;
    }

    /// <summary>
    /// Rarity bits COMMON, UNCOMMON, RARE, EPIC and LEGEND map to card rarities 0 to 4 in that
    /// order. ALL, or an active special filter, passes every card.
    /// </summary>
    public bool IsValidRarity(PlayerCard inCard)
    {
		if( ETCSortValue != 0 )	// 조커, 이용권이 섞여 있는 부분에서는 특별히
			return true;

        if (RaritySortValue == Global.CARDSORT_RARITY_ALL)
            return true;

        if ((RaritySortValue & Global.CARDSORT_RARITY_COMMON) != 0 && inCard.GetRarity() == 0)
            return true;

        if ((RaritySortValue & Global.CARDSORT_RARITY_UNCOMMON) != 0 && inCard.GetRarity() == 1)
            return true;

        if ((RaritySortValue & Global.CARDSORT_RARITY_RARE) != 0 && inCard.GetRarity() == 2)
            return true;

        if ((RaritySortValue & Global.CARDSORT_RARITY_EPIC) != 0 && inCard.GetRarity() == 3)
            return true;

        if ((RaritySortValue & Global.CARDSORT_RARITY_LEGEND) != 0 && inCard.GetRarity() == 4)
            return true;

        return false;
    }

	/// <summary>
	/// With no special filter, cards that Global.IsSpecialCard flags are hidden. With one, only
	/// races 23, 24 and 26 can pass, according to the JOKER, TICKET and CARDPACK bits.
	/// </summary>
	public bool IsValidJoker(PlayerCard inCard)
	{
        if (ETCSortValue == 0)
        {
			if( Global.IsSpecialCard(inCard.GetRace()) )
				return false;
			return true;
        }

        if ((ETCSortValue & Global.CARDSORT_JOKER) != 0 && inCard.GetRace() == 23)
            return true;

        if ((ETCSortValue & Global.CARDSORT_TICKET) != 0 && inCard.GetRace() == 24)
            return true;

		if( (ETCSortValue & Global.CARDSORT_CARDPACK) != 0 && inCard.GetRace() == 26 )
            return true;

		return false;
	}
    
    /// <summary>
    /// Job-group bits map to card job groups: WARRIOR 1, THIEF 6, HUNTER 5, WIZARD 2, WARLOCK 3,
    /// PALADIN 7, PRIEST 4, SHAMAN 8. ALL, or an active special filter, passes every card.
    /// </summary>
    public bool IsValidJobGroup(PlayerCard inCard)
    {
		if( ETCSortValue != 0 )	// 조커, 이용권이 섞여 있는 부분에서는 특별히
			return true;

        if (JobGroupSortValue == Global.CARDSORT_JOBGROUP_ALL)
            return true;

        if ((JobGroupSortValue & Global.CARDSORT_JOBGROUP_WARRIOR) != 0 && inCard.GetJobGroup() == 1)
            return true;

        if ((JobGroupSortValue & Global.CARDSORT_JOBGROUP_THIEF) != 0 && inCard.GetJobGroup() == 6)
            return true;

        if ((JobGroupSortValue & Global.CARDSORT_JOBGROUP_HUNTER) != 0 && inCard.GetJobGroup() == 5)
            return true;

        if ((JobGroupSortValue & Global.CARDSORT_JOBGROUP_WIZARD) != 0 && inCard.GetJobGroup() == 2)
            return true;

        if ((JobGroupSortValue & Global.CARDSORT_JOBGROUP_WARLOCK) != 0 && inCard.GetJobGroup() == 3)
            return true;

        if ((JobGroupSortValue & Global.CARDSORT_JOBGROUP_PALADIN) != 0 && inCard.GetJobGroup() == 7)
            return true;

        if ((JobGroupSortValue & Global.CARDSORT_JOBGROUP_PRIEST) != 0 && inCard.GetJobGroup() == 4)
            return true;

        if ((JobGroupSortValue & Global.CARDSORT_JOBGROUP_SHAMAN) != 0 && inCard.GetJobGroup() == 8)
            return true;

        return false;
    }



    // Update is called once per frame
    public void Update()
    {
        // Each boost counts down by frame time only while positive, so it can end slightly below
        // zero and then stay there. The display refresh runs once the counter passes 60 and a
        // BasicBackScene exists. The counter resets only after a refresh, so without a back scene
        // the refresh waits for the first frame that has one.
        SystemUpdateTime += Time.deltaTime;

        if (MyExpX2ExpiryDate > 0.0f)
        {
            MyExpX2ExpiryDate -= Time.deltaTime;
        }
        if (MyGoldX2ExpiryDate > 0.0f)
        {
            MyGoldX2ExpiryDate -= Time.deltaTime;
        }
        if (MyTimeX2ExpiryDate > 0.0f)
        {
            MyTimeX2ExpiryDate -= Time.deltaTime;
        }

        CashItemUdpateTime += Time.deltaTime;

        if (CashItemUdpateTime > 60f
            && SceneManager.Instance.BasicBackScene != null)
        {
            SceneManager.Instance.BasicBackScene.UpdateExpX2(MyExpX2ExpiryDate);
            SceneManager.Instance.BasicBackScene.UpdateGoldX2(MyGoldX2ExpiryDate);
            SceneManager.Instance.BasicBackScene.UpdateTimeX2(MyTimeX2ExpiryDate);

            CashItemUdpateTime = 0;
        }
    }


    
    /// <summary>
    /// Returns each owned card's code in list order, one entry per card, duplicates kept.
    /// </summary>
    public void CollectOwnedPlayerCardAtlasNames(out List<string> outAtlasNames)
    {
        outAtlasNames = new List<string>();

        for (int i = 0; i < OwnedCardList.Count; i++)
        {
            outAtlasNames.Add(OwnedCardList[i].GetCode());
        }
    }
   
    /// <summary>
    /// Hides the skill popup; does nothing when no SceneManager instance exists.
    /// </summary>
    public void OnErrorCardSkillLevelUp()
    {
        if (!SceneManager.Instance)
            return;
        SceneManager.Instance.CardBack.SkillPopupObj.SetActive(false);
    }

    /// <summary>
    /// Applies a skill level-up: one level on that skill and one skill point spent, then the
    /// card-back view is told. The lookup follows the current game mode, and an unknown GID is only
    /// logged.
    /// </summary>
    public void ProcessReceivedCardSkillLevelUp(long cardGID, int skillIndex)
    {
        PlayerCard card = GetOwnedPlayerCardByGID(cardGID);
        if (card != null)
        {
            card.SetSkillLevel(skillIndex, card.GetSkillLevel(skillIndex) + 1);
            card.SetSkillPoint(card.GetSkillPoint() - 1);

            if (SceneManager.Instance)
            {
                SceneManager.Instance.CardBack.ProcessReceivedCardSkillLevelUp(card, skillIndex);
            }
        }
        else
        {
            Debug.Log("ProcessReceivedCardSkillLevelUp() : Can not find the card gid=" + cardGID);
        }
    }

    /// <summary>
    /// Refunds every level of skills 1 to 6 as points and zeroes them. Example: levels 2, 0, 1, 0,
    /// 0, 3 return 6 points. The view is refreshed only while the card-back panel is open.
    /// </summary>
    public void ProcessReceivedCardSkillReset(long cardGID, int costToReset)
    {
        PlayerCard card = GetOwnedPlayerCardByGID(cardGID);
        if (card != null)
        {
            int numTotalSkillLevel = 0;
            for (int j = 1; j < 7; ++j)
            {
                numTotalSkillLevel += card.GetSkillLevel(j);
                card.SetSkillLevel(j, 0);
            }
            card.SetSkillPoint(card.GetSkillPoint() + numTotalSkillLevel);

            if (SceneManager.Instance && SceneManager.Instance.CardBack != null &&
                SceneManager.Instance.CardBack.CardBackObj.activeSelf)
            {
                SceneManager.Instance.CardBack.ProcessReceivedCardSkillReset(card);
            }
        }
        else
        {
            Debug.Log("ProcessReceivedCardSkillReset() : Can not find the card gid=" + cardGID);
        }
    }

    /// <summary>
    /// Begins the first attempt at a dungeon floor. It resets the try count to 1, has the
    /// deck-select scene save its deck id, shows a receiving notice, and hands the requests to
    /// StartFirstBattle_Sub. Always returns true.
    /// </summary>
    public bool StartFirstBattle(int dungeonIndex, int difficulty, int floorIndex, int NormalTicket, int PremiumTicket)
    {
        Debug.Log("StartFirstBattle");
        PopupManager.Instance.ClearQuestPopup();

        BattleTryCount = 1;

        if (SceneManager.Instance.DeckSelectScene != null)
        {
            SceneManager.Instance.DeckSelectScene.SaveDeckId();
        }

        NetworkManager.RPGMInterface.PushNetworkNotice("STR_POPUP_MSG_RECEIVING_DATA");
        StartCoroutine(StartFirstBattle_Sub(dungeonIndex, difficulty, floorIndex, NormalTicket, PremiumTicket));

        return true;
    }

    /// <summary>
    /// After half a second, it sends a deck change only when the play deck differs from the last
    /// battle's, then sets the dungeon on PVEManager. It then requests a retry when BattleTryType
    /// is OneMore, or opens the floor otherwise. The try type is reset only after it is read, so
    /// the next start defaults to opening.
    /// </summary>
    public IEnumerator StartFirstBattle_Sub(int dungeonIndex, int difficulty, int floorIndex, int NormalTicket, int PremiumTicket)
    {
        yield return new WaitForSeconds(0.5f);
        if (Instance.CurrentDeckId != Instance.LastBattlePlayDeckId)
        {
            NetworkManager.RPGMInterface.SendSetCurrentPlayerDeck(Instance.CurrentDeckId);
        }

        PVEManager.Instance.SetPlayDungeon(dungeonIndex, difficulty, floorIndex);

        if (BattleTryType == eBattleTry_Type.OneMore)
        {
            NetworkManager.RPGMInterface.SendPktRetryDungeonFloor(NormalTicket, PremiumTicket);
        }
        else
        {
            NetworkManager.RPGMInterface.SendOpenDungeonFloor(dungeonIndex, difficulty, floorIndex, NormalTicket, PremiumTicket);
        }
        bLastBattlePlayerWin = false;
        BattleTryType = eBattleTry_Type.None;
    }

    /// <summary>
    /// Wanted-dungeon counterpart of StartFirstBattle, using the same setup before handing off to
    /// StartFirstBattle_Wanted. Always returns true.
    /// </summary>
    public bool StartFirstBattleWanted(int dungeonIndex, int floorIndex)
    {
        Debug.Log("StartFirstBattleWanted");
        PopupManager.Instance.ClearQuestPopup();

        BattleTryCount = 1;

        if (SceneManager.Instance.DeckSelectScene != null)
        {
            SceneManager.Instance.DeckSelectScene.SaveDeckId();
        }

        NetworkManager.RPGMInterface.PushNetworkNotice("STR_POPUP_MSG_RECEIVING_DATA");
        StartCoroutine(StartFirstBattle_Wanted(dungeonIndex, floorIndex));

        return true;
    }

    /// <summary>
    /// Same steps as StartFirstBattle_Sub for a wanted dungeon, but with no retry branch; the floor
    /// is always opened.
    /// </summary>
    public IEnumerator StartFirstBattle_Wanted(int dungeonIndex, int floorIndex)
    {
        yield return new WaitForSeconds(0.5f);

        if (Instance.CurrentDeckId != Instance.LastBattlePlayDeckId)
        {
            NetworkManager.RPGMInterface.SendSetCurrentPlayerDeck(Instance.CurrentDeckId);
        }

        PVEManager.Instance.SetPlayWantedDungeon(dungeonIndex, floorIndex);

        Debug.Log("StartFirstBattle_Wanted     dungeonIndex : " + dungeonIndex + " floor : " + floorIndex);
        NetworkManager.RPGMInterface.SendPktOpenWantedDungeonFloor(dungeonIndex, floorIndex);


        bLastBattlePlayerWin = false;

        BattleTryType = eBattleTry_Type.None;
    }

    /// <summary>
    /// Allows three attempts in total, counting the first. From 1 the count goes to 2 and then 3,
    /// sending a battle request each time; at 3 it refuses and returns false.
    /// </summary>
    public bool RetryBattle()
    {
        Debug.Log("RetryBattle try=" + BattleTryCount);
        if (BattleTryCount < 3)
        {
            BattleTryCount++;
            NetworkManager.RPGMInterface.SendDungeonBattle();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Clears the list object held so far and then keeps a reference to expTable. Anyone still
    /// holding the old list sees it emptied, and later changes to expTable show here.
    /// </summary>
    public void SetLevelUpSoltList( List< Protocol.CardBrief > expTable )
    {
        LevelUpSlotList.Clear();
        LevelUpSlotList = expTable;
    }

    public List< Protocol.CardBrief > GetLevelUpSoltList()
    {
        return LevelUpSlotList;
    }

    public enum eBattleTry_Type : int
    {
        None = 0,
        OneMore,
        NextFloor,
    }

    /// <summary>
    /// Copies the five reward fields one by one into the stored struct.
    /// </summary>
    public void SetPVPRewardData(stPVPReward reward)
    {
        PVPRewardData.LeagueFlag = reward.LeagueFlag;
        PVPRewardData.LeagueType = reward.LeagueType;
        PVPRewardData.Rating = reward.Rating;
        PVPRewardData.Exp = reward.Exp;
        PVPRewardData.Gold = reward.Gold;
    }

    public stPVPReward GetPVPRewardData()
    {
        return PVPRewardData;
    }

    public void InitPVPRewardData()
    {
        PVPRewardData.LeagueFlag = 0;
        PVPRewardData.LeagueType = 0;
        PVPRewardData.Rating = 0;
        PVPRewardData.Exp = 0;
        PVPRewardData.Gold = 0;
    }

    
    /// <summary>
    /// Recounts from OwnedCardList: race 23 counts as joker, 26 as pack, 24 as neither, and every
    /// other race as normal. NormalCardCount_Error is then added. Example: 40 normal cards with an
    /// error count of 3 give 43.
    /// </summary>
    public void UpdateCardCount()
    {
        NormalCardCount = 0;
        JokerCardCount = 0;
        CardPackCount = 0;

        foreach (PlayerCard card in OwnedCardList)
        {
            if (card.GetRace() == 23)
            {
                JokerCardCount++;
            }
			else if (card.GetRace() == 26)
			{
				CardPackCount++;
			}
            else if (card.GetRace() != 24)
            {
                NormalCardCount++;
            }
        }

        NormalCardCount += NormalCardCount_Error;

        Debug.Log(string.Format("normal cards={0}, joker cards={1}, cardpack cards={2}, err={3}", NormalCardCount, JokerCardCount, CardPackCount, NormalCardCount_Error));
    }

    /// <summary>
    /// Incremental form of the same classification, +1 or -1 by bAdd; it does not add the error
    /// count.
    /// </summary>
    public void ModifyCardCount(PlayerCard card, bool bAdd)
    {
        int jokerModifier = 0;
        int normalModifier = 0;
		int packModifier = 0;

        if (card.GetRace() == 23)
        {
            jokerModifier = bAdd ? 1 : -1;
        }
		else if (card.GetRace() == 26)
		{
			packModifier = bAdd ? 1 : -1;
		}
        else if (card.GetRace() != 24)
        {
            normalModifier = bAdd ? 1 : -1;
        }

        NormalCardCount += normalModifier;
        JokerCardCount += jokerModifier;
		CardPackCount += packModifier;
    }

    public void ResetErrorCard()
    {
        NormalCardCount_Error = 0;
    }

    public void AddErrorCard(int amount)
    {
        NormalCardCount_Error += amount;
    }

    /// <summary>
    /// Stores the capacity and derives the expansion count as (capacity - 25) / 25 with integer
    /// division. Example: 75 gives 2 and 60 gives 1. The joker and pack limits are fixed at
    /// 10000000.
    /// </summary>
    public void SetInventoryMax(int newMaxInventory)
    {
        int expansion = (newMaxInventory - DEFAULT_INVEN_SIZE) / CARDS_PER_EXPANSION;
        SetInventoryExpansionCount(expansion);

        NormalCardCountMax = newMaxInventory;
        
        // Joker and other limits.
        JokerCardCountMax = 10000000;
        CardPackCountMax = 10000000;
    }

    public void SetInventoryExpansionMax(int extensionMax)
    {
        InventoryExpansionMax = extensionMax;
    }

    public void SetInventoryExpansionCount(int expansion)
    {
        InvenExpansionCount = expansion;
    }

    /// <summary>
    /// False once the normal count reaches the maximum. Before SetInventoryMax runs the maximum is
    /// 0, so every purchase is refused.
    /// </summary>
    public bool CanBuyNewCard()
    {
        if (NormalCardCount >= NormalCardCountMax)
            return false;

        return true;
    }

    public bool CanBuyNewJokerCard()
    {
        if (JokerCardCount >= JokerCardCountMax)
            return false;

        return true;
    }

    public bool CanBuyInvenExpansion()
    {
        return NormalCardCountMax < InventoryExpansionMax;
    }

    public int MaxInventoryCount
    {
        get
        {
            return NormalCardCountMax;
        }
    }

    /// <summary>
    /// Builds the expansion prompt. The price comes from shop item 31 plus the expansion count. The
    /// template gets the current count, current max, count after buying, max after one more
    /// expansion, and the rune price. Example: 48 of 50 with 3 cards to buy and 1 expansion uses
    /// item 32 and fills 48, 50, 51, 75.
    /// </summary>
    public string GetMessageTextForBuyingExpansion(int numCardsToBuy)
    {
        DataShopItem data = DataShopItem.GetByID(31 + InvenExpansionCount);
        int amount = data.GetRune();

        string strTemplate = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_INVEN_EXTEND");

        string rst = string.Format(strTemplate,
            NormalCardCount,
            NormalCardCountMax,
            NormalCardCount + numCardsToBuy,
            NormalCardCountMax + CARDS_PER_EXPANSION,
            amount);

        return rst;
    }


    /// <summary>
    /// Normal mode shows count/max, with the count in red markup once full. Limited PvE shows its
    /// list size over a fixed 24, and other modes give an empty string.
    /// </summary>
    public string GetCardCapacityText()
    {
        if (SceneManager.GameModeType == EGameMode_Type.GameMode_Normal)
        {
            if (NormalCardCount >= NormalCardCountMax)
            {
                return string.Format("[ff0000]{0}[-]/{1}", NormalCardCount, NormalCardCountMax);
            }
            else
            {
                return string.Format("{0}/{1}", NormalCardCount, NormalCardCountMax);
            }
        }
        else if (SceneManager.GameModeType == EGameMode_Type.GameMode_LimitedPVE)
        {
            return string.Format("{0}/{1}", LimitedModeCardList.Count, 24);
        }

        return string.Empty;
    }

    /// <summary>
    /// Queues a card, looked up in the current mode's list, at most once. An unknown GID or one
    /// already queued changes nothing.
    /// </summary>
    public void AddCardForSell(long inUniqueID)
    {
        PlayerCard pTargetCard = GetOwnedPlayerCardByGID(inUniqueID);

        if (pTargetCard != null)
        {
            for (int i = 0; i < ForSellCardList.Count; i++)
            {
                if (ForSellCardList[i].GetUniqueID() == inUniqueID)
                {
                    return;
                }
            }
            ForSellCardList.Add(pTargetCard);
        }
        else
            return;
    }

    /// <summary>
    /// Removes the first queued card with the GID; breaking right after removal stops the loop on
    /// the shifted list.
    /// </summary>
    public void RemoveCardForSell(long inUniqueID)
    {
        for (int i = 0; i < ForSellCardList.Count; i++)
        {
            if (ForSellCardList[i].GetUniqueID() == inUniqueID)
            {
                ForSellCardList.Remove(ForSellCardList[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Trade-queue counterpart of AddCardForSell, with the same lookup and duplicate rule.
    /// </summary>
    public void AddCardTrade(long inUniqueID)
    {
        PlayerCard pTargetCard = GetOwnedPlayerCardByGID(inUniqueID);

        if (pTargetCard != null)
        {
            for (int i = 0; i < CardTradeList.Count; i++)
            {
                if (CardTradeList[i].GetUniqueID() == inUniqueID)
                {
                    return;
                }
            }
            CardTradeList.Add(pTargetCard);
        }
        else
            return;
    }

    public void RemoveCardTrade(long inUniqueID)
    {
        for (int i = 0; i < CardTradeList.Count; i++)
        {
            if (CardTradeList[i].GetUniqueID() == inUniqueID)
            {
                CardTradeList.Remove(CardTradeList[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Counts queued sale cards whose rarity equals inRarity.
    /// </summary>
    public int GetRarityCardNumForSell(int inRarity)
    {
        int nCardNum = 0;
        for (int i = 0; i < ForSellCardList.Count; i++)
        {
            if (ForSellCardList[i].GetRarity() == inRarity)
            {
                nCardNum++;
            }
        }
        return nCardNum;
    }

    public void AddAllBronzeCardForSell()
    {
        for (int i = 0; i < OwnedCardList.Count; i++)
        {
            if (OwnedCardList[i].GetRace() == 23)
                continue;
            if (OwnedCardList[i].GetRarity() != 0)
                continue;
        }
    }

    public void RemoveAllCardForSell()
    {
        ForSellCardList.RemoveRange(0, ForSellCardList.Count);
    }

    public void RemoveAllCardTrade()
    {
        CardTradeList.RemoveRange(0, CardTradeList.Count);
    }

    /// <summary>
    /// Sums a fixed price per queued card that triples with each rarity step: 10, 30, 90, 270, 810.
    /// Other rarities add nothing. Example: two rarity-0 cards and one rarity-2 card give 110.
    /// </summary>
    public int GetTotalCardSellPrice()
    {
        int nTotalSellPrice = 0;
        for (int i = 0; i < ForSellCardList.Count; i++)
        {
            if (ForSellCardList[i].GetRarity() == 0)
                nTotalSellPrice += 10;
            else if (ForSellCardList[i].GetRarity() == 1)
                nTotalSellPrice += 30;
            else if (ForSellCardList[i].GetRarity() == 2)
                nTotalSellPrice += 90;
            else if (ForSellCardList[i].GetRarity() == 3)
                nTotalSellPrice += 270;
            else if (ForSellCardList[i].GetRarity() == 4)
                nTotalSellPrice += 810;
        }

        return nTotalSellPrice;
    }

    /// <summary>
    /// Returns the GIDs of queued sale cards in queue order, as a new list the caller may change.
    /// </summary>
    public List<long> GetSellCardList()
    {
        List<long> rSellGIDList = new List<long>();
        for (int i = 0; i < ForSellCardList.Count; i++)
        {
            rSellGIDList.Add(ForSellCardList[i].GetUniqueID());
        }

        return rSellGIDList;
    }

    public List<long> GetCardTradeList()
    {
        List<long> rSellGIDList = new List<long>();
        for (int i = 0; i < CardTradeList.Count; i++)
        {
            rSellGIDList.Add(CardTradeList[i].GetUniqueID());
        }

        return rSellGIDList;
    }

	public int GetNormalCardCount()
	{
		return NormalCardCount;
	}

    /// <summary>
    /// Returns the count behind a special pseudo-card. 101 and 102 read the ticket counts; other
    /// IDs match a card-pack stack first, then a joker stack, by nType. Returns 0 when nothing
    /// matches.
    /// </summary>
    public int GetSpecialCardNum(long inGID)
    {
        if (inGID == 101L)
        {
            return MyNormalTicketCount;
        }
        else if (inGID == 102L)
        {
            return MyPremiumTicketCount;
        }

        for (int i = 0; i < CardPackList.Count; ++i)
        {
            if (CardPackList[i].nType == inGID)
                return CardPackList[i].nCount;
        }

        for (int i = 0; i < JokerCardList.Count; ++i)
        {
            if (JokerCardList[i].nType == inGID)
                return JokerCardList[i].nCount;
        }
        return 0;
    }

    /// <summary>
    /// Overwrites the count of an existing stack, even to 0 or below, and adds a stack only for a
    /// positive count. The element is copied out, changed and stored back, so the update reaches
    /// the list even if stJokerCard is a value type.
    /// </summary>
    public void SetJokerCard(int inType, int inCount)
    {
        bool bFind = true;

        for (int i = 0; i < JokerCardList.Count; ++i)
        {
            if (JokerCardList[i].nType == inType)
            {
                stJokerCard PrevJokerCard = JokerCardList[i];
                PrevJokerCard.nCount = inCount;
                JokerCardList[i] = PrevJokerCard;
                bFind = false;

                break;
            }
        }

        if (bFind && inCount > 0)
        {
            stJokerCard NewJokerCard = new stJokerCard();
            NewJokerCard.nType = inType;
            NewJokerCard.nCount = inCount;

            JokerCardList.Add(NewJokerCard);
        }
    }

    /// <summary>
    /// Adds a signed delta to a stack. When the total would be 0 or less, the stack and its owned
    /// pseudo-card are removed. Example: a stack of 2 with -2 is removed, while -1 leaves 1. A new
    /// stack is created only for a positive delta.
    /// </summary>
    public void AddJokerCard(int inType, int inCount)
    {
        bool bFind = true;

        for (int i = 0; i < JokerCardList.Count; ++i)
        {
            if (JokerCardList[i].nType == inType)
            {
                if (JokerCardList[i].nCount + inCount <= 0)
                {
                    RemoveSpecialCard(JokerCardList[i].nType);
                    JokerCardList.Remove(JokerCardList[i]);
                }
                else
                {
                    stJokerCard PrevJokerCard = JokerCardList[i];
                    PrevJokerCard.nCount += inCount;
                    JokerCardList[i] = PrevJokerCard;
                }

                bFind = false;

                break;
            }
        }

        if (bFind && inCount > 0)
        {
            stJokerCard NewJokerCard = new stJokerCard();
            NewJokerCard.nType = inType;
            NewJokerCard.nCount = inCount;

            JokerCardList.Add(NewJokerCard);
        }
    }

    /// <summary>
    /// Card-pack counterpart of SetJokerCard, with the same overwrite and creation rules.
    /// </summary>
    public void SetCardPack(int inType, int inCount)
    {
        bool bFind = true;

        for (int i = 0; i < CardPackList.Count; ++i)
        {
            if (CardPackList[i].nType == inType)
            {
                stJokerCard PrevJokerCard = CardPackList[i];
                PrevJokerCard.nCount = inCount;
                CardPackList[i] = PrevJokerCard;
                bFind = false;

                break;
            }
        }

        if (bFind && inCount > 0)
        {
            stJokerCard NewJokerCard = new stJokerCard();
            NewJokerCard.nType = inType;
            NewJokerCard.nCount = inCount;

            CardPackList.Add(NewJokerCard);
        }
    }

    /// <summary>
    /// Card-pack counterpart of AddJokerCard; a total of 0 or less removes the stack and its
    /// pseudo-card.
    /// </summary>
    public void AddCardPack(int inType, int inCount)
    {
        bool bFind = true;

        for (int i = 0; i < CardPackList.Count; ++i)
        {
            if (CardPackList[i].nType == inType)
            {
                if (CardPackList[i].nCount + inCount <= 0)
                {
                    RemoveSpecialCard(CardPackList[i].nType);
                    CardPackList.Remove(CardPackList[i]);
                }
                else
                {
                    stJokerCard PrevJokerCard = CardPackList[i];
                    PrevJokerCard.nCount += inCount;
                    CardPackList[i] = PrevJokerCard;
                }

                bFind = false;

                break;
            }
        }

        if (bFind && inCount > 0)
        {
            stJokerCard NewJokerCard = new stJokerCard();
            NewJokerCard.nType = inType;
            NewJokerCard.nCount = inCount;

            CardPackList.Add(NewJokerCard);
        }
    }

    /// <summary>
    /// Records an item number. Duplicates are kept, and FindOneTimeItem only tests whether the
    /// number is present.
    /// </summary>
    public void AddOneTimeItem(int inItem)
    {
        OneTimeItemList.Add(inItem);
    }

    public bool FindOneTimeItem(int nItemIndex)
    {
        foreach (int nItem in OneTimeItemList)
        {
            if (nItem == nItemIndex)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Forgets both purchase maps, so every shop id then reads as 0 purchases.
    /// </summary>
    public void ResetPurchaseCount()
    {
        mapShopId2CardPurchaseCount.Clear();
        mapShopId2ItemPurchaseCount.Clear();
    }
    
    /// <summary>
    /// Replaces any earlier count for the id.
    /// </summary>
    public void SetCardPurchaseCount(int shopId, int count)
    {
        mapShopId2CardPurchaseCount[shopId] = count;
    }

    public void SetItemPurchaseCount(int shopId, int count)
    {
        mapShopId2ItemPurchaseCount[shopId] = count;
    }

    public int GetCardPurchaseCount(int shopId)
    {
        if (!mapShopId2CardPurchaseCount.ContainsKey(shopId))
            return 0;

        return mapShopId2CardPurchaseCount[shopId];
    }

    public int GetItemPurchaseCount(int shopId)
    {
        if (!mapShopId2ItemPurchaseCount.ContainsKey(shopId))
            return 0;
        
        return mapShopId2ItemPurchaseCount[shopId];
    }


    /// <summary>
    /// An entry must be shown in the shop and, when its limit is positive, bought fewer times than
    /// the limit. Types 7000 and 7777 are counted in the card map, all others in the item map.
    /// Example: a limit of 3 with 3 purchases gives false; a limit of 0 never blocks.
    /// </summary>
    public bool IsPurchasableItem(stShop_ItemData item)
    {
        if (!item.IsShownInShop)
            return false;


        int purchaseCount;
        if (item.Type == 7000 || item.Type == 7777)
        {
            purchaseCount = GetCardPurchaseCount(item.Id);
        }
        else
        {
            purchaseCount = GetItemPurchaseCount(item.Id);
        }

        if (item.PurchaseLimit > 0 && purchaseCount >= item.PurchaseLimit)
            return false;

        return true;
    }


    /// <summary>
    /// Returns the first entry that passes IsPurchasableItem, and the recommended flag when asked,
    /// searching the item list before the card list. Both outputs stay -1 when nothing qualifies.
    /// </summary>
    public bool FindFirstPurchasableItem(bool checkRecommended, out int itemType, out int itemShopId)
    {
        itemType = -1;
        itemShopId = -1;

        List<stShop_ItemData> itemList = ShopManager.Instance.GetItemList();
        foreach (stShop_ItemData item in itemList)
        {
            if (!IsPurchasableItem(item))
                continue;

            if (checkRecommended && !item.IsRecommend)
                continue;

            itemType = item.Type;
            itemShopId = item.Id;
            return true;
        }

        List<stShop_ItemData> cardList = ShopManager.Instance.GetCardList();
        foreach (stShop_ItemData item in cardList)
        {
            if (!IsPurchasableItem(item))
                continue;

            if (checkRecommended && !item.IsRecommend)
                continue;

            itemType = item.Type;
            itemShopId = item.Id;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Prefers the first purchasable recommended entry and falls back to the first purchasable one
    /// of any kind. When neither exists, both properties become -1.
    /// </summary>
    public void UpdateRecommendedItem()
    {
        int itemType;
        int itemShopId;

        bool bFindRecommended = FindFirstPurchasableItem(true, out itemType, out itemShopId);
        if (!bFindRecommended)
        {
            FindFirstPurchasableItem(false, out itemType, out itemShopId);
        }

        this.recommendedItemType = itemType;
        this.recommendedItemShopId = itemShopId;
    }
}
