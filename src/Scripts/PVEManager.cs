// 레벨 모드, stLevelClearData.LevelClearData 인덱스도 난이도 값이다.
global using EDUNGEON_LEVEL_MODE = EDUNGEON_DIFFICULTY;
global using ELevelType = EDUNGEON_DIFFICULTY;

using UnityEngine;

// 던전 난이도 = DataDungeon 의 레벨 인덱스
public enum EDUNGEON_DIFFICULTY
{
    /// <summary>
    /// Values 0 to 4 index DifficultyTags and choose DataDungeon's Name1 to Name5 and its level;
    /// MAX is 5, the count of real difficulties.
    /// </summary>
    ED_NORMAL,
    ED_NIGHTMARE,
    ED_HELL,
    ED_BOSSRUSH,
    ED_LIMIT_INFINITE,
    MAX,

    /// <summary>
    /// The aliases come after MAX and only reuse values already given, so MAX stays 5.
    /// </summary>
    BOSSRUSH = ED_BOSSRUSH,
    EDLM_BOSSRUSH = ED_BOSSRUSH,
    EDLM_LIMIT = ED_LIMIT_INFINITE,
    LIMIT_FLOOR = ED_LIMIT_INFINITE,
}

public enum EDUNGEON_TYPE
{
    EDT_MONSTER,
    EDT_WANTED,
}

// 플레이 중인 던전(일반/현상수배)과 던전, 난이도, 층 이름
public class PVEManager : MonoBehaviour
{
    private static PVEManager _instance;

    private static readonly string[] DifficultyTags =
    {
        "STR_DUNGEON_DIFFICULTY_NORMAL",
        "STR_DUNGEON_DIFFICULTY_NIGHTMARE",
        "STR_DUNGEON_DIFFICULTY_HELL",
        "STR_DUNGEON_DIFFICULTY_BOSSRUSH",
        "STR_DUNGEON_DIFFICULTY_LIMIT",
    };

    /// <summary>
    /// The dungeon being played, written by SetPlayDungeon or SetPlayWantedDungeon and read by the
    /// GetPlay name methods and the defeat tooltip; all three are 0 until set.
    /// </summary>
    int mPlayDungeon = 0;
    int mPlayDifficulty = 0;
    int mPlayFloor = 0;

