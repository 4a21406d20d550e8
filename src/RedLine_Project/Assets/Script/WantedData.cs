/*
 * Keeps per-dungeon progress for wanted dungeons in the static WantedDataList, shared by all
 * callers. SetWantedDungeonClearInfo has to run first, because it lazily builds the table of 8
 * dungeons with 3 floors each. Every other method checks indices against that table, so before the
 * first call it only logs an error and returns a default. Dungeon and quest clear states go from 0
 * to 1 on a battle clear and to 2 when the matching reward method runs. Getters return an empty
 * string, 0 or -1 for a bad index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WantedData
{
	public WantedData() { }

	/// <summary>
	/// These sizes set the table built on first use: the number of dungeons and the floors per
	/// dungeon.
	/// </summary>
	const int MAX_WANTED_DUNGEON = 8;
	const int MAX_WANTED_FLOOR = 3;
	/// <summary>
	/// The shared table is indexed by dungeon index and stays empty until SetWantedDungeonClearInfo
	/// is first called.
	/// </summary>
	public static List<WantedDungeonData> WantedDataList = new List<WantedDungeonData>();

	void Start()
	{
	}

	void Update()
	{
	}

	public static void SetWantedDungeonClearInfo(int DungeonIndex, int inRating, int DungeonClear, List<int> FloorClear, int QuestIndex, int QuestClear)
	{
		// The table is built only once, so later calls overwrite fields of the same entries rather
		// than starting fresh.
		if (WantedDataList.Count == 0)
		{
			for (int i = 0; i < MAX_WANTED_DUNGEON; ++i)
			{
				WantedDungeonData tmpData = new WantedDungeonData();
				for (int j = 0; j < MAX_WANTED_FLOOR; ++j)
				{
					WantedFloorData floorData = new WantedFloorData();
					tmpData.FloorData.Add(floorData);
				}
				WantedDataList.Add(tmpData);
			}
		}

		if (DungeonIndex < 0 || DungeonIndex >= WantedDataList.Count)
		{
			Debug.LogError("SetWantedDungeonClearInfo size[" + WantedDataList.Count + "] dungeonIndex : " + DungeonIndex);
			return;
		}

		WantedDataList[DungeonIndex].DungeonCleared = DungeonClear;
		WantedDataList[DungeonIndex].FloorRating = inRating;
		WantedDataList[DungeonIndex].DungeonIndex = DungeonIndex;
		WantedDataList[DungeonIndex].QuestIndex = QuestIndex;
		WantedDataList[DungeonIndex].QuestCleared = QuestClear;
		// Floor flags are copied in order. Entries past the third floor are logged and dropped,
		// and a shorter list leaves the remaining floors untouched.
		for (int i = 0; i < FloorClear.Count; ++i)
		{
			if (i >= WantedDataList[DungeonIndex].FloorData.Count)
			{
				Debug.LogError("SetWantedDungeonClearInfo floor size[" + WantedDataList[DungeonIndex].FloorData.Count + "] i : " + i);
				break;
			}

			WantedDataList[DungeonIndex].FloorData[i].Cleared = FloorClear[i];
		}
		// Marks this dungeon entry as filled by this method.
		WantedDataList[DungeonIndex].bReceivedData = true;
	}

	public static void SetWantedDungeonInfo(int DungeonIndex, List<string> CardList1, List<string> CardList2, List<string> CardList3)
	{
		if (DungeonIndex < 0 || DungeonIndex >= WantedDataList.Count)
		{
			Debug.LogError("SetWantedDungeonInfo size[" + WantedDataList.Count + "] dungeonIndex : " + DungeonIndex);
			return;
		}
		// The three lists are passed in a fixed order with floor positions 0, 1 and 2.
		WantedDataList[DungeonIndex].SetDungeonInfo(0, CardList1);
		WantedDataList[DungeonIndex].SetDungeonInfo(1, CardList2);
		WantedDataList[DungeonIndex].SetDungeonInfo(2, CardList3);
	}

	public static string GetWantedDungeonFloorLineUp(int DungeonIndex, int FloorIndex, int inPosition)
	{
		string ReturnString = string.Empty;

		if (DungeonIndex < 0 || DungeonIndex >= WantedDataList.Count)
		{
			Debug.LogError("GetWantedDungeonFloorLineUp size[" + WantedDataList.Count + "] dungeonIndex : " + DungeonIndex);
			return ReturnString;
		}
		if (FloorIndex < 0 || FloorIndex >= WantedDataList[DungeonIndex].FloorData.Count)
		{
			Debug.LogError("GetWantedDungeonFloorLineUp Floor size[" + WantedDataList[DungeonIndex].FloorData.Count + "] FloorIndex : " + FloorIndex);
			return ReturnString;
		}
		if (inPosition < 0 || inPosition >= WantedDataList[DungeonIndex].FloorData[FloorIndex].CardList.Count)
		{
			Debug.LogError("GetWantedDungeonFloorLineUp Position size[" + WantedDataList[DungeonIndex].FloorData[FloorIndex].CardList.Count + "] inPosition : " + inPosition);
			return ReturnString;
		}

		// Builds a short code from characters 2-3 and character 7 of the stored string, so
		// "ABCDEFGHI" gives "CDH". The string needs at least 8 characters for these Substring
		// calls.
		ReturnString = WantedDataList[DungeonIndex].FloorData[FloorIndex].CardList[inPosition].Substring(2, 2);
		ReturnString += WantedDataList[DungeonIndex].FloorData[FloorIndex].CardList[inPosition].Substring(7, 1);

		return ReturnString;
	}

	public static string GetWantedDungeonFloorLineUpName(int DungeonIndex, int FloorIndex, int inPosition)
	{
		string ReturnString = string.Empty;

		if (DungeonIndex < 0 || DungeonIndex >= WantedDataList.Count)
		{
			Debug.LogError("GetWantedDungeonFloorLineUp size[" + WantedDataList.Count + "] dungeonIndex : " + DungeonIndex);
			return ReturnString;
		}
		if (FloorIndex < 0 || FloorIndex >= WantedDataList[DungeonIndex].FloorData.Count)
		{
			Debug.LogError("GetWantedDungeonFloorLineUp Floor size[" + WantedDataList[DungeonIndex].FloorData.Count + "] FloorIndex : " + FloorIndex);
			return ReturnString;
		}
		if (inPosition < 0 || inPosition >= WantedDataList[DungeonIndex].FloorData[FloorIndex].CardList.Count)
		{
			Debug.LogError("GetWantedDungeonFloorLineUp Position size[" + WantedDataList[DungeonIndex].FloorData[FloorIndex].CardList.Count + "] inPosition : " + inPosition);
			return ReturnString;
		}

		// Returns the whole stored string, where GetWantedDungeonFloorLineUp extracts a
		// three-character code from it.
		return WantedDataList[DungeonIndex].FloorData[FloorIndex].CardList[inPosition];
	}

	public static void GetWantedDungeonClearInfo(int DungeonIndex, out int DungeonClear, out int QuestClear)
	{
		// Both outputs are set before the range check, so they are 0 when the index is rejected.
		DungeonClear = 0;
		QuestClear = 0;

		if (DungeonIndex < 0 || DungeonIndex >= WantedDataList.Count)
		{
			Debug.LogError("GetWantedDungeonClearInfo size[" + WantedDataList.Count + "] dungeonIndex : " + DungeonIndex);
			return;
		}

		DungeonClear = WantedDataList[DungeonIndex].DungeonCleared;
		QuestClear = WantedDataList[DungeonIndex].QuestCleared;
	}

	public static int GetWantedRewardGold(int DungeonIndex)
	{
		if (DungeonIndex < 0 || DungeonIndex >= WantedDataList.Count)
		{
			Debug.LogError("GetWantedRewardGold size[" + WantedDataList.Count + "] dungeonIndex : " + DungeonIndex);
			return 0;
		}

		// Uses integer division, so rating 100 at dungeon 3 gives (100 + 150) / 25 = 10, and any
		// remainder is dropped.
		return ((WantedDataList[DungeonIndex].FloorRating + DungeonIndex * 50)/25);
	}

	public static int GetWantedDungeonFloorClearInfo(int DungeonIndex, int FloorIndex)
	{
		if (DungeonIndex < 0 || DungeonIndex >= WantedDataList.Count)
		{
			Debug.LogError("GetWantedDungeonFloorClearInfo size[" + WantedDataList.Count + "] dungeonIndex : " + DungeonIndex);
			// -1 tells a rejected index apart from a stored clear state.
			return -1;
		}
		if (FloorIndex < 0 || FloorIndex >= WantedDataList[DungeonIndex].FloorData.Count)
		{
			Debug.LogError("GetWantedDungeonFloorClearInfo Floor size[" + WantedDataList[DungeonIndex].FloorData.Count + "] FloorIndex : " + FloorIndex);
			return -1;
		}

		return WantedDataList[DungeonIndex].FloorData[FloorIndex].Cleared;
	}

	public static void SetBattleClearInfo(int DungeonIndex, int FloorIndex, bool DungeonClear)
	{
		if (DungeonIndex < 0 || DungeonIndex >= WantedDataList.Count)
		{
			Debug.LogError("SetBattleClearInfo size[" + WantedDataList.Count + "] dungeonIndex : " + DungeonIndex + " DungeonClear : " + DungeonClear);
			return;
		}
		if (FloorIndex < 0 || FloorIndex >= WantedDataList[DungeonIndex].FloorData.Count)
		{
			Debug.LogError("SetBattleClearInfo Floor size[" + WantedDataList[DungeonIndex].FloorData.Count + "] FloorIndex : " + FloorIndex);
			return;
		}

		// Only 0 is raised to 1, so a state of 2 set by the reward methods is never lowered here.
		if (WantedDataList[DungeonIndex].DungeonCleared == 0)
		{
			WantedDataList[DungeonIndex].DungeonCleared = 1;
		}

		// The quest needs the DungeonClear flag, while the dungeon state is raised by any valid
		// floor clear.
		if (WantedDataList[DungeonIndex].QuestCleared == 0 && DungeonClear)
		{
			WantedDataList[DungeonIndex].QuestCleared = 1;
		}

		if (WantedDataList[DungeonIndex].FloorData[FloorIndex].Cleared == 0)
		{
			WantedDataList[DungeonIndex].FloorData[FloorIndex].Cleared = 1;
		}
	}

	public static void SetWantedDungeonRewardInfo(int DungeonIndex)
	{
		if (DungeonIndex < 0 || DungeonIndex >= WantedDataList.Count)
		{
			Debug.LogError("SetBattleClearInfo size[" + WantedDataList.Count + "] dungeonIndex : " + DungeonIndex);
			return;
		}

		// State 2 records that the dungeon reward was taken, and SetBattleClearInfo leaves it in
		// place.
		WantedDataList[DungeonIndex].DungeonCleared = 2;
	}

	public static void SetWantedQuestRewardInfo(int DungeonIndex)
	{
		if (DungeonIndex < 0 || DungeonIndex >= WantedDataList.Count)
		{
			Debug.LogError("SetBattleClearInfo size[" + WantedDataList.Count + "] dungeonIndex : " + DungeonIndex);
			return;
		}

		// Quest state 2 marks the quest reward as taken, and later battle clears keep it.
		WantedDataList[DungeonIndex].QuestCleared = 2;
	}

	public static int GetDungeonQuestIndex(int DungeonIndex)
	{
		if (DungeonIndex < 0 || DungeonIndex >= WantedDataList.Count)
		{
			Debug.LogError("GetDungeonQuestIndex size[" + WantedDataList.Count + "] dungeonIndex : " + DungeonIndex);
			return 0;
		}
		return WantedDataList[DungeonIndex].QuestIndex;
	}
}
