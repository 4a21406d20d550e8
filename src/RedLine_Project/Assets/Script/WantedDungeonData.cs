using System.Collections.Generic;

public enum WantedConsts
{
	WANTED_DUNGEON_MAX = 8,
}

// 현상수배 던전 하나 (WantedData.WantedDataList)
public class WantedDungeonData
{
	public int DungeonIndex;
	public int FloorRating;
	public int DungeonCleared;		// 0 미클리어, 1 클리어, 2 보상 받음
	public int QuestIndex;
	public int QuestCleared;		// 0 미클리어, 1 클리어, 2 보상 받음
	public bool bReceivedData = false;
	public List<WantedFloorData> FloorData = new List<WantedFloorData>();

	// 층(그룹)의 몬스터 카드 코드
	public void SetDungeonInfo(int FloorIndex, List<string> CardList)
	{
		if (FloorIndex < 0 || FloorIndex >= FloorData.Count)
			return;

		FloorData[FloorIndex].CardList = new List<string>(CardList);
	}
}

public class WantedFloorData
{
	public int Cleared;
	public List<string> CardList = new List<string>();
}