    public static PVEManager Instance
    {
        get
        {
            // An existing PVEManager in the scene is used before one is created on a new
            // GameObject; Awake then keeps it across scene loads.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PVEManager)) as PVEManager;
                if (_instance == null)
                {
                    _instance = new GameObject("PVEManager").AddComponent<PVEManager>();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public void SetPlayDungeon(int dungeonIndex, int difficulty, int floorIndex)
    {
        mPlayDungeon = dungeonIndex;
        mPlayDifficulty = difficulty;
        mPlayFloor = floorIndex;
    }

    public void GetPlayDungeon(out int dungeonIndex, out int difficulty, out int floorIndex)
    {
        dungeonIndex = mPlayDungeon;
        difficulty = mPlayDifficulty;
        floorIndex = mPlayFloor;
    }

    // 현상수배 던전은 난이도가 없다.
    public void SetPlayWantedDungeon(int dungeonIndex, int floorIndex)
    {
        // Difficulty 0 makes the name lookups use Name1 and the first level of the dungeon.
        SetPlayDungeon(dungeonIndex, 0, floorIndex);
    }

    static string Localize(string key)
    {
        // An empty or null key gives an empty string without a lookup, so a missing name or tag
        // prints as a blank; keys are looked up in table 0.
        return string.IsNullOrEmpty(key) ? string.Empty : RPGMLocalization.instance.Get(0, key);
    }

    public string GetDungeonNameTag(int dungeonIndex)
    {
        // Difficulty 0 always gives the Name1 tag.
        return GetDungeonNameTag(dungeonIndex, 0);
    }

    // DataDungeon Name1..Name5 = 난이도별 이름
    string GetDungeonNameTag(int dungeonIndex, int difficulty)
    {
        DataDungeon data = DataDungeon.GetByID(dungeonIndex);
        if (data == null)
            return string.Empty;

        // 1 to 4 choose Name2 to Name5; 0 and any other value, such as -1 or 5, fall back to
        // Name1. Example: ED_BOSSRUSH (3) gives Name4.
        switch (difficulty)
        {
        case 1: return data.GetName2();
        case 2: return data.GetName3();
        case 3: return data.GetName4();
        case 4: return data.GetName5();
        }
        return data.GetName1();
    }

    public string GetDungeonDifficultyTag(int difficulty)
    {
        // Out of range gives an empty tag, which Localize turns into an empty string. Example: MAX
        // (5) is past the five tags.
        if (difficulty < 0 || difficulty >= DifficultyTags.Length)
            return string.Empty;
        return DifficultyTags[difficulty];
    }

    public string GetDungeonDifficultyTag(EDUNGEON_DIFFICULTY difficulty)
    {
        return GetDungeonDifficultyTag((int)difficulty);
    }

    public string GetDungeonNameDifficultyString(int dungeonIndex, int difficulty)
    {
        return Localize(GetDungeonNameTag(dungeonIndex, difficulty));
    }

    string GetFloorName(int dungeonIndex, int difficulty, int floorIndex)
    {
        DataDungeon data = DataDungeon.GetByID(dungeonIndex);
        // Both range checks come before GetLevels and GetFloors, so a bad difficulty or floor
        // index gives an empty name instead of indexing past the data.
        if (data == null || difficulty < 0 || difficulty >= data.GetLevelsCount())
            return string.Empty;

        DataDungeonLevel level = data.GetLevels(difficulty);
        if (floorIndex < 0 || floorIndex >= level.GetFloorsCount())
            return string.Empty;
        return Localize(level.GetFloors(floorIndex).GetFloorName());
    }

    public string GetDungeonDifficultyFloorString(int dungeonIndex, int difficulty, int floorIndex)
    {
        // When the floor name is empty the result ends in a space.
        return string.Format("{0} {1}", GetDungeonNameDifficultyString(dungeonIndex, difficulty), GetFloorName(dungeonIndex, difficulty, floorIndex));
    }

    public string GetDifficultyFloorString(int difficulty, int floorIndex)
    {
        // Floors print from 1: floorIndex 0 shows as 1F.
        return string.Format("{0} {1}F", Localize(GetDungeonDifficultyTag(difficulty)), floorIndex + 1);
    }

    public string GetPlayDungeonName()
    {
        return GetDungeonNameDifficultyString(mPlayDungeon, mPlayDifficulty);
    }

    public string GetPlayFloorName()
    {
        return GetFloorName(mPlayDungeon, mPlayDifficulty, mPlayFloor);
    }

    public string GetDungeonDefeatTooltipTitle()
    {
        return Localize("STR_DUNGEON_DEFEAT_TOOLTIP_TITLE");
    }

    public string GetDungeonDefeatTooltipMessage()
    {
        // The localized message gets the dungeon-and-floor string of the current play as its {0}.
        return string.Format(Localize("STR_DUNGEON_DEFEAT_TOOLTIP_MSG"), GetDungeonDifficultyFloorString(mPlayDungeon, mPlayDifficulty, mPlayFloor));
    }

    // 현상수배 조직 / 그룹 이름 (DungeonScene1, DungeonScene2 와 같은 키)
    public string GetPlayWantedDungeonName()
    {
        // The number after the literal 0 is the dungeon index plus one: mPlayDungeon 0 gives
        // STR_GUILD_NAME_ORGANIZATION01.
        return Localize("STR_GUILD_NAME_ORGANIZATION0" + (mPlayDungeon + 1));
    }

    public string GetPlayWantedFloorName()
    {
        // mPlayDungeon 1 and mPlayFloor 2 give STR_GUILD_NAME_ORGANIZATION02_GROUP03.
        return Localize("STR_GUILD_NAME_ORGANIZATION0" + (mPlayDungeon + 1) + "_GROUP0" + (mPlayFloor + 1));
    }

    // 제한 PvE 층 이름: 전투 중에는 다음 층(+1), 결과에서는 이긴 뒤 올라간 층(+0)
    public string GetLimitedPVEPlayFloorName(int offset)
    {
        // Reads LimitedPVEScene.Floor, not the stored floor: floor 4 with offset 1 prints 5 during
        // battle.
        return string.Format(Localize("STR_Result_LimitedChallengeMode_Text_FloorNumber"), LimitedPVEScene.Floor + offset);
    }
}
