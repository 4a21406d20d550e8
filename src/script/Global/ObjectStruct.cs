/*
 * Holds floor clear and unlock flags for each difficulty, plus progress counts for each quest, as
 * plain structs. stLevelClearData owns one stFloorClearData per difficulty and forwards
 * range-checked queries to it. The first three difficulties are sized from FloorCount, index 3
 * from BossFloorCount and index 4 from LimitFloorCount. Methods are called on array elements in
 * place, so their changes land in the stored structs rather than in copies. The quest struct's
 * Clear, SetData and GetQtyAt use curQty unchecked, so its Init must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.XPath;


public struct stLevelClearData
{
    public stFloorClearData[] LevelClearData;

    public int FloorCount;
    public int BossFloorCount;
    public int LimitFloorCount;

    public void Init(int difficultyCnt, int floorCnt, int bossRushCnt, int limitFloorCnt)
    {
        LevelClearData = new stFloorClearData[difficultyCnt];
        FloorCount = floorCnt;
        BossFloorCount = bossRushCnt;
        LimitFloorCount = limitFloorCnt;

        // Difficulties past index 4 get no arrays. Their floor methods then see null and report no
        // clears, a last floor of -1 and nothing unlocked, while IsClearAllFloor treats them as
        // cleared.
        for (int i = 0; i < difficultyCnt; ++i)
        {
            if (i < 3)
            {
                LevelClearData[i].Init(floorCnt);
            }
            else if (i == 3)
            {
                LevelClearData[i].Init(bossRushCnt);
            }
            else if (i == 4)
            {
                LevelClearData[i].Init(limitFloorCnt);
            }
            
        }
    }

    public void Clear(int difficultyCnt)
    {
        for (int i = 0; i < difficultyCnt; ++i)
        {
            if (i < 3)
            {
                LevelClearData[i].Clear(FloorCount);
            }
            else if (i == 3)
            {
                LevelClearData[i].Clear(BossFloorCount);
            }
            else if (i == 4)
            {
                LevelClearData[i].Clear(LimitFloorCount);
            }
        }
    }

    public bool IsClearAllLevel()
    {
        // The limit-floor difficulty is skipped, and any difficulty whose arrays were never
        // created counts as cleared.
        for (int i = 0; i < LevelClearData.Length; ++i)
        {
            if (i == (int)ELevelType.LIMIT_FLOOR)
            {
                continue;
            }

            if (false == LevelClearData[i].IsClearAllFloor())
            {
                return false;
            }
        }

        return true;
    }

    public bool IsClearFloor(int difficulty, int floor)
    {
        if (difficulty >= 0 && difficulty < LevelClearData.Length)
        {
            return LevelClearData[difficulty].IsClearFloor(floor);
        }

        return false;
    }

    public int GetLastClearFloor(int difficulty)
    {
        if (difficulty >= 0 && difficulty < LevelClearData.Length)
        {
            return LevelClearData[difficulty].GetLastClearFloor();
        }

        // An out-of-range difficulty yields 0, unlike a valid difficulty with no clears, which
        // yields -1.
        return 0;
    }

    public bool IsFloorUnlocked(int difficulty, int floor)
    {
        if (difficulty >= 0 && difficulty < LevelClearData.Length)
        {
            return LevelClearData[difficulty].IsFloorUnlocked(floor);
        }

        return false;
    }
};

public struct stFloorClearData
{
    public bool[] FloorClearData;
    public bool[] FloorUnlockData;

    public void Init(int floorCnt)
    {
        // A floor count of zero or less leaves both arrays null, and the other methods treat that
        // as an empty difficulty.
        if (floorCnt > 0)
        {
            FloorClearData = new bool[floorCnt];
            FloorUnlockData = new bool[floorCnt];
        }
    }

    public void Clear(int floorCnt)
    {
        // floorCnt must not exceed the array length.
        if (null == FloorClearData) return;

        for (int i = 0; i < floorCnt; ++i)
        {
            FloorClearData[i] = false;
            FloorUnlockData[i] = false;
        }
    }

    /// <summary>
    /// data must hold at least FloorClearData.Length entries. Clearing floor i unlocks floor i+1,
    /// and floor 0's unlock flag is never set here. Example: data of true, false, true gives clears
    /// of true, false, true and sets the unlocks of floors 1 and 2 to true and false.
    /// </summary>
    public void SetData(List<bool> data)
    {
        if (null == FloorClearData) return;

        for (int i = 0; i < FloorClearData.Length; ++i)
        {
            FloorClearData[i] = data[i];

            if ((i + 1) < FloorClearData.Length)
            {
                FloorUnlockData[i + 1] = data[i];
            }
        }
    }

    public bool IsClearFloor(int floor)
    {
        if (null == FloorClearData) return false;

        if (floor >= 0 && floor < FloorClearData.Length)
        {
            return FloorClearData[floor];
        }

        return false;
    }

    public bool IsClearAllFloor()
    {
        if (null == FloorClearData) return true;

        for (var i = 0; i < FloorClearData.Length; ++i)
        {
            if (FloorClearData[i] == false)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns the index of the last floor in the unbroken run of clears that starts at floor 0.
    /// Example: true, true, false, true gives 1, and an uncleared first floor gives -1.
    /// </summary>
    public int GetLastClearFloor()
    {
        int lastClearFloor = -1;
        if (null == FloorClearData)
        {
            return lastClearFloor;
        }

        for (int i = 0; i < FloorClearData.Length; ++i)
        {
            if (false == FloorClearData[i])
            {
                return lastClearFloor;
            }

            lastClearFloor = i;
        }

        return lastClearFloor;
    }

    public bool IsFloorUnlocked(int floor)
    {
        if (null == FloorUnlockData)
        {
            return false;
        }

        if (floor >= 0 && floor < FloorUnlockData.Length)
        {
            return FloorUnlockData[floor];
        }

        return false;
    }
};

public struct stQuestClearData
{
    public int questId;
    public int[] curQty;
    public int curSumQty;
    public int totalSumQty;
    public bool bQuestClear;
    public bool bGotReward;
    
    /// <summary>
    /// Does not reset curSumQty or bGotReward; Clear or SetData sets those.
    /// </summary>
    public void Init(int quest, int totalQty, int numObjective)
    {
        questId = quest;
        totalSumQty = totalQty;
        curQty = new int[numObjective];
        bQuestClear = false;
    }

    public void Clear()
    {
        for (int i = 0; i < curQty.Length; ++i)
        {
            curQty[i] = 0;
        }
        curSumQty = 0;
        bQuestClear = false;
        bGotReward = false;
    }

    /// <summary>
    /// data must hold at least one entry per objective. The quest counts as cleared once the summed
    /// quantities reach the total: 3 and 2 against a total of 5 sum to 5, so it is cleared.
    /// </summary>
    public void SetData(List<int> data, bool gotReward)
    {
        curSumQty = 0;
        for (int i = 0; i < curQty.Length; ++i)
        {
            curQty[i] = data[i];
            curSumQty += data[i];
        }

        if (curSumQty >= totalSumQty)
        {
            bQuestClear = true;
        }
        else
        {
            bQuestClear = false;
        }

        bGotReward = gotReward;
    }

    public int GetQtyAt(int idx)
    {
        if (idx >= 0 && idx < curQty.Length)
        {
            return curQty[idx];
        }

        return 0;
    }
};
